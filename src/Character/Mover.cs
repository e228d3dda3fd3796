/*
 * Moves a character one grid step in a given direction. Execute turns the direction into the
 * neighbouring tile and into a unit vector. It writes the new grid coordinates at once, then moves
 * the transform either instantly or with a DOTween local move. OnBeginMove and OnEndMove surround
 * the visual move; with a tween they are raised from the tween's start and completion callbacks,
 * so OnEndMove subscribers run only after the animation has finished. Grid and world position stay
 * in step because the unit vector is scaled by the size the character had when the Mover was
 * built.
 */
using DG.Tweening;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.Events;

namespace Jalrebex.Character
{
    /// <summary>
    /// キャラクターの移動を管理するクラス
    /// </summary>
    public class Mover
    {
        /// <summary>
        /// 対象となるキャラクター
        /// </summary>
        private CharacterBase character = null;

        /// <summary>
        /// 1回の移動でどの程度進むか 
        /// ※グリッドシステムのためサイズ分だけ進む
        /// </summary>
        private float distance;

        /// <summary>
        /// 移動開始時に実行するメソッド
        /// </summary>
        public UnityAction OnBeginMove = () => { };

        /// <summary>
        /// 移動終了時に実行するメソッド
        /// </summary>
        public UnityAction OnEndMove = () => { };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="character">対象キャラクター</param>
        public Mover(CharacterBase character)
        {
            // The target character is held for the whole lifetime of the Mover; Execute reads and
            // writes its coordinates and transform on every call.
            this.character = character;

            // Size is read only once, here. With a size of 1.5, a RIGHT step adds (1.5, 0, 0) to
            // the local position.
            distance = character.size;
        }

        /// <summary>
        /// 引数で渡された方向に移動する
        /// </summary>
        /// <param name="direction">移動方向</param>
        /// <param name="ease">イージング関数</param>
        /// <param name="duration">移動時間</param>
        /// <param name="tween">trueの場合他の移動と補間する</param>
        public void Execute(Direction direction, Ease ease, float duration, bool tween = true)
        {
            // NONE returns before anything changes, so no coordinates are written and neither
            // event is raised.
            if(direction == Direction.NONE) { return; }

            // The tile is built from the current grid coordinates plus or minus one on a single
            // axis, e.g. RIGHT from (3, 4) gives (4, 4).
            TileBase tile = DirectionToTile(direction);

            // 幽体化状態なら空白タイルかつ壁でない場合移動しない
            if(character.IsGhost && !SimpleSingleton<TileCache>.Instance.IsUnwalkable(tile) && !SimpleSingleton<TileCache>.Instance.IsWalkable(tile)) { return; }

            // キャラクターの座標を移動
            Vector3 towardPosition = character.gameObject.transform.localPosition + DirectionToVector(direction) * distance;
            // The grid coordinates change before the visual move starts, so during a tween
            // character.x and y already point at the destination while the transform is still on
            // its way.
            character.x = tile.x;
            character.y = tile.y;

            // 移動方法によって処理を分ける
            if (tween)
            {
                // On this path the events fire later from tween callbacks, not during Execute.
                MoveWithTween(towardPosition, ease, duration);
            }
            else
            {
                // On this path both events fire synchronously before Execute returns.
                MoveWithOutTween(towardPosition);
            }
        }

        /// <summary>
        /// Tweenを使用せず引数に渡された座標に移動する メソッド内でイベントを実行する
        /// </summary>
        /// <param name="towardPosition">ゴール座標</param>
        private void MoveWithOutTween(Vector3 towardPosition)
        {
            // The order is begin, teleport, end, with nothing in between; OnEndMove handlers
            // therefore see the transform already at its goal.
            OnBeginMove.Invoke();

            // Setting the position directly means the transform jumps in a single frame, with no
            // easing or duration.
            character.gameObject.transform.localPosition = towardPosition;

            OnEndMove.Invoke();
        }

        /// <summary>
        /// Tweenを使用して引数に渡された座標に移動する メソッド内でイベントを実行する
        /// </summary>
        /// <param name="towardPosition">ゴール座標</param>
        /// <param name="ease">イージング関数</param>
        /// <param name="duration">移動時間</param>
        private void MoveWithTween(Vector3 towardPosition, Ease ease, float duration)
        {
            // The lambdas read the event fields when they run, not when the tween is built, so
            // handlers added or removed meanwhile are honoured. If the tween is killed before it
            // completes, OnComplete does not fire and OnEndMove is never raised.
            character.gameObject.transform.DOLocalMove(towardPosition, duration)
                .SetEase(ease)
                .OnStart(() => OnBeginMove())
                .OnComplete(() => OnEndMove());
        }

        /// <summary>
        /// Direction列挙型からVector3クラスに変換する
        /// </summary>
        /// <param name="direction">方向</param>
        /// <returns>向いている方向の3次元ベクトル</returns>
        private Vector3 DirectionToVector(Direction direction)
        {
            // Only the four cardinal directions map to a unit vector; the switch matches on the
            // enum value alone.
            switch (direction)
            {
                case Direction.UP:
                    return Vector3.up;
                case Direction.DOWN:
                    return Vector3.down;
                case Direction.RIGHT:
                    return Vector3.right;
                case Direction.LEFT:
                    return Vector3.left;
            }

            // Any other value gives a zero vector, which would leave the transform where it is
            // while the grid coordinates still change.
            return Vector3.zero;
        }

        /// <summary>
        /// Direction列挙型からTileクラスに変換する
        /// </summary>
        /// <param name="direction">移動方向</param>
        /// <returns>キャラクターの向いている方向にあるマップタイル</returns>
        private TileBase DirectionToTile(Direction direction)
        {
            switch (direction)
            {
                case Direction.UP:
                    return new TileBase(character.x, character.y + 1);
                case Direction.DOWN:
                    return new TileBase(character.x, character.y - 1);
                case Direction.RIGHT:
                    return new TileBase(character.x + 1, character.y);
                case Direction.LEFT:
                    return new TileBase(character.x - 1, character.y);
            }
            // This is the fallback for unhandled directions. Execute returns early on NONE, so
            // that value never reaches here from Execute.
            return new TileBase(-1, -1);
        }
    }
}
