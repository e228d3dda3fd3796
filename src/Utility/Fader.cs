/*
 * Fades a full-screen panel and a loading label to opaque or clear, and can run an action while
 * the screen is covered. It persists across scene loads. Play chains FadeIn, the caller's action
 * and then FadeOut, so the action runs only once the panel is fully opaque.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Utility
{
	public class Fader : SingletonMonoBehaviour<Fader>
	{
		[SerializeField] private Image panel;
		[SerializeField] private Text nowLoading;
		[SerializeField] private Text dot;
		private readonly float duration = 0.5f;
		private NowLoading nowLoadingScript;

		private new void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(this);
			// The dot text must carry a NowLoading component, or FadeIn throws.
			nowLoadingScript = dot.GetComponent<NowLoading>();
		}


		public void Play(TweenCallback func)
		{
			FadeIn(() =>
			{
				func();
				FadeOut(() => { });
			});
		}

		public void FadeIn(TweenCallback onComplete)
		{
			// An alpha of 1 makes the panel opaque; FadeOut passes 0 to make it clear.
			FadeTween(1, onComplete);
			nowLoadingScript.StartNowLoading();
		}

		public void FadeOut(TweenCallback onComplete)
		{
			FadeTween(0, onComplete);
		}

		private void FadeTween(float value, TweenCallback onComplete)
		{
			// Only the panel tween reports completion; the two text tweens run in parallel over
			// the same 0.5 seconds, so all three finish together.
			DOTween.ToAlpha(() => panel.color, color => panel.color = color, value, duration)
				.OnComplete(onComplete);
			DOTween.ToAlpha(() => nowLoading.color, color => nowLoading.color = color, value, duration);
			DOTween.ToAlpha(() => dot.color, color => dot.color = color, value, duration);
		}
	}
}
