/*
 * A projectile that expires after 10 seconds and damages the first Enemy-tagged collider it
 * enters, through that collider's AIHealth.
 */
using UnityEngine;

public class Pro1 : MonoBehaviour
{
    [SerializeField] int damage = 1;
    [SerializeField] GameObject hitFX;
    float lifetime = 10f;
    void Update()
    {
        lifetime -= Time.deltaTime;
        if (lifetime <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            AIHealth health = other.GetComponent<AIHealth>();
            Instantiate(hitFX, gameObject.transform);
            health.DealDamage(damage);
            Destroy(gameObject, 1f);
            // The collider is turned off so no second hit lands during the one-second delay. hitFX
            // is parented to the projectile, so it goes with it.
            GetComponent<Collider>().enabled = false;
        }
    }
}
