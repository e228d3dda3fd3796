/*
 * Drives the player's Animator through state names chosen by direction. UP uses the _b states,
 * DOWN the _f states, and LEFT and RIGHT the _s states, with flipX true for RIGHT. Move avoids
 * restarting a walk clip that is already playing. Attack, Damage and UseItem clear the stored
 * state name, so the next Move always restarts walking.
 */
using Jalrebex.GameComponent;
using Jalrebex.Input;
using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// プレイヤーアニメーション用クラス
    /// </summary>
    public class PlayerAnimation : AnimationBase
    {
        // 画像を反転させるためのプロパティ
        private SpriteRenderer spriteRenderer = null;

        // 直前の左右反転状態 上下方向の場合はnull
        private bool? prevStateFlipX;

        // 直前のステータス名
        private string prevStateName = string.Empty;

        /// <summary>
        /// The base class keeps the Animator; this class also needs the renderer to mirror
        /// side-facing clips.
        /// </summary>
        public PlayerAnimation(Animator anim, SpriteRenderer renderer) : base(anim)
        {
            // The renderer is stored so that side-facing states can set flipX.
            spriteRenderer = renderer;
        }

        #region Util
        /// <summary>
        /// アニメーション速度を変更するメソッド
        /// </summary>
        /// <param name="speed">アニメーション速度</param>
        public void ChangeSpeed(float speed)
        {
            // Animator.speed scales the playback of every state, the walk, attack, damage and item
            // clips alike.
            animator.speed = speed;
        }
        #endregion

        #region Action
        /// <summary>
        /// 移動アニメーション
        /// </summary>
        /// <param name="direction">移動方向</param>
        public void Move(Direction direction)
        {
            // 現在のステータスを表す文字列
            string nowStateName = string.Empty;

            // Each case picks the state name and records the flip used for side directions.
            switch (direction)
            {
                case Direction.UP:
                    nowStateName = "walk_b";
                    // Vertical directions record null, so the flip is ignored in the early-return
                    // test.
                    prevStateFlipX = null;
                    break;
                case Direction.DOWN:
                    nowStateName = "walk_f";
                    prevStateFlipX = null;
                    break;
                case Direction.LEFT:
                    nowStateName = "walk_s";
                    spriteRenderer.flipX = false;
                    prevStateFlipX = false;
                    break;
                case Direction.RIGHT:
                    nowStateName = "walk_s";
                    // RIGHT reuses the side walk clip, mirrored.
                    spriteRenderer.flipX = true;
                    prevStateFlipX = true;
                    break;
                case Direction.NONE:
                    // NONE yields an empty state name, which matches the cleared name left by
                    // Attack, Damage or UseItem.
                    nowStateName = string.Empty;
                    prevStateFlipX = null;
                    break;
            }


            // ステータスが変わっていないなら処理を終了
            if (nowStateName == prevStateName && (prevStateFlipX == null || prevStateFlipX == spriteRenderer.flipX)) { return; }

            // ステータスを更新
            prevStateName = nowStateName;

            // Because flipX was just set to the same value as prevStateFlipX, the flip half of the
            // test above always holds, so only a change of state name restarts the clip. Going
            // RIGHT then LEFT keeps walk_s playing and only mirrors the sprite. Play on layer 0 at
            // time 0 restarts from the first frame.
            animator.Play(nowStateName, 0, 0);
        }

        /// <summary>
        /// 攻撃アニメーション
        /// </summary>
        /// <param name="direction">攻撃方向</param>
        public void Attack(Direction direction)
        {
            // 移動時のステータスを移動時に戻らないようにするため更新しておく
            prevStateName = string.Empty;
            // Only the four directions play a clip; NONE plays nothing, though the stored name is
            // still cleared.
            switch (direction)
            {
                case Direction.UP:
                    animator.Play("atk_b", 0, 0);
                    break;
                case Direction.DOWN:
                    animator.Play("atk_f", 0, 0);
                    break;
                case Direction.LEFT:
                    // The side clip is drawn unflipped for LEFT and flipped for RIGHT, as in Move.
                    spriteRenderer.flipX = false;
                    animator.Play("atk_s", 0, 0);
                    break;
                case Direction.RIGHT:
                    spriteRenderer.flipX = true;
                    animator.Play("atk_s", 0, 0);
                    break;
            }
        }

        /// <summary>
        /// 被ダメージアニメーション
        /// </summary>
        /// <param name="direction">被ダメージ方向</param>
        public void Damage(Direction direction)
        {
            // 移動時のステータスを移動時に戻らないようにするため更新しておく
            prevStateName = string.Empty;
            // Same mapping as Attack, with the damage states.
            switch (direction)
            {
                case Direction.UP:
                    animator.Play("dmg_b", 0, 0);
                    break;
                case Direction.DOWN:
                    animator.Play("dmg_f", 0, 0);
                    break;
                case Direction.LEFT:
                    // flipX is set before Play so the first frame is already mirrored correctly.
                    spriteRenderer.flipX = false;
                    animator.Play("dmg_s", 0, 0);
                    break;
                case Direction.RIGHT:
                    spriteRenderer.flipX = true;
                    animator.Play("dmg_s", 0, 0);
                    break;
            }
        }

        /// <summary>
        /// アイテム使用アニメーション
        /// </summary>
        /// <param name="direction">向いている方向</param>
        public void UseItem(Direction direction)
        {
            // 移動時のステータスを移動時に戻らないようにするため更新しておく
            prevStateName = string.Empty;
            // item_f is always played first, and a trigger named after the facing then selects the
            // variant; NONE sets no trigger.
            animator.Play("item_f", 0, 0);
            switch (direction)
            {
                case Direction.UP:
                    // The trigger named back is used for UP.
                    animator.SetTrigger("back");
                    break;
                case Direction.DOWN:
                    animator.SetTrigger("front");
                    break;
                case Direction.LEFT:
                    spriteRenderer.flipX = false;
                    animator.SetTrigger("side");
                    break;
                case Direction.RIGHT:
                    // RIGHT uses the same side trigger as LEFT, telling them apart only by flipX.
                    spriteRenderer.flipX = true;
                    animator.SetTrigger("side");
                    break;
            }
        }
        #endregion
    }
}
