// Stand-in for UnityEngine.Input: the mouse state, set by the host (SetMouse) instead of a device.
namespace UnityEngine
{
    public static class Input
    {
        private static bool buttonDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;

        /// <summary>
        /// ホスト用(Unity には無い): マウスの位置と押下。押下は次のフレームの間だけ続く(そのフレームの終わりに消す)
        /// </summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (!down) return;
            buttonDown = true;
            EngineHost.Post(() => buttonDown = false);
        }
    }
}
