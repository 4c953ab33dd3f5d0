/*
 * Opens the assigned dialogue when the player enters, frees the cursor, and disables its own
 * BoxCollider so it fires only once.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    [SerializeField] Dialogue dialogue;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            dialogue.gameObject.SetActive(true);
            Cursor.lockState = CursorLockMode.Confined;
            GetComponent<BoxCollider>().enabled = false;
        }
    }
}
