// Stand-in for UnityEngine.Object: names, Unity's "fake null" for destroyed objects, Instantiate, Destroy and finding.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceId;

        private readonly int instanceId = ++lastInstanceId;

        private string objectName = "";

        /// <summary>
        /// 破棄済み(フレーム終わりに破棄された)
        /// </summary>
        [NonSerialized]
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set
            {
                if (this is Component c) c.gameObject.name = value;
                else objectName = value;
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => (other is Object || other == null) && this == other as Object;

        public override int GetHashCode() => instanceId;

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Instantiate(original, parent, worldPositionStays);

        /// <summary>
        /// フレームの終わりに破棄する
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks any GameObject, root or child; Unity applies this only to root objects and
            // their components, and warns otherwise.
            if (go != null) go.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            EngineHost.SceneObjects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
    }
}
