/*
 * Item categories, with NONE last as the no-item value.
 */
using UnityEngine;

namespace Jalrebex.Item
{
	/// <summary>
	/// アイテムの種類
	/// </summary>
	public enum ItemKind {
		HERB,
		SCROLL,
		STONE,
		NONE,
	}
}
