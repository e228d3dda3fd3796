/*
 * Fades the image's alpha to 0 over 1.5 seconds and back again, forever (Yoyo, -1 loops). The
 * tween is linked to the GameObject, so it dies with that object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	/// <summary>
	/// テキストのフェード
	/// </summary>
	public class TouchToStartFade : MonoBehaviour
	{
		[SerializeField] private Image touchToStartImage;

		private void Start()
		{
			DOTween.ToAlpha(() => touchToStartImage.color, color => touchToStartImage.color = color, 0, 1.5f)
				.SetLoops(-1, LoopType.Yoyo).SetLink(gameObject);
		}
	}
}
