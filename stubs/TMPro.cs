// Stand-in for TextMeshPro (TMPro): a text prints "Name: text" on the screen when it changes.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        string shown;
        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                Host.Say(gameObject.name + ": " + value);
            }
        }
    }
}
