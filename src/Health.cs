/*
 * Tracks health, mirrors it to a text and a slider, and runs the death sequence when it drops to
 * zero or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class Health : MonoBehaviour
{
    [SerializeField] public int health = 10;
    [SerializeField] GameObject Players;
    [SerializeField] GameObject deathUI;
    [SerializeField] TextMeshProUGUI currentHealth;
    [SerializeField] private Slider slider;
    public bool isDead;
    public void Die()
    {
        Players.SetActive(false);
        // isDead is what halts PlayerSwithcer.Update. Timer also calls Die when it runs out.
        isDead = true;
        print("Die");
        deathUI.gameObject.SetActive(true);
        UnityEngine.Cursor.lockState = UnityEngine.CursorLockMode.Confined;
    }
    void Start()
    {
        DisplayHealth();
    }
    public void DisplayHealth()
    {
        if(currentHealth != null)
        {
            currentHealth.text = string.Format($"Health : {health}");
            slider.value = health;
        }
    }
    public void DealDamage(int damage) 
    {
        health -= damage;
        DisplayHealth();
        // From 10, damage of 3 leaves 7. Any result of 0 or below, including overshoot, calls Die.
        if(health <=0)
        {
            Die();
        }
    }
}
