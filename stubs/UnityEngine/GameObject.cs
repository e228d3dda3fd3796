// Stand-in for UnityEngine.GameObject: active state, components, finding by name or path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// アセット(プレハブ)として作られた。シーンの外にあり、ライフサイクルを持たない
        /// </summary>
        internal bool asset;

        /// <summary>
        /// DontDestroyOnLoad された
        /// </summary>
        internal bool persistent;

        internal bool active = true;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            AddComponent(typeof(Transform));
            EngineHost.Created(this);
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// プレハブの一部(根がアセット)
        /// </summary>
        internal bool IsAsset => transform.root.gameObject.asset;

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponent(type, true);

        /// <summary>
        /// コンポーネントを付ける(複製のときは RequireComponent を見ない: 要るものは元にも付いている)
        /// </summary>
        internal Component AddComponent(Type type, bool withRequired)
        {
            if (withRequired)
                foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform t)
            {
                if (transform != null) t.TakePlace(transform);
                transform = t;
            }
            components.Add(component);
            if (component is MonoBehaviour mb) EngineHost.Refresh(mb);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Descendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// 名前か "a/b/c" のパスでシーン中のアクティブなオブジェクトを探す
        /// </summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            return EngineHost.SceneObjects.FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, path, path.Length - 1, fromRoot));
        }

        private static bool Matches(Transform t, string[] path, int i, bool fromRoot)
        {
            if (t.name != path[i]) return false;
            if (i == 0 || (i == 1 && fromRoot)) return !fromRoot || t.parent == null;
            return t.parent != null && Matches(t.parent, path, i - 1, fromRoot);
        }
    }
}
