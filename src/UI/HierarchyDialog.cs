/*
 * Shows the floor number with a panel and text that fade together over half a second. GoNextFloor
 * only sets the text, so 3 gives "3F", and fades nothing. FadeIn and FadeOut each start two alpha
 * tweens, and only the panel's tween carries the completion callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	/// <summary>
	/// フロアに入った時に階数を表示するダイアログ
	/// </summary>
	public class HierarchyDialog : MonoBehaviour
	{
		[SerializeField] private Image panel;
		[SerializeField] private Text floorText;
		private readonly float duration = 0.5f;

		public void GoNextFloor(int floor)
		{
			floorText.text = floor + "F";
		}

		public void FadeIn(TweenCallback onComplete)
		{
			FadeTween(1, onComplete);
		}

		public void FadeOut(TweenCallback onComplete)
		{
			FadeTween(0, onComplete);
		}

		private void FadeTween(float value, TweenCallback onComplete)
		{
			DOTween.ToAlpha(() => panel.color, color => panel.color = color, value, duration)
				.OnComplete(onComplete);
			DOTween.ToAlpha(() => floorText.color, color => floorText.color = color, value, duration);
		}
	}
}
