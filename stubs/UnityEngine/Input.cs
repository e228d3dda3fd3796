// Stand-in for UnityEngine.Input: there is no mouse, so no button is ever pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; }

        public static bool GetMouseButtonDown(int button) => false;
    }
}
