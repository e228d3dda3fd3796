/*
 * Shared game constants: sprite sizes and position offsets, tile colours, animation durations, the
 * gacha count, and string.Format templates for battle-log and share messages.
 */
using UnityEngine;

namespace Jalrebex.Utility
{
	public static class Const
	{
		// 座標共通調整用
		public static readonly Vector3 PLAYER_SIZE = new Vector3(244, 244, 1);
		public static readonly float PLAYER_MOVE_SPEED = 0.12f;
		/// <summary>
		/// Added to the player's position to lift the sprite 48 units on y; enemies use 32.
		/// </summary>
		public static readonly Vector3 PLAYER_ADJUST_POS = new Vector3(0, 48);
		public static readonly Vector3 ENEMY_ADJUST_POS = new Vector3(0, 32);
		public static readonly Vector3 ENEMY_SIZE = new Vector3(192, 192, 1);
		public static readonly Vector3 ITEM_SIZE = new Vector3(128, 128, 1);
		public static readonly Vector3 STAIRS_SIZE = new Vector3(192, 192, 1);
		/// <summary>
		/// Tiles are 192 units wide, so the 244-unit player sprite overhangs its tile, while
		/// enemies and stairs fill one exactly.
		/// </summary>
		public static readonly Vector3 TILE_SIZE = new Vector3(192, 192, 1);
		/// <summary>
		/// Keeps full red and halves green and blue, giving a reddish tint.
		/// </summary>
		public static readonly Color BOSSFLOOR_COLOR = new Color(1, 0.5f, 0.5f);
		/// <summary>
		/// These two are not readonly, so other code can reassign them at runtime; white leaves a
		/// sprite's own colours unchanged when used as a tint.
		/// </summary>
		public static Color GROUND_TILE_COLOR = Color.white;
		public static Color WALL_TILE_COLOR = Color.white;

		// アニメーション用時間
		public static readonly float ATTACK_DURATION = 0.5f;
		public static readonly float ITEM_DURATION = 1f;

		// ガチャ回数
		public static readonly int GACHA_NUM = 2;
		
		//
		// 以下、ログ
		//
		public static readonly string LOG_PLAYER_ATTACK_NOT_HIT = "{0}の攻撃！　しかし攻撃は外れた";
		/// <summary>
		/// {0} is the attacker, {1} the target and {2} the damage amount.
		/// </summary>
		public static readonly string LOG_PLAYER_ATTACK_HIT = "{0}の攻撃！ {1}に{2}のダメージ！";
		/// <summary>
		/// Same arguments as the hit message, with a critical-hit phrase inserted.
		/// </summary>
		public static readonly string LOG_PLAYER_ATTACK_CRIT = "{0}の攻撃！ 会心の一撃！ {1}に{2}のダメージ！";
		public static readonly string LOG_PLAYER_DEAD = "{0}はちからつき、倒れた. . .";
		public static readonly string LOG_ENEMY_KILL = "{0}を倒した！";
		public static readonly string LOG_CHARACTER_REMOVE_STATUS_EFFECT = "{0}の{1}が解除された";
		/// <summary>
		/// Takes only the name of the effect that was nullified.
		/// </summary>
		public static readonly string LOG_CHARACTER_SUFFER_STATUS_EFFECT = "耐性により{0}を無効化した！";
		public static readonly string LOG_STATUS_BIND_AILMENT = "{0}は束縛状態になった！";
		public static readonly string LOG_STATUS_BLINDNESS_AILMENT = "{0}は暗闇状態になった！";
		public static readonly string LOG_STATUS_MISS_SWING_AILMENT = "{0}は空振り状態になった！";
		public static readonly string LOG_STATUS_PARALYSIS_AILMENT = "{0}は麻痺した！";
		public static readonly string LOG_STATUS_POISON_AILMENT = "{0}は毒になった！";
		/// <summary>
		/// {0} is the poisoned character and {1} the damage dealt.
		/// </summary>
		public static readonly string LOG_STATUS_POISON_DAMAGE = "{0}は毒で{1}のダメージ！";
		public static readonly string LOG_STATUS_POISON_REMOVE = "{0}の毒が解除された";
		public static readonly string LOG_SKILL_GET = "「{0}」のスキルをゲットした！";
		public static readonly string LOG_SKILL_ATTACK = "{0}が発動！";
		public static readonly string LOG_SKILL_BLOODSUCKER = "吸血が発動！ HPが{0}回復した！";
		public static readonly string LOG_SKILL_COUNTER = "カウンターが発動！";
		/// <summary>
		/// {0} is the skill, {1} the target and {2} the lowered stat; the next template uses the
		/// same arguments for a raised stat.
		/// </summary>
		public static readonly string LOG_SKILL_STATUS_EFFECT_ATTACK = "{0}が発動！ {1}の{2}がダウンした！";
		public static readonly string LOG_SKILL_SELF_STATUS_EFFECT_ATTACK = "{0}が発動！ {1}の{2}がアップした！";
		/// <summary>
		/// {0} is the skill's name.
		/// </summary>
		public static readonly string LOG_SKILL_TIME_LEAP = "{0}が発動した！　時間が巻き戻る...";
		public static readonly string LOG_SKILL_RECYCLE = "リサイクル発動！ {0}はなくならなかった！";
		public static readonly string LOG_SKILL_COUNTER_AILMENT = "{0}が発動！";
		public static readonly string LOG_ITEM_COMMON_SKILL_GET = "{0}！";
		public static readonly string LOG_ITEM_GET = "{0}を手に入れた！";
		public static readonly string LOG_ITEM_USE = "{0}を使った！";
		public static readonly string LOG_ITEM_DAMAGE = "{0}に{1}ダメージ与えた！";
		public static readonly string LOG_ITEM_HEAL = "HPを{0}回復！";
		public static readonly string LOG_ITEM_BLOOD_SUCKER = "吸血によりHPが{0}回復した！";
		public static readonly string LOG_ITEM_RABBIT = "{0}をうさぎにした！";
		public static readonly string LOG_ITEM_JUMP = "{0}はワープした！";
		/// <summary>
		/// {0} is the character, {1} the stat and {2} the turn count; the quickness and status-up
		/// templates below have identical text.
		/// </summary>
		public static readonly string LOG_ITEM_MULTI_STATUS_UP = "{0}の{1}が{2}ターン上昇！";
		public static readonly string LOG_ITEM_QUICKNESS = "{0}の{1}が{2}ターン上昇！";
		public static readonly string LOG_ITEM_NOT_GET_SKILL = "しかし覚えられるスキルがなかった...";
		public static readonly string LOG_ITEM_GET_SKILL = "「{0}」のスキルをゲットした！";
		/// <summary>
		/// {0} is the target and {1} the ailment name.
		/// </summary>
		public static readonly string LOG_ITEM_AILMENT = "{0}を{1}状態にした！";
		public static readonly string LOG_ITEM_STATUS_DOWN = "{0}の{1}が{2}ターン低下！";
		public static readonly string LOG_ITEM_STATUS_UP = "{0}の{1}が{2}ターン上昇！";
		public static readonly string LOG_DUNGEON_CLEAR = "ダンジョンクリア！";
		
		//
		// Twitter
		//
		public static readonly string TWITTER_MESSAGE = "今トワの塔をプレイしてるよ！ #jalrebex #トワの塔";
	}
}
