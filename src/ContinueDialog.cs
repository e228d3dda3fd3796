/*
 * Shows a continue prompt after a defeat and spins a character effect while it is open; its two
 * buttons either revive through DungeonManager, passing this dialog's GameObject, or open the
 * end-check dialog instead.
 */
using DG.Tweening;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 復活ダイアログ
/// </summary>
public class ContinueDialog : MonoBehaviour
{
	[SerializeField]
	private RectTransform characterEffect;

	/// <summary>
	/// FastBeyond360 with SetRelative adds one full turn every 8 seconds, and SetLoops(-1) repeats
	/// it without end.
	/// </summary>
	void Start()
	{
		//表示時作成
		characterEffect
		.DORotate(new Vector3(0, 0, 360), 8f, RotateMode.FastBeyond360)
		.SetRelative()
		.SetEase(Ease.Linear).SetLoops(-1);
	}

	/// <summary>
	/// 復活する
	/// </summary>
	public void Revival()
	{
		SoundManager.Instance.PlaySe(SeType.BUTTON_POSITIVE);
		DungeonManager.Instance.Revival(this.gameObject);
	}

	/// <summary>
	/// 復活せずにゲームオーバー
	/// </summary>
	public void Dead()
	{
		SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
		DungeonManager.Instance.OpenEndCheckDialog();
	}
}
