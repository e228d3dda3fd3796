/*
 * Looks up prefabs, setting assets and text assets by name in lists assigned in the Inspector.
 * Each lookup returns the first element whose name matches, or null if none does.
 */
using System.Linq;
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using UnityEngine;

namespace Jalrebex.Utility
{
	public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
	{
		[SerializeField] private PrefabTemplate enemyResources;
		[SerializeField] private PrefabTemplate itemResources;
		[SerializeField] private PrefabTemplate etcResources;
		[SerializeField] private ScriptableObjectTemplate dungeonSchemaSettings;
		[SerializeField] private ScriptableObjectTemplate skillLotSettings;
		[SerializeField] private TextAssetTemplate textAsset;

		public GameObject GetPrefabResource(string name, string category)
		{
			PrefabTemplate data = null;
			// The match is case-sensitive, so "enemy" falls to default and yields null.
			switch (category)
			{
				case "Enemy":
					data = enemyResources;
					break;
				case "Item":
					data = itemResources;
					break;
				case "Etc":
					data = etcResources;
					break;
				default:
					break;
			}
			// A null or unassigned template returns null instead of searching.
			return data ? data.data.FirstOrDefault(x => x.name == name) : null;
		}

		public DungeonSetting GetDungeonSetting(string name)
		{
			// The as cast also yields null when the same-named asset is not a DungeonSetting.
			return dungeonSchemaSettings.data.FirstOrDefault(x => x.name == name) as DungeonSetting;
		}

		public SkillLotSetting GetSkillLotSetting(string name)
		{
			// As with dungeon settings, an asset of another type yields null.
			return skillLotSettings.data.FirstOrDefault(x => x.name == name) as SkillLotSetting;
		}

		public TextAsset GetTextAsset(string name)
		{
			return textAsset.data.FirstOrDefault(x => x.name == name);
		}
	}
}
