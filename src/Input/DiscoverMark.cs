/*
 * Shows and animates the marker sprite over a character when the pointer rests on it, using
 * DOTween fades on its SpriteRenderer. Awake caches the renderer and its starting sprite and sets
 * the resting transform. Enable restarts the sequence from that sprite. The sequence fades in,
 * waits, fades out, then swaps to discoverSprite at a new size and offset and fades back in.
 * Disable kills the tweens and restores the resting state, so Awake must run before either method.
 */
using DG.Tweening;
using UnityEngine;

namespace Jalrebex.Input
{
    // マウス等のポインタがキャラクターに合わさった時に表示するマーカー
    public class DiscoverMark : MonoBehaviour
    {
        private SpriteRenderer markRenderer;
        private Sprite originalSprite;

        [SerializeField]
        private Sprite discoverSprite;

        // 初期化
        private void Awake()
        {
            // Resting offset and scale; Disable writes the same values back, so keep the two
            // places in step.
            transform.localPosition = new Vector3(0f, 0.4f, 0f);
            transform.localScale = new Vector3(2, 2, 2);
            markRenderer = gameObject.GetComponent<SpriteRenderer>();
            // The mark starts fully transparent, so nothing is visible until Enable fades it in.
            markRenderer.color = new Color(255, 255, 255, 0);
            // The starting sprite is stored here so that Enable and Disable can undo the swap to
            // discoverSprite done at the end of the animation.
            originalSprite = markRenderer.sprite;
        }

        public void Disable()
        {
            // DOKill stops every tween whose target is markRenderer, including the delayed call
            // that DoAnimation tags with SetTarget, so no queued step fires after the mark is
            // hidden.
            markRenderer.DOKill();
            markRenderer.color = new Color(255, 255, 255, 0f);
            markRenderer.sprite = originalSprite;
            transform.localPosition = new Vector3(0f, 0.4f, 0f);
            transform.localScale = new Vector3(2, 2, 2);
        }

        // アニメーション機能
        private void DoAnimation(float magnification)
        {
            // Position and scale grow linearly with magnification; with 2 the offset is y 0.4 and
            // the scale 0.3 on x and y.
            transform.localPosition = new Vector3(0f, 0.2f * magnification, 0f);
            transform.localScale = new Vector3(0.15f * magnification, 0.15f * magnification, 1);

            // Chained as fade in over 0.3 s, a 0.5 s pause, fade out over 0.3 s, and then the
            // sprite swap with a 1 s fade in.
            markRenderer.DOFade(1, 0.3f).OnComplete(() =>
            {
                // SetTarget ties this delayed call to markRenderer so that Disable's DOKill can
                // cancel it; without that the swap could still run after Disable.
                DOVirtual.DelayedCall(0.5f, delegate
                {
                    markRenderer.DOFade(0, 0.3f).OnComplete(() =>
                    {
                        // 表示内容変更
                        markRenderer.sprite = discoverSprite;
                        //サイズ変更
                        transform.localScale = new Vector2(0.125f * magnification, 0.125f * magnification);
                        //表示位置をずらす
                        transform.localPosition = new Vector3(0.15f * magnification, -0.15f * magnification, 0f);
                        //フェードイン
                        markRenderer.DOFade(1, 1.0f);
                    });
                }).SetTarget(markRenderer);
            });
        }

        public void Enable()
        {
            // Resets alpha and sprite first, so a second Enable replays the full sequence from the
            // original sprite.
            markRenderer.color = new Color(255, 255, 255, 0);
            markRenderer.sprite = originalSprite;
            // A parent x scale of exactly 384 selects magnification 1, and any other value selects
            // 2, which doubles every offset and scale in DoAnimation.
            if (transform.parent.transform.localScale.x == 384)
            {
                DoAnimation(1);
            }
            else
            {
                DoAnimation(2);
            }
        }
    }
}
