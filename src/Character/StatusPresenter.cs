/*
 * Shows a status-change indicator: Awake caches and hides the Animator and SpriteRenderer, and
 * UpdateStatus turns both on together when the character has a positive single effect or any
 * bundled effect, and off otherwise.
 */
using UnityEngine;
using System.Linq;
namespace Jalrebex.Character
{
    /// <summary>
    /// ステータスコンポーネント
    /// </summary>
    public class StatusPresenter : MonoBehaviour {

        // アニメーションコンポーネント
        private Animator animator;

        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// ステータスアップ状態確認
        /// </summary>
        private bool isStatusUp;
        
        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // キャッシュ
            this.animator = GetComponent<Animator>();
            
            // アニメーションを停止
            this.animator.enabled = false;

            this.spriteRenderer = GetComponent<SpriteRenderer>();

            // Both components must be on the same GameObject, since Awake uses them straight after
            // GetComponent.
            spriteRenderer.enabled = false;
        }

        /// <summary>
        /// ステータスの更新
        /// </summary>
        public void UpdateStatus(CharacterBase character) {
            // 状態変化があるか確認
            this.isStatusUp = character.Status.LimitedEffectList.Any(x => x.EffectSize > 0);
            // Any bundle sets the flag regardless of sign, so the -100 bundles from binding or
            // blindness also show it.
            this.isStatusUp |= (character.Status.MultipleLimitedEffectList.Count > 0) ? true : false;
            
            // 状態変化をアニメーション
            this.spriteRenderer.enabled = this.animator.enabled = this.isStatusUp;
        }
    }
}
