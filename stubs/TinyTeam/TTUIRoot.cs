// Replacement for TinyTeam's TinyTeam.UI root: one UIRoot object with a canvas and the roots that
// normal, fixed and popup pages are placed under, made on first use.
using UnityEngine;

namespace TinyTeam.UI
{
    public class TTUIRoot : MonoBehaviour
    {
        static TTUIRoot s_Instance;
        public Transform root;
        public Transform normalRoot;
        public Transform fixedRoot;
        public Transform popupRoot;
        public Camera uiCamera;

        public static TTUIRoot Instance
        {
            get
            {
                if (!s_Instance)
                {
                    var go = new GameObject("UIRoot");
                    go.AddComponent<Canvas>();
                    s_Instance = go.AddComponent<TTUIRoot>();
                    s_Instance.root = go.transform;
                    s_Instance.normalRoot = Child(go, "NormalRoot");
                    s_Instance.fixedRoot = Child(go, "FixedRoot");
                    s_Instance.popupRoot = Child(go, "PopupRoot");
                }
                return s_Instance;
            }
        }

        static Transform Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.transform;
        }
    }
}
