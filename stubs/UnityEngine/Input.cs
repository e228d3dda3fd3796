// Stand-in for UnityEngine.Input: there is no mouse. The host presses button 0 at a screen point with Press (as a
// touch does in Unity); it reads as down in the next frame only, and the press ends at that frame's end.
namespace UnityEngine
{
    public static class Input
    {
        private static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

        /// <summary>
        /// 模擬用(Unity には無い): ホストがその位置で押す。次のフレームの終わりに離す
        /// </summary>
        public static void Press(Vector2 position)
        {
            mousePosition = position;
            pressed = true;
            EngineHost.Post(() => pressed = false);
        }
    }
}
