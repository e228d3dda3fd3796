// Stand-in for UnityEngine.Events: UnityEvent with persistent calls (set by the scene layouts, as Unity's editor would) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>
        /// 永続的な呼び出し(対象は UnityEngine.Object)と固定引数
        /// </summary>
        private readonly List<(Delegate call, object argument)> persistentCalls = new List<(Delegate, object)>();

        private protected readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// 実行時に加えたリスナーだけを外す(永続的な呼び出しは残る)
        /// </summary>
        public void RemoveAllListeners() => listeners.Clear();

        private protected void AddPersistent(Delegate call, object argument)
        {
            if (!(call.Target is Object)) throw new ArgumentException("A persistent call needs a UnityEngine.Object target.");
            persistentCalls.Add((call, argument));
        }

        private protected void InvokeAll(object[] args)
        {
            foreach (var (call, argument) in persistentCalls.ToArray())
                if ((Object)call.Target) Call(call, argument != null ? new[] { argument } : call.Method.GetParameters().Length == 0 ? Array.Empty<object>() : args);
            foreach (var listener in listeners.ToArray()) Call(listener, args);
        }

        private static void Call(Delegate call, object[] args)
        {
            try
            {
                call.DynamicInvoke(args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// 複製: 永続的な呼び出しを写し、対象を付け替える(実行時のリスナーは写さない)
        /// </summary>
        internal UnityEventBase Clone(Func<object, object> repoint)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (call, argument) in persistentCalls)
                copy.persistentCalls.Add((Delegate.CreateDelegate(call.GetType(), repoint(call.Target), call.Method), repoint(argument)));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void AddPersistentListener(UnityAction call) => AddPersistent(call, null);

        public void AddPersistentListener<T>(UnityAction<T> call, T argument) => AddPersistent(call, argument);

        public void Invoke() => InvokeAll(Array.Empty<object>());
    }

    /// <summary>
    /// This stub gives the one-argument event no AddListener, unlike Unity's UnityEvent&lt;T0&gt;,
    /// which takes a UnityAction&lt;T0&gt;.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddPersistentListener(UnityAction call) => AddPersistent(call, null);

        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}
