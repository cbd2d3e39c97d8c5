// Stand-in for Unity's Input: the device's back key (KeyCode.Escape). The host presses a key for
// one frame, during which GetKeyDown answers true for it.
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static KeyCode? s_Down;

        /// <summary>Host API: the key goes down and one frame runs.</summary>
        public static void Press(KeyCode key)
        {
            s_Down = key;
            try { EngineHost.Frame(); } finally { s_Down = null; }
        }

        public static bool GetKeyDown(KeyCode key) { return s_Down == key; }
    }
}
