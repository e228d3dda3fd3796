/*
 * ScriptableObject asset holding a list of TextAssets assigned in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Jalrebex.Utility
{
	/// <summary>
	/// TextAssetを複数持つScriptableObject
	/// </summary>
	public class TextAssetTemplate : ScriptableObject
	{
		public List<TextAsset> data = new List<TextAsset>();
	}
}
