/*
 * Holds the tape supply and the list of Fixable spots, repairs spots when E is pressed, and
 * refreshes the counters each frame. Fixables register themselves in Start and also, when noti is
 * set, through a scene scan in OnEnable; Destroyer removes fixed ones. CheackFixes compares the
 * number of fixes made with the current list size and calls Done once to reveal the final key.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TapePlacer : MonoBehaviour
{  
      
    bool finished;
    [SerializeField] AudioClip[] tapesounds;
    [SerializeField] AudioSource audioSource;
    [SerializeField] TextMeshProUGUI fixedText, fixableText, tapeAmonutText;
    [SerializeField] GameObject noti;
    [SerializeField] int tapeAmount;
    public List<Fixable> fixable = new List<Fixable>();
    /// <summary>
    /// Only its Count is used, as the number of fixes made.
    /// </summary>
    List<int> fixedNumber= new List<int>();
    public void addFixable(Fixable fixableobj) 
    {
        fixable.Add(fixableobj);
    }
    public void removeFixable(Fixable fixableobj)
    {
        fixable.Remove(fixableobj);
    }
    void OnDisable()
    {
        if (noti != null)
        {
            noti.SetActive(false);
        }
    }
    public void setTapeAmount(int amount) 
    {
        tapeAmount += amount;
    }
    public int GetTapeAmount() 
    {
        return tapeAmount;
    }
    void OnEnable()
    {
        if (noti != null)
        {
            foreach (Fixable i in FindObjectsOfType<Fixable>())
            {
                if (!fixable.Contains(i))
                {
                    fixable.Add(i);
                }
            }
            noti.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // One press can fix several spots in range. With 2 tape and 3 spots in range, the
            // first two listed are fixed and the third is passed over once tape reaches 0.
            foreach (Fixable f in fixable)
            {
                if (f.canFix && tapeAmount > 0)
                {
                    if (f.didFix == true)
                    {
                        continue;
                    }
                    else
                    {
                        int randSound = Random.Range(0, tapesounds.Length);
                        audioSource.clip = tapesounds[randSound];
                        audioSource.Play();
                        f.Fix();
                        tapeAmount -= 1;
                        fixedNumber.Add(1);
                    }
                }
            }

        }
        CheackFixes();
        UpdateUI();
    }

    void UpdateUI()
    {
        fixedText.text = string.Format($"{fixedNumber.Count}");
        fixableText.text = string.Format($"{fixable.Count}");
        tapeAmonutText.text = string.Format($"{GetTapeAmount()}");
    }
    void CheackFixes()
    {
        // Before any fix nothing happens, which also keeps an empty list from counting as
        // finished.
        if (fixedNumber.Count <= 0)
        {
            return;
        }
        else
        {
             if(fixedNumber.Count >= fixable.Count && !finished)
            {
                // The finished flag makes Done run only once.
                finished = true;
                fixable[0].Done();
            }
        }
    }
}
