/*
 * Player contact sets its door's canOpen and hides the key. Fixable can keep it hidden until
 * repairs finish.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    [SerializeField]
    Door doorToOpen;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            doorToOpen.canOpen = true;
            gameObject.SetActive(false);
        }
    }
}
