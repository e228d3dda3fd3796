/*
 * Turns one death into a floor restart. On equip it hooks UseTimeLeap to OnBeforeDead and disables
 * normal death on the character. When triggered, the skill removes itself from both the character
 * and SettingPool's skill list so it works once. It then disposes the character, disables the
 * inventory, logs and plays a sound, and asks DungeonManager to regenerate the floor.
 */
using Jalrebex.Dungeon;
using Jalrebex.Item;
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// タイムリープ
    /// </summary>
    [Serializable]
    [SkillName("タイムリープ")]
    public class TimeLeap : SkillBase
    {
        /// <summary>
        /// 死亡する代わりに効果を発動させる
        /// </summary>
        public override void OnEquipSkill(CharacterBase character)
        {
            // The handler is attached so that it runs at the point where the character would die.
            character.OnBeforeDead += UseTimeLeap;
            // Normal death is switched off, so the time leap replaces it rather than running
            // alongside it.
            character.DisableDead();
        }

        /// <summary>
        /// スキルを使い切ってフロアを作り直す
        /// </summary>
        private void UseTimeLeap()
        {
            // The skill is removed from its owner first, and from the stored list next.
            character.RemoveSkill(this);
            // Player.LoadSkill rebuilds skills from this list, so removing the skill here keeps it
            // from coming back on the regenerated floor.
            SingletonMonoBehaviour<SettingPool>.Instance.skillList.Remove(this);
            // The character is disposed before the floor is rebuilt.
            character.Dispose();
            // All inventory entries are disabled.
            SingletonMonoBehaviour<Inventory>.Instance.DisableAll();
            // The usual death log line is written before the time-leap line.
            logger.Info(string.Format(Const.LOG_PLAYER_DEAD, character.CharacterName));
            logger.Info(string.Format(Const.LOG_SKILL_TIME_LEAP, SkillName));
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
            // Floor regeneration comes last, after the log lines and the sound.
            SingletonMonoBehaviour<DungeonManager>.Instance.RegenerateFloorByTimeLeap();
        }
    }
}
