// Stand-in for Unity's UI package (UnityEngine.UI): a slider's value and a toggle's state.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
