// Stand-in for UnityEngine.Time: a simulated clock that EngineHost advances by a fixed step each frame.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// 起動からの実時間(フレームの時計とは別)
        /// </summary>
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = 0;
            frameCount = 0;
        }
    }
}
