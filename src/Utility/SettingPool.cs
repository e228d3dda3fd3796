/*
 * Singleton MonoBehaviour that survives scene loads and serves run-wide settings: the current
 * dungeon, whether challenge mode is on, stat bonus percents from the serialized dungeon setting
 * list, and the skill lot box. The current dungeon falls back to the first enabled dungeon until
 * one is assigned. Player level is recomputed on every read from each enabled dungeon's saved
 * round progress in both modes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Jalrebex.Dungeon;
using Jalrebex.Character;
using Jalrebex.Character.Skill;

namespace Jalrebex.Utility
{
	/// <summary>
	/// 各設定からデータを取得するクラス
	/// </summary>
	public class SettingPool : SingletonMonoBehaviour<SettingPool>
	{
		DungeonSetting dungeonSetting;
		public DungeonSetting CurrentDungeonSetting
		{
			get
			{
				if (dungeonSetting == null)
				{
					// With no enabled dungeons, First() throws InvalidOperationException.
					return EnableDungeons.First();

				}
				return dungeonSetting;
			}
			set
			{
				dungeonSetting = value;
			}
		}


		//挑戦モードを使うかどうか
		public bool IsChallengeMode { get; set; }


		/// <summary>
		/// レベルアップによって得られるステータス上昇割合
		/// </summary>
		public int PlayerLevelBonusPercent
		{
			get
			{
				//上限解放モード時は無効
				if (IsChallengeMode) return 0;

				return settings.PlayerLevelBonusPercent;
			}
		}

		/// <summary>
		/// Title画面で選択したステージの番号
		/// </summary>
		public int SelectedDungeonIndex { get; set; }


		/// <summary>
		/// 敵のステータスを上げる割合
		/// </summary>
		public int EnemyStatusBonusPercent
		{
			get
			{
				return settings.EnemyStatusBonusPercent;
			}
		}


		/// <summary>
		/// 有効なダンジョンリスト
		/// </summary>
		public List<DungeonSetting> EnableDungeons
		{
			get
			{
				// A new list is built on every read, keeping only settings that are both published
				// and opened.
				return settings.
					Where(s => s.IsPublish
							&& s.IsOpened
					).ToList();
			}
		}


		public DungeonMode DungeonMode
		{
			get
			{
				if (IsChallengeMode)
					return DungeonMode.Challenge;
				return DungeonMode.Normal;
			}
		}

		public int PlayerLevel
		{
			get
			{
				int level = 0;
				foreach (var s in EnableDungeons)
				{
					var normalData
						= new DungeonData(s.FileName, DungeonMode.Normal);
					var challengeData
						= new DungeonData(s.FileName, DungeonMode.Challenge);

					// Rounds past the first count as cleared; for example, CurrentRound 4 with a
					// bonus of 2 adds (4-1)*2 = 6.
					level += (normalData.CurrentRound - 1) * s.LevelUpBonusPercent(DungeonMode.Normal);
					level += (challengeData.CurrentRound - 1) * s.LevelUpBonusPercent(DungeonMode.Challenge);
				}
				return level;
			}
		}


		public List<SkillBase> skillList = new List<SkillBase>();

		[HideInInspector]
		SkillLotBox lotBox;
		public SkillLotBox LotBox { get { return lotBox; } }



		[SerializeField]
		DungeonSettingList settings;

		protected override void Awake()
		{
			base.Awake();

			IsChallengeMode = false;
			SelectedDungeonIndex = 0;

			DontDestroyOnLoad(this);
		}

		public void ClearLotBox()
		{
			// lotBox stays null until this is called, so LotBox returns null before the first
			// ClearLotBox.
			lotBox = new SkillLotBox();
		}

	}
}
