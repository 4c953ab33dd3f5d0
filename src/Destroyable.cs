/*
 * Becomes destroyable once a Player-tagged collider enters its trigger, shows a prompt, and
 * registers with the Destroy component so that component's E pass can remove it.
 */
using UnityEngine;

public class Destroyable : MonoBehaviour
{
    public bool canDestroy;
    [SerializeField] GameObject DestroyText;
    Destroy destroy;


    void Start()
    {
        // The assignment inside the condition caches the found Destroy and tests it. With none in
        // the scene, the object never registers.
        if (destroy = FindObjectOfType<Destroy>())
        {
            destroy.addDestoryable(this);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canDestroy = true;
            if(DestroyText != null)
            {
                DestroyText.gameObject.SetActive(true);
            }

        }
    }
    /// <summary>
    /// Leaving hides the prompt only, and canDestroy stays true.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && DestroyText != null)
        {
            DestroyText.gameObject.SetActive(false);
        }
    }
    public void Destroy()
    {
        if (DestroyText != null)
        {
            DestroyText.gameObject.SetActive(false);
        }
        if (destroy = FindObjectOfType<Destroy>())
        {
            destroy.RemoveDestoryable(this);
        }
        Object.Destroy(transform.gameObject);
    }
}
