/*
 * Shows a character's HP as a filled image with current and maximum numbers, all refreshed
 * together on each Set call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Character
{
	public class Hp : MonoBehaviour
	{
		[SerializeField] private Image hpSprite;
		[SerializeField] private Text nowHp;
		[SerializeField] private Text maxHp;
		public void Set(int _nowHp, int _maxHp)
		{
			hpSprite.fillAmount = (float)_nowHp / _maxHp;
			nowHp.text = _nowHp.ToString();
			maxHp.text = _maxHp.ToString();
		}
	}
}
