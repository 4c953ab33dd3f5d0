using UnityEngine;

/// <summary>
/// An enemy's health; projectiles lower it, and the enemy is destroyed at zero or below.
/// </summary>
public class AIHealth : MonoBehaviour
{
    [SerializeField] int health = 3;
    public void DealDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
