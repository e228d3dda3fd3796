// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components on a GameObject, their life cycle and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [field: NonSerialized]
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                // Only MonoBehaviours react to the change here; other behaviours just keep the
                // flag, whereas in Unity a disabled AudioSource, for one, stops playing.
                if (this is MonoBehaviour mb) EngineHost.Refresh(mb);
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Awake を呼んだ
        /// </summary>
        [NonSerialized]
        internal bool awoken;

        /// <summary>
        /// Start を呼んだ
        /// </summary>
        [NonSerialized]
        internal bool started;

        /// <summary>
        /// OnEnable を呼び、まだ OnDisable を呼んでいない
        /// </summary>
        [NonSerialized]
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines() => EngineHost.StopCoroutines(c => c.owner == this);
    }
}
