/*
 * Asset that holds a list of ScriptableObjects; ResourceManager searches it by name and casts each
 * match.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Utility
{
	public class ScriptableObjectTemplate : ScriptableObject
	{
		public List<ScriptableObject> data = new List<ScriptableObject>();
	}
}
