/*
 * Asset that holds a list of prefabs, which ResourceManager searches by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Utility
{
	public class PrefabTemplate : ScriptableObject
	{
		public List<GameObject> data = new List<GameObject>();
	}
}
