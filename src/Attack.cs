/*
 * Fires a projectile when Q is pressed while the switcher's player1 is active, spawning it at
 * attackPos and launching it with impulses.
 */
using UnityEngine;

public class Attack : MonoBehaviour
{
    [SerializeField] GameObject projectile;
    [SerializeField] PlayerSwithcer playerSwithcer;
    [SerializeField] Transform attackPos;
    void Update()
    {
        if (playerSwithcer.player1.gameObject.active == true && Input.GetKeyDown(KeyCode.Q))
        {
            var rigidbody = Instantiate(projectile, attackPos.position, attackPos.rotation).GetComponent<Rigidbody>();
            // The impulses follow this object's facing, not attackPos: 32 forward plus 8 up makes
            // a forward arc. The prefab needs a Rigidbody.
            rigidbody.AddForce(transform.forward * 32, ForceMode.Impulse);
            rigidbody.AddForce(transform.up * 8, ForceMode.Impulse);
        }
    }

}
