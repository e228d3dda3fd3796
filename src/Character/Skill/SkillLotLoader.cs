/*
 * Singleton that turns each lot setting in its assigned SkillLotList into a fresh SkillLotItem,
 * one per setting, in list order, on every call.
 */
using System.Linq;
using System.Collections.Generic;

namespace Jalrebex.Character.Skill
{
	public class SkillLotLoader : SingletonMonoBehaviour<SkillLotLoader>
    {
		[UnityEngine.SerializeField] protected SkillLotList skillLotList;

		// *
		// * 全ての抽選ボックス要素をロードして戻す
		// *
		// * @return List<SkillLotItem>
		// *
		public List<SkillLotItem> LoadAll()
		{
			var settings = this.skillLotList.Settings;
			return settings.Select(s => s.ToLotItem()).ToList();
		}
	}
}
