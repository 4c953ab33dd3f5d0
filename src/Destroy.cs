/*
 * Keeps a registry of Destroyable objects and, while E is held, destroys each registered one that
 * has been reached, playing a random sound for each. Entries arrive through addDestoryable from
 * Destroyable.Start and through a scene scan in OnEnable. They leave through RemoveDestoryable
 * when they destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class Destroy : MonoBehaviour
{
    public List<Destroyable> destroyables = new List<Destroyable>();
    public List<Destroyable> destroyables2 = new List<Destroyable>();
    [SerializeField] AudioClip[] sestroySounds;
    [SerializeField]AudioSource audioSource;
    /// <summary>
    /// Ignores duplicates, since the OnEnable scan may already have added the object.
    /// </summary>
    public void addDestoryable(Destroyable destroyobj)
    {
        if (!destroyables.Contains(destroyobj))
        {
            destroyables.Add(destroyobj);
        }
    }
    public void RemoveDestoryable(Destroyable destroyobj)
    {
        destroyables.Remove(destroyobj);
    }
    void OnEnable()
    {
        foreach (Destroyable item in FindObjectsOfType<Destroyable>())
        {
            if (!destroyables.Contains(item))
            {
                destroyables.Add(item);
                foreach (Destroyable d in destroyables)
                {
                    destroyables2.Add(d);
                }
            }
        }
    }
    private void Update()
    {

        // isPressed is true on every frame the key is held, so this pass repeats for as long as E
        // is down.
        if (Keyboard.current.eKey.isPressed)
        {
            // Iterating a copy matters: d.Destroy() calls RemoveDestoryable, and removing from
            // destroyables while enumerating it would throw.
            destroyables2.Clear();
            foreach (Destroyable d in destroyables)
            {
                destroyables2.Add(d);
            }
            if (destroyables == null)
            {
                return;
            }

            foreach (Destroyable d in destroyables2)
            {
                // A destroyed entry is passed over; the rest of the pass goes on.
                if (d == null)
                {
                    continue;
                }
                if (d.canDestroy)
                {
                    // With ints, Range excludes the upper bound, so the index runs from 0 to
                    // Length - 1.
                    int randSound = Random.Range(0, sestroySounds.Length);
                    audioSource.clip = sestroySounds[randSound];
                    audioSource.Play();
                    d.Destroy();
                }

            }
        }
    }
}
