namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// スキルガチャで当たる景品を表すクラス
    /// </summary>
    public class GachaPrize
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rarity">スキルのレア度</param>
        /// <param name="skill">スキルクラス</param>
        public GachaPrize(SkillRarity rarity, SkillBase skill)
        {
            Rarity = rarity;
            Skill = skill;
        }

        /// <summary>
        /// スキルクラスプロパティ
        /// </summary>
        public SkillBase Skill { get; private set; }

        /// <summary>
        /// スキルのレア度プロパティ
        /// </summary>
        public SkillRarity Rarity { get; private set; }
    }
}
