using Jalrebex.Dungeon;
using Jalrebex.Item;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Jalrebex.Input
{
    /// <summary>
    /// Singleton pointer handler that turns pointer events into clicks and drag directions. Pointer
    /// down and drag begin record a start position. A drag only counts once the pointer is at least
    /// 10 units from that start; it then updates the current position and raises OnDragging.
    /// Pointer up raises OnClick if no drag was counted, then clears the state. GetDirection
    /// reports the direction of a counted drag via VectorToDirection, and Enable and Disable gate
    /// every handler.
    /// </summary>
    public class Player : SingletonMonoBehaviour<Player>, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        // 掴んだ時に計算する用に使う距離
        private Vector3 firstPointerPosition = new Vector3(0, 0, 0);
        // ドラッグ中に使う距離
        private Vector3 currentPointerPosition = new Vector3(0, 0, 0);
        // 操作できるかどうか
        private bool enable = true;

        /// <summary>
        /// Both callbacks start as empty lambdas, so they can be invoked without null checks when
        /// no one has subscribed.
        /// </summary>
        public UnityAction OnClick = () => { };
        public UnityAction OnDragging = () => { };
        private bool isDragging = false;

        /// <summary>
        /// 操作できるようにする
        /// </summary>
        public void Enable()
        {
            enable = true;
        }

        /// <summary>
        /// 操作できないようにする
        /// </summary>
        public void Disable()
        {
            enable = false;
        }

        public bool IsDragging => isDragging;

        private void Update()
        {
        }

        public Direction GetDirection()
        {

            // Returns NONE unless a drag has passed the 10-unit threshold, so a short press never
            // yields a direction.
            return IsDragging ? new VectorToDirection(firstPointerPosition, currentPointerPosition).ToDirection() : Direction.NONE;
        }

        public void OnPointerDown(PointerEventData data)
        {
            if (!enable)
            {
                return;
            }

            // Stores the start point; OnBeginDrag later overwrites it with the position at the
            // moment the drag begins.
            firstPointerPosition = data.position;
        }

        public void OnPointerUp(PointerEventData _data)
        {
            if (!enable)
            {
                // While input is disabled, releasing the pointer still cancels any inventory
                // selection and clears the drag flag, but fires no click.
                Inventory.Instance.CancelSelection();
                isDragging = false;
                return;
            }

            // ドラッグしていなかった時はクリックとして処理
            if (!isDragging)
            {
                OnClick();
            }

            isDragging = false;

            // Clears the player's beforeDirection at the end of every enabled press, whether it
            // was a click or a drag.
            CollisionDetection.Instance.player.beforeDirection = Direction.NONE;

            firstPointerPosition = new Vector3(0, 0, 0);
            currentPointerPosition = new Vector3(0, 0, 0);
        }

        public void OnDrag(PointerEventData data)
        {
            if (!enable) return;

            // 移動した距離が10以上ならドラッグしているとみなす
            if (Vector3.Distance(firstPointerPosition, data.position) >= 10f)
            {
                currentPointerPosition = data.position;
                isDragging = true;
                OnDragging();
            }
        }

        public void OnBeginDrag(PointerEventData data)
        {
            if (!enable)
            {
                return;
            };

            // Moves the start point to where the drag actually began, so the distance and
            // direction are measured from there rather than from the press.
            firstPointerPosition = data.position;
        }
    }

    /// <summary>
    /// ベクトルを方向に変換するクラス
    /// </summary>
    public class VectorToDirection
    {
        private Vector3 start, end;
        private readonly float radian;

        public VectorToDirection(Vector3 start, Vector3 end)
        {
            this.start = start;
            this.end = end;
            // Angle of the start-to-end vector in degrees, in the range -180 to 180, with 0
            // pointing right and 90 pointing up.
            radian = Mathf.Atan2(end.y - start.y, end.x - start.x) * Mathf.Rad2Deg;
        }

        public Direction ToDirection()
        {
            // スタートとエンドの絶対位置が同じだったら
            if (start == end)
            {
                return Direction.NONE;
            }

            // The order matters only at shared edges; for example an angle of -40 passes IsRight
            // through its absolute value before IsDown is tried.
            if (IsRight())
            {
                return Direction.RIGHT;
            }

            if (IsUp())
            {
                return Direction.UP;
            }

            if (IsLeft())
            {
                return Direction.LEFT;
            }

            if (IsDown())
            {
                return Direction.DOWN;
            }

            // An angle of exactly -140 fails all four tests and ends here as NONE.
            return Direction.NONE;
        }

        public bool IsRight()
        {
            // Covers -40 to 40 degrees inclusive; a move from (0,0) to (10,5) is about 26.6
            // degrees and gives RIGHT.
            return 0f <= Mathf.Abs(radian) && Mathf.Abs(radian) <= 40f;
        }

        public bool IsUp()
        {
            // A move from (0,0) to (10,10) is 45 degrees and gives UP.
            return 40f < radian && radian <= 140f;
        }

        public bool IsLeft()
        {
            // Any angle beyond 140 on either side, such as about -174 for a move to (-10,-1),
            // gives LEFT.
            return 140f < Mathf.Abs(radian) && Mathf.Abs(radian) <= 180f;
        }

        public bool IsDown()
        {
            return -140f < radian && radian <= -40f;
        }
    }
}
