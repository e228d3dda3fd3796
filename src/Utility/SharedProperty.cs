/*
 * Plain singleton holding IsFirstStart, a cross-scene flag that starts true.
 */
using UnityEngine;

namespace Jalrebex.Utility
{
	/// <summary>
	/// シーン間同士でデータを共有するクラス
	/// </summary>
	public class SharedProperty : SimpleSingleton<SharedProperty>
	{
		public bool IsFirstStart = true;
	}
}
