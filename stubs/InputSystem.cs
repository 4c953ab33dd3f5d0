// Stand-in for the Input System package's keyboard: a key is pressed in every frame the host holds it.
namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current = new();
        public KeyControl eKey = new() { key = KeyCode.E };
    }

    public class KeyControl
    {
        internal KeyCode key;
        public bool isPressed => Host.held.Contains(key);
    }
}
