using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// マップ上の1マスに置かれるものの基底クラス
    /// 座標が同じなら同じものとみなす
    /// </summary>
    public class TileBase
    {
        public int x;
        public int y;

        public TileBase(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public TileBase(TileBase tile) : this(tile.x, tile.y)
        {
        }

        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        /// <summary>
        /// 1マスの大きさ
        /// </summary>
        public Vector3 scale => Const.TILE_SIZE;
        public float size => Const.TILE_SIZE.x;

        /// <summary>
        /// マスの中心からのずらし量
        /// </summary>
        public Vector3 adjustPos { get; private set; }

        /// <summary>
        /// プレハブを自分のマスに生成する
        /// </summary>
        public GameObject Instantiate(GameObject prefab, Vector3 localScale, Transform parent, Vector3 adjustPos = new Vector3())
        {
            this.adjustPos = adjustPos;
            gameObject = Object.Instantiate(prefab, parent, false);
            transform.localScale = localScale;
            transform.localPosition = new Vector3(x * scale.x + (scale.x / 2), y * scale.y + (scale.y / 2)) + adjustPos;
            return gameObject;
        }

        public virtual void Dispose()
        {
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }
        }

        public override bool Equals(object obj)
        {
            var tile = obj as TileBase;
            return tile != null && tile.x == x && tile.y == y;
        }

        public override int GetHashCode()
        {
            return x * 1000 + y;
        }
    }
}
