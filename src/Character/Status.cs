/*
 * Holds one character's serialized base stats, level, point and percent bonuses, a correction
 * value and two lists of timed status effects, and computes each effective stat on every read
 * rather than storing it. Integer combat stats add the base, the point bonus and a level-up bonus
 * summed from LevelupStatusSettingLoader.Settings, then scale by the percent bonus plus every
 * matching effect's size plus the correction, round up and floor at zero. Range, eyesight and the
 * two speeds skip the bonuses and the level step. Mutators that add effects, advance turns, change
 * bonuses or load data finish by invoking OnChange so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Jalrebex.Character
{
	[Serializable]
	public class Status
	{
		//============================================================
		// param
		//============================================================
		// MaxHp on battle
		[SerializeField]
		private int maxHpBase = 10;

		// Atk on battle
		[SerializeField]
		private int atkBase = 1;

		// Def on battle
		[SerializeField]
		private int defBase = 1;

		// Critical
		[SerializeField]
		private int criBase = 3;

		// Hit
		[SerializeField]
		private int hitBase = 93;

		// Avoid
		[SerializeField]
		private int avoBase = 0;

		// moveSpeed
		[SerializeField]
		private float moveSpeed = 1f;

		// action speed
		[SerializeField]
		private float actionSpeed = 1f;

		// attack range
		[SerializeField]
		private int attackRange = 1;

		// eye sight
		[SerializeField]
		private int eyesight = 2;
		
		// character name
		[SerializeField]
		public string characterName;
		
		// character level
		[SerializeField]
		private int level = 1;

		/// <summary>
		/// Starts as a no-op delegate so mutators can invoke it without a null check while nothing
		/// has subscribed; assigning with = replaces that default, while += keeps it.
		/// </summary>
		public UnityAction OnChange = () => { return; };
		
		/// <summary>
		/// Single effects; each one adds its EffectSize, in percentage points, to the multiplier of
		/// its own StatusType until ProgressTurn finds it disabled and removes it.
		/// </summary>
		private List<LimitedStatusEffect> limitedEffectList = new List<LimitedStatusEffect>();
		
		/// <summary>
		/// Bundled effects; for a given stat, StatusEffectByType picks the bundle's entries of that
		/// type, and all their sizes are summed into the same multiplier.
		/// </summary>
		private List<MultipleLimitedStatusEffect> multipleLimitedEffectList = new List<MultipleLimitedStatusEffect>();
		/// <summary>
		/// Returns the list itself, so items added or removed through it skip OnChange.
		/// </summary>
		public List<LimitedStatusEffect> LimitedEffectList {
			get { return limitedEffectList; }
		}
		public List<MultipleLimitedStatusEffect> MultipleLimitedEffectList {
			get { return multipleLimitedEffectList; }
		}

		// level
		public int Level {
			get { return level; }
			// Setting the level does not invoke OnChange; the level-up bonus changes on the next
			// read of MAX_HP, ATK, DEF, CRI, AVO or HIT.
			set { this.level = value; }
		}
		
		// MaxHp
		public int MaxHp {
			get {
				return this.Calculate(StatusType.MAX_HP);
			}
		}

		/// <summary>
		/// 攻撃力
		/// </summary>
		public int Atk {
			get {
				return this.Calculate(StatusType.ATK);
			}
		}

		/// <summary>
		/// 守備力
		/// </summary>
		public int Def {
			get {
				return this.Calculate(StatusType.DEF);
			}
		}

		/// <summary>
		/// 会心率
		/// </summary>
		public int Cri {
			get {
				return this.Calculate(StatusType.CRI);
			}
		}

		/// <summary>
		/// 命中率
		/// </summary>
		public int Hit {
			get {
				return this.Calculate(StatusType.HIT);
			}
		}

		/// <summary>
		/// 回避率
		/// </summary>
		public int Avo {
			get {
				return this.Calculate(StatusType.AVO);
			}
		}
		
		/// <summary>
		/// 移動速度
		/// </summary>
		public float MoveSpeed {
			get {
				return this.CalculateFloat(StatusType.MOVE_SPEED);
			}
		}
		
		/// <summary>
		/// 行動速度
		/// </summary>
		public float ActionSpeed {
			get {
                float speed= this.CalculateFloat(StatusType.ACTION_SPEED);
                // Capped at 2 from above; the lower bound is the floor at zero applied in
                // CalculateStatus.
                if(speed > 2f) { speed = 2f; }
				return speed;
			}
		}
		
		/// <summary>
		/// 攻撃射程
		/// </summary>
		public int AttackRange {
			get {
				return this.Calculate(StatusType.ATTACK_RANGE);
			}
		}

		/// <summary>
		/// 視界
		/// </summary>
		public int Eyesight {
			get {
				return this.Calculate(StatusType.EYE_SIGHT);
			}
		}

		/// <summary>
		/// ステータスの変化タイプ
		/// </summary>
		public enum ChangeType {

			// ポイントで増減
			POINT,

			// パーセント表記で増減
			PERCENT,
		};

		/// <summary>
		/// ステータスタイプ
		/// </summary>
		public enum StatusType {
			/// <summary>
			/// StatusTypeExt.StatusName reads these Display labels through reflection, so a member
			/// left without one is shown by its identifier.
			/// </summary>
			[Display("最大HP")]
			MAX_HP,
			[Display("攻撃力")]
			ATK,
			[Display("防御力")]
			DEF,
			[Display("クリティカル")]
			CRI,
			[Display("命中率")]
			HIT,
			[Display("回避率")]
			AVO,
			[Display("移動速度")]
			MOVE_SPEED,
			[Display("行動速度")]
			ACTION_SPEED,
			[Display("射程")]
			ATTACK_RANGE,
			[Display("視界")]
			EYE_SIGHT,
		};

		/// <summary>
		/// 補正
		/// </summary>
		private int correction = 0;

		/// <summary>
		/// Replaces, rather than adds to, the correction; RoundCountEffect feeds it as extra
		/// percentage points into ATK, DEF and MAX_HP only. No OnChange is raised here.
		/// </summary>
		public void SetCorrection(int correction) {
			this.correction = correction;
		}

		/// <summary>
		/// 制限付き状態変化を付与
		/// </summary>
		public void SufferLimitedStatusEffect(LimitedStatusEffect effect)
		{
			// Duplicates are not checked, so adding the same or an equal effect twice stacks its
			// size twice.
			this.limitedEffectList.Add(effect);
            this.OnChange();

		}
		
		/// <summary>
		/// 制限付き状態変化を付与
		/// </summary>
		public void SufferMultipleLimitedStatusEffect(MultipleLimitedStatusEffect effect)
		{
			this.multipleLimitedEffectList.Add(effect);
            this.OnChange();
		}
		
		/// <summary>
		/// ターン経過
		/// </summary>
		public void ProgressTurn() {
			// 制限付きのすべての状態変化の持続カウントを経過させます
			this.limitedEffectList.ForEach(e => {e.ProgressCount();});
			
			// 複数制限付きのすべての状態変化の持続カウントを経過させます
			this.multipleLimitedEffectList.ForEach(e => {e.ProgressCount();});

			// 期限切れの制限付き状態変化を削除します
			foreach(var effect in this.limitedEffectList.Where(e => (!e.IsEnable)).ToList()) {
				// The expired set was copied with ToList before this loop, which lets Remove run
				// without altering the sequence being enumerated; counts were advanced first, so
				// an effect reaching its end this turn is dropped in the same call.
				effect.OnRemove(characterName);
				this.limitedEffectList.Remove(effect);
			}

			// 期限切れの複数制限付き状態変化を削除します
			foreach(var effect in this.multipleLimitedEffectList.Where(e => (!e.IsEnable)).ToList()) {
				effect.OnRemove(characterName);
				this.multipleLimitedEffectList.Remove(effect);
			}
			
			// Raised even when nothing expired, because every remaining effect's count has still
			// changed.
			this.OnChange();
		}
		
		/// <summary>
		/// ステータスボーナスの増減
		/// </summary>
		public void ChangeStatusBonus(StatusType statusType, ChangeType changeType, int change) {
			// Bonuses accumulate with +=, so a buff is undone by calling again with the negated
			// change. Types other than MAX_HP, ATK, DEF, CRI, AVO and HIT fall through the private
			// helpers' default case and change nothing, yet OnChange still fires.
			switch (changeType) {
				// ポイント補正
				case ChangeType.POINT:
					this.ChangeStatusBonus(statusType, change);
					break;
				
				// パーセント補正
				case ChangeType.PERCENT:
	                this.ChangeStatusBonusPercent(statusType, change);
					break;
			}
			
			this.OnChange();
		}

		/// <summary>
		/// データの読み込み
		/// </summary>
		public void Load(Status status) {
			// Copies the name and base stats only; this instance keeps its own level, accumulated
			// bonuses, correction and effect lists.
			this.characterName = status.characterName;
			this.maxHpBase = status.maxHpBase;
			this.atkBase = status.atkBase;
			this.defBase = status.defBase;
			this.criBase = status.criBase;
			this.hitBase = status.hitBase;
			this.avoBase = status.avoBase;

			this.moveSpeed = status.moveSpeed;
			this.actionSpeed = status.actionSpeed;
			this.attackRange = status.attackRange;
			this.eyesight = status.eyesight;
			this.OnChange();
		}

		/// <summary>
		/// ステータス増減
		/// </summary>
		private void ChangeStatusBonus(StatusType type, int change) {
			switch (type) {
				case StatusType.MAX_HP:
					this.maxHpBonus += change;
				break;

				case StatusType.ATK:
					this.atkBonus += change;
				break;

				case StatusType.DEF:
					this.defBonus += change;
				break;

				case StatusType.CRI:
					this.criBonus += change;
				break;

				case StatusType.AVO:
					this.avoBonus += change;
				break;

				case StatusType.HIT:
					this.hitBonus += change;
				break;
				default:
				break;
			}
			
		}

		/// <summary>
		/// ステータス増減
		/// </summary>
		private void ChangeStatusBonusPercent(StatusType type, int change) {
			switch (type) {
				case StatusType.MAX_HP:
					this.maxHpBonusPercent += change;
				break;

				case StatusType.ATK:
					this.atkBonusPercent += change;
				break;

				case StatusType.DEF:
					this.defBonusPercent += change;
				break;

				case StatusType.CRI:
					this.criBonusPercent += change;
				break;

				case StatusType.AVO:
					this.avoBonusPercent += change;
				break;

				case StatusType.HIT:
					this.hitBonusPercent += change;
				break;

				
				default:
				break;
			}
		}
		
		/// <summary>
		/// Only the two speed types have float bases; any other type yields 0.
		/// </summary>
		private float CalculateFloat(StatusType type) {
			switch (type) {
				case StatusType.ACTION_SPEED:
					return this.CalculateStatus(type, this.actionSpeed);
				case StatusType.MOVE_SPEED:
					return this.CalculateStatus(type, this.moveSpeed);
				default:
					return 0f;
			}
		}

		/// <summary>
		/// The level-up bonus is the sum over every settings row whose Level is at or below the
		/// current level, so it is cumulative: with rows for level 2 giving Atk 1 and level 3
		/// giving Atk 2, a level 3 character gets 3. At level 1 the lookup is skipped and the bonus
		/// stays 0.
		/// </summary>
		private int Calculate(StatusType type) {
			var levelupBonus = 0;
			switch (type) {

				case StatusType.MAX_HP:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.MaxHp);
					}
					return this.CalculateStatus(type, this.maxHpBase, this.maxHpBonus, this.maxHpBonusPercent, levelupBonus);
					
				case StatusType.ATK:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Atk);
					}
					return this.CalculateStatus(type, this.atkBase, this.atkBonus, this.atkBonusPercent, levelupBonus);

				case StatusType.DEF:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Def);
					}
					return this.CalculateStatus(type, this.defBase, this.defBonus, this.defBonusPercent, levelupBonus);

				case StatusType.CRI:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Cri);
					}
					return this.CalculateStatus(type, this.criBase, this.criBonus, this.criBonusPercent, levelupBonus);

				case StatusType.AVO:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Avo);
					}
					return this.CalculateStatus(type, this.avoBase, this.avoBonus, this.avoBonusPercent, levelupBonus);

				case StatusType.HIT:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Hit);
					}
					return this.CalculateStatus(type, this.hitBase, this.hitBonus, this.hitBonusPercent, levelupBonus);

				case StatusType.ATTACK_RANGE:
					return this.CalculateStatus(type, this.attackRange);

				case StatusType.EYE_SIGHT:
					return this.CalculateStatus(type, this.eyesight);

				default:
                // MOVE_SPEED and ACTION_SPEED land here because their values are floats and go
                // through CalculateFloat instead.
                return 0;
			}
		}

		/// <summary>
		/// Supplies the correction as extra percentage points for ATK, DEF and MAX_HP; every other
		/// type gets 0.
		/// </summary>
		private int RoundCountEffect(StatusType type) {
			switch (type) {
				case StatusType.ATK:
				case StatusType.DEF:
				case StatusType.MAX_HP: {
					return correction;
				}
				default: {
					return 0;
				}
			}
		}
		
		/// <summary>
		/// ステータスの計算
		/// </summary>
		private float CalculateStatus(StatusType type, float basePoint) {
            // 状態変化の合計倍率を求める
            int percent = this.limitedEffectList.Where(lb => lb.StatusType == type).Sum(lb => lb.EffectSize)
                + this.multipleLimitedEffectList.Select(multi => multi.StatusEffectByType(type)).Sum(multi => multi.Sum(m => m.EffectSize));

            // 倍率の反映
            float calData = (100 + percent + RoundCountEffect(type)) / 100f;

            // 小数第2位で丸め
            float calculatePoint = (float)Math.Round(System.Convert.ToDouble(basePoint * calData),2);

			// Speeds are scaled by the effect sum and correction only, rounded to two decimals and
			// floored at zero: a move speed of 1 with effects of +25 gives 1.25, while a -100
			// effect such as the one BindAilment applies gives 0.
			return (calculatePoint > 0) ? calculatePoint : 0f;
		}

		/// <summary>
		/// ステータスの計算
		/// </summary>
		private int CalculateStatus(StatusType type, int basePoint) {
            // 状態変化の合計倍率を求める
            int percent = this.limitedEffectList.Where(lb => lb.StatusType == type).Sum(lb => lb.EffectSize)
                + this.multipleLimitedEffectList.Select(multi => multi.StatusEffectByType(type)).Sum(multi => multi.Sum(m => m.EffectSize));

            // 倍率の反映
            float calData = (100 + percent + RoundCountEffect(type)) / 100f;

			// 切り上げ
			int calculatePoint = Mathf.CeilToInt(basePoint * calData);

			// Rounding up means small penalties may not lower a value: eyesight 2 with a -30
			// effect is 2 * 0.7 = 1.4, which becomes 2; a -100 effect gives 0, and anything
			// negative is clamped to 0.
			return (calculatePoint > 0) ? calculatePoint : 0;
		}

		
		/// <summary>
		/// ステータスの計算
		/// </summary>
		private int CalculateStatus(StatusType type, int basePoint, int bonusPoint, int bonusPercent, int levelupBonus)
        {
            // ポイント補正の反映
            float calPoint = basePoint + bonusPoint + levelupBonus;

            // Worked example: base 10, point bonus 2 and level-up bonus 3 give 15; a percent bonus
            // of 10 and effects summing to -20 give a multiplier of 0.9, and 15 * 0.9 = 13.5
            // rounds up to 14.
            int percent = this.limitedEffectList.Where(e => e.StatusType == type).Sum(lb => lb.EffectSize)
                + this.multipleLimitedEffectList.Select(multi => multi.StatusEffectByType(type)).Sum(multi => multi.Sum(m => m.EffectSize));

            // 倍率の反映
            float calData = (100 + bonusPercent + percent + RoundCountEffect(type)) / 100f;

			// 切り上げ
			int calculatePoint = Mathf.CeilToInt(calPoint * calData);

			return (calculatePoint > 0) ? calculatePoint : 0;
		}
		
		
				/// <summary>
		/// ステータスの計算
		/// </summary>
		private int CalculateRank(StatusType type, int basePoint, int bonusPoint, int bonusPercent, int levelupBonus)
        {
            // ポイント補正の反映
            float calPoint = basePoint + bonusPoint + levelupBonus;

            // Same pipeline as CalculateStatus, but the result is only the gain the multiplier
            // adds on top of the point total.
            int percent = this.limitedEffectList.Where(e => e.StatusType == type).Sum(lb => lb.EffectSize)
                + this.multipleLimitedEffectList.Select(multi => multi.StatusEffectByType(type)).Sum(multi => multi.Sum(m => m.EffectSize));

            // 倍率の反映
            float calData = (100 + bonusPercent + percent + RoundCountEffect(type)) / 100f;

			// 切り上げ
			int calculatePoint = Mathf.CeilToInt(calPoint * calData);
			
			// Example: a point total of 10 with a multiplier of 1.25 gives 12.5, rounded up to 13,
			// so the rank value is 3; a multiplier at or below 1 gives 0 or less, which is clamped
			// to 0 below.
			int rankPoint = calculatePoint - (int)calPoint;

			return (rankPoint > 0) ? rankPoint : 0;
		}
		
		
		/// <summary>
		/// Only MAX_HP and ATK have a rank value; every other type returns 0. The level-up bonus is
		/// summed exactly as in Calculate, so both methods start from the same point total.
		/// </summary>
		public int GetRankValue(StatusType type)
        {
			var levelupBonus = 0;
			switch (type) {
				case StatusType.MAX_HP:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.MaxHp);
					}
					return this.CalculateRank(type, this.maxHpBase, this.maxHpBonus, this.maxHpBonusPercent, levelupBonus);
					
				case StatusType.ATK:
					if(1 < this.level) {
						levelupBonus = LevelupStatusSettingLoader.Settings.Where(s => (s.Level <= this.level)).Sum(s => s.Atk);
					}
					return this.CalculateRank(type, this.atkBase, this.atkBonus, this.atkBonusPercent, levelupBonus);

				default:
                	return 0;
			}
        }

		/// <summary>
		/// HP最大値ステータスボーナスの増減
		/// </summary>
		private int maxHpBonus = 0;
		
		/// <summary>
		/// 攻撃力ステータスボーナスの増減
		/// </summary>
		private int atkBonus = 0;
		
		/// <summary>
		/// 防御力ステータスボーナスの増減
		/// </summary>
		private int defBonus = 0;

		/// <summary>
		/// 会心率ステータスボーナスの増減
		/// </summary>
		private int criBonus = 0;
		
		/// <summary>
		/// 命中率ステータスボーナスの増減
		/// </summary>
		private int hitBonus = 0;

		/// <summary>
		/// 回避率ステータスボーナスの増減
		/// </summary>
		private int avoBonus = 0;
		
		/// <summary>
		/// HP最大値ステータスボーナスの増減
		/// </summary>
		private int maxHpBonusPercent = 0;
		
		/// <summary>
		/// 攻撃力ステータスボーナスの増減
		/// </summary>
		private int atkBonusPercent = 0;
		
		/// <summary>
		/// 防御力ステータスボーナスの増減
		/// </summary>
		private int defBonusPercent = 0;

		/// <summary>
		/// 会心率ステータスボーナスの増減
		/// </summary>
		private int criBonusPercent = 0;
		
		/// <summary>
		/// 命中率ステータスボーナスの増減
		/// </summary>
		private int hitBonusPercent = 0;

		/// <summary>
		/// 回避率ステータスボーナスの増減
		/// </summary>
		private int avoBonusPercent = 0;
	}
	
	static class StatusTypeExt
	{
		/// <summary>
		/// ステータスの名称
		/// </summary>
		public static string StatusName(this Status.StatusType value)
		{
		        // The value must be a named member of StatusType; an undefined numeric value has
		        // no field with that name to look up.
		        var fi = value.GetType().GetField(value.ToString());
		
		        var attributes =
		            (DisplayAttribute[])fi.GetCustomAttributes(
		                typeof(DisplayAttribute), false);
		
		        // The first Display attribute wins; with none, the enum identifier such as MAX_HP
		        // is returned.
		        if (attributes != null && attributes.Count() > 0) {
		            return attributes.First().Name;
		        } else {
		            return value.ToString();
		        }
		}
	}
}
