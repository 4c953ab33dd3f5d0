/*
 * Shows a sequence of lines one character at a time. Enabling the object switches off the
 * PlayerSwithcer object and every virtual camera found in Awake. Calling NextLine past the last
 * line deactivates the object, and then OnDisable turns those back on and locks the cursor.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Dialogue : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI text;
    PlayerSwithcer playerSwithcer;

    public string[] lines;
    public float textSpeed;
    int index;
    [SerializeField] Cinemachine.CinemachineVirtualCamera[] cams;

    void Awake()
    {
        playerSwithcer = FindObjectOfType<PlayerSwithcer>();
        // Cached once here so that OnDisable re-enables the same cameras that OnEnable turned off.
        cams = FindObjectsOfType<Cinemachine.CinemachineVirtualCamera>();
    }
    void OnEnable()
    {
        playerSwithcer.gameObject.SetActive(false);
        foreach (Cinemachine.CinemachineVirtualCamera item in cams)
        {
            if(item != null)
            {
                item.gameObject.SetActive(false);
            }
            
        }
    }
    void OnDisable()
    {
        if (playerSwithcer != null)
        {
            playerSwithcer.gameObject.SetActive(true);
        }
        foreach (Cinemachine.CinemachineVirtualCamera item in cams)
        {
            if (item != null)
            {
                item.gameObject.SetActive(true);
            }
        }
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Start()
    {
        text.text = string.Empty;
    }

    void OnTriggerEnter(Collider other)
    {
        StartDialogue();
    }
    void StartDialogue()
    {
        index = 0;
        StartCoroutine(Type());
    }

    public void NextLine()
    {
        // With 3 lines, successive calls move index from 0 to 1 to 2, and the call made at index 2
        // hides the dialogue.
        if (index < lines.Length - 1)
        {
            index++;
            text.text = string.Empty;
            // Stops the previous line's typing so its remaining letters are not appended to the
            // new line.
            StopAllCoroutines();
            StartCoroutine(Type());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator Type()
    {
        foreach (char letter in lines[index].ToCharArray())
        {
            text.text += letter;
            yield return new WaitForSeconds(textSpeed);
        }
    }
}
