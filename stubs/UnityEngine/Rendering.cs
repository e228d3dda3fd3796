// Stand-in for Unity's rendering types: Sprite (a blank placeholder with a name), Renderer, SpriteRenderer, Camera, Screen.
// Nothing is drawn; Camera does the orthographic math around its transform position.
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        /// <summary>
        /// 模擬用(Unity には無い): 名前だけの空の絵
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public bool flipX { get; set; }
    }

    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    /// <summary>
    /// 正射影のカメラ(回転はしない)。transform の位置が画面の中心
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// タグが MainCamera の、有効なカメラのうち最初のもの
        /// </summary>
        public static Camera main =>
            EngineHost.SceneObjects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// 画面の高さの半分(ワールドの単位)
        /// </summary>
        public float orthographicSize { get; set; } = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(offset.x / (2 * orthographicSize * aspect) + 0.5f, offset.y / (2 * orthographicSize) + 0.5f, offset.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}
