// Stand-in for Unity's coroutine types: YieldInstruction, WaitForSeconds, CustomYieldInstruction and Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// 動いているコルーチン。入れ子の IEnumerator は積んで先に進める
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;

        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        private object waitingOn;

        private float resumeTime;

        private int lastFrame = -1;

        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            Advance();
        }

        /// <summary>
        /// 時間か外の仕事を待っている(yield return null だけなら待ちに数えない)
        /// </summary>
        internal bool Pending => !done && (waitingOn is WaitForSeconds || waitingOn is CustomYieldInstruction || waitingOn is Coroutine c && c.Pending);

        /// <summary>
        /// フレームごとに呼ばれ、待ちが明けていれば次の yield まで進める
        /// </summary>
        internal void Tick()
        {
            if (done || lastFrame == Time.frameCount) return;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            switch (waitingOn)
            {
                // Unlike Unity, which resumes only once the time has passed, a WaitForSeconds here
                // ends up to 1e-4 s early, so a wait of a whole number of fixed steps is not put
                // off a frame by float rounding in Time.time.
                case WaitForSeconds _ when Time.time < resumeTime - 1e-4f:
                case CustomYieldInstruction y when y.keepWaiting:
                case Coroutine c when !c.done:
                    return;
            }
            Advance();
        }

        private void Advance()
        {
            lastFrame = Time.frameCount;
            waitingOn = null;
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                bool more = false;
                if (!EngineHost.Guard(() => more = top.MoveNext())) done = true;
                else if (!more) stack.Pop();
                else if (top.Current is IEnumerator nested) stack.Push(nested);
                else
                {
                    waitingOn = top.Current;
                    if (waitingOn is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                    return;
                }
            }
            done = true;
        }
    }
}
