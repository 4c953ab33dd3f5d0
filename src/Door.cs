/*
 * While a collider is inside its trigger, the door shows either an open prompt or a get-key
 * prompt. It deactivates itself when E is held and canOpen, which Key sets, is true.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Door : MonoBehaviour
{
    public bool canOpen;
    [SerializeField] GameObject canOpenText;
    [SerializeField] GameObject GetKeyText;
    void OnTriggerEnter(Collider other)
    {
        Open();
    }
    /// <summary>
    /// E is polled only from trigger callbacks, so remaining inside is what lets a press register.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        Open();
    }
    void OnTriggerExit(Collider other)
    {
        resttext();
    }
    void resttext()
    {
        canOpenText.gameObject.SetActive(false);
        GetKeyText.gameObject.SetActive(false);
    }

    public void Open()
    {
        if (canOpen)
        {
            canOpenText.gameObject.SetActive(true);
            GetKeyText.gameObject.SetActive(false);
        }
        else
        {
            canOpenText.gameObject.SetActive(false);
            GetKeyText.gameObject.SetActive(true);
        }

        if (Keyboard.current.eKey.isPressed && canOpen)
        {
            resttext();
            gameObject.SetActive(false);
        }
    }
}
