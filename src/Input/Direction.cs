/*
 * Input directions, with NONE last for when no direction applies.
 */
namespace Jalrebex.Input
{
	/// <summary>
	/// 入力方向判定クラス
	/// </summary>
	public enum Direction {
		UP,
		DOWN,
		LEFT,
		RIGHT,
		NONE
	}
}
