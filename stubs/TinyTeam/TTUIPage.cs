// Replacement for TinyTeam's TinyTeam.UI page framework, written from the game's calls: a page
// class names its prefab (uiPath); ShowPage makes one instance of each page class, loads the
// prefab through Resources under TTUIRoot, then shows and refreshes it with the data given.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType { Normal, Fixed, PopUp, None }
    public enum UIMode { DoNothing, HideOther, NeedBack, NoNeedBack }
    public enum UICollider { None, Normal, WithBg }

    public abstract class TTUIPage
    {
        static readonly Dictionary<Type, TTUIPage> s_Pages = new Dictionary<Type, TTUIPage>();
        public string name;
        public string uiPath = string.Empty;
        public UIType type;
        public UIMode mode;
        public UICollider collider;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>The data the page was last shown with.</summary>
        public object data;

        protected TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
            this.type = type;
            this.mode = mode;
            this.collider = collider;
            name = GetType().Name;
        }

        public static void ShowPage<T>() where T : TTUIPage, new() { ShowPage<T>(null); }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            TTUIPage page;
            if (!s_Pages.TryGetValue(typeof(T), out page)) s_Pages[typeof(T)] = page = new T();
            page.data = pageData;
            page.Show();
        }

        /// <summary>The page of that class if it has been shown, else null.</summary>
        public static T GetPage<T>() where T : TTUIPage
        {
            TTUIPage page;
            return s_Pages.TryGetValue(typeof(T), out page) ? (T)page : null;
        }

        /// <summary>Forgets every page (a new scene, or a test).</summary>
        public static void ClearAllPages() { s_Pages.Clear(); }

        public bool isActive() { return gameObject != null && gameObject.activeSelf; }

        void Show()
        {
            if (gameObject == null)
            {
                var prefab = Resources.Load(uiPath) as GameObject;
                if (prefab == null) throw new InvalidOperationException("no prefab registered at " + uiPath + " for " + name);
                gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
                transform = gameObject.transform;
                TTUIRoot root = TTUIRoot.Instance;
                transform.SetParent(type == UIType.PopUp ? root.popupRoot : type == UIType.Fixed ? root.fixedRoot : root.normalRoot, false);
                Awake(gameObject);
            }
            Active();
            Refresh();
        }

        /// <summary>Called once, when the prefab has been loaded: bind its parts here.</summary>
        public virtual void Awake(GameObject go) { }
        /// <summary>Called on every ShowPage, after Active, with data set.</summary>
        public virtual void Refresh() { }
        public virtual void Active() { gameObject.SetActive(true); }
        public virtual void Hide() { gameObject.SetActive(false); }
    }
}
