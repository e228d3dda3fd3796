// Stand-in only (no such class in Unity): the host's side of the engine. It keeps the objects, runs frames on a
// simulated clock (life cycle, coroutines, posted actions, destroys and scene loads) and builds the registered scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame moves the clock by exactly this step, unlike Unity, where the time between
        /// frames follows real time.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// 生きている GameObject(アセットも含む)、作られた順
        /// </summary>
        private static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private static readonly List<Object> destroyQueue = new List<Object>();

        private static readonly List<Action> posted = new List<Action>();

        private static readonly List<Func<bool>> busyChecks = new List<Func<bool>>();

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private static string sceneToLoad;

        /// <summary>
        /// 0 より大きい間は Awake/OnEnable を止めておく(シーンの構築中、複製中)
        /// </summary>
        private static int holding;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static IEnumerable<GameObject> SceneObjects => objects.Where(go => !go.IsAsset).ToList();

        public static GameObject CreatePrefab(string name) => new GameObject(name, true);

        public static void Post(Action action) => posted.Add(action);

        public static void AddBusyCheck(Func<bool> isBusy) => busyChecks.Add(isBusy);

        public static void Reset()
        {
            foreach (var go in objects.Where(go => !go.IsAsset).ToList())
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            coroutines.Clear();
            destroyQueue.Clear();
            posted.Clear();
            sceneToLoad = null;
            holding = 0;
            Time.Reset();
        }

        /// <summary>
        /// 1フレーム: Start、Update、コルーチン、ポストされた処理、フレームの終わり(破棄、シーンの読み込み)
        /// </summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            List<MonoBehaviour> toStart;
            while ((toStart = Behaviours().Where(mb => mb.live && !mb.started).ToList()).Count > 0)
                foreach (var mb in toStart)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (var mb in Behaviours().Where(mb => mb.started).ToList())
                if (mb.live && !mb.destroyed) Send(mb, "Update");
            foreach (var c in coroutines.ToList()) c.Tick();
            coroutines.RemoveAll(c => c.done);
            var actions = posted.ToList();
            posted.Clear();
            foreach (var action in actions) Guard(action);
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (float t = FrameTime; t < seconds + FrameTime / 2; t += FrameTime) Step();
        }

        public static bool RunUntilIdle(float maxSeconds = 60f)
        {
            int idleFrames = 0;
            for (float t = FrameTime; t < maxSeconds + FrameTime / 2; t += FrameTime)
            {
                Step();
                idleFrames = IsIdle() ? idleFrames + 1 : 0;
                if (idleFrames == 2) return true;
            }
            return false;
        }

        private static bool IsIdle() =>
            sceneToLoad == null && destroyQueue.Count == 0 && posted.Count == 0 && !coroutines.Any(c => c.Pending)
            && !Behaviours().Any(mb => mb.live && !mb.started) && !busyChecks.Any(isBusy => isBusy());

        private static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>());

        internal static void Created(GameObject go) => objects.Add(go);

        internal static void QueueDestroy(Object obj) => destroyQueue.Add(obj);

        internal static void LoadScene(string name) => sceneToLoad = name;

        private static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (sceneToLoad == null) return;
            var name = sceneToLoad;
            sceneToLoad = null;
            foreach (var go in SceneObjects.Where(go => go.transform.parent == null && !go.persistent)) DestroyNow(go);
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been registered.");
                return;
            }
            int first = objects.Count;
            Hold(true);
            Guard(build);
            Hold(false);
            foreach (var go in objects.Skip(first).ToList())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Refresh(mb);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList()) DestroyNow(behaviour);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                go.transform.SetParent(null, false);
                objects.Remove(go);
                return;
            }
            if (obj is MonoBehaviour mb)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(c => c.owner == mb);
            }
            (obj as Component)?.gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        /// <summary>
        /// GameObject とその子孫のアクティブ状態に合わせて Awake/OnEnable/OnDisable を呼ぶ
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Refresh(mb);
            foreach (Transform child in go.transform) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            if (holding > 0 || mb.destroyed || mb.gameObject.IsAsset) return;
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool live = mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed;
            if (live == mb.live) return;
            mb.live = live;
            Send(mb, live ? "OnEnable" : "OnDisable");
            if (!mb.gameObject.activeInHierarchy) StopCoroutines(c => c.owner == mb);
        }

        /// <summary>
        /// Unity のメッセージ: 実際の型から基底へ、名前で(非公開も)探して呼ぶ。IEnumerator を返せばコルーチンにする
        /// </summary>
        private static void Send(MonoBehaviour mb, string message)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[key] = method;
            }
            if (method != null)
                Guard(() =>
                {
                    // Any message whose method returns an IEnumerator runs as a coroutine here,
                    // whereas in Unity Awake, for one, cannot be a coroutine.
                    if (method.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
                });
        }

        /// <summary>
        /// ゲームのコードを呼び、例外は Unity のようにログに出して続ける
        /// </summary>
        public static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return false;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c))) c.done = true;
        }

        /// <summary>
        /// 複製やシーンの構築の間、ライフサイクルを止めておく
        /// </summary>
        internal static void Hold(bool on)
        {
            holding += on ? 1 : -1;
        }
    }
}
