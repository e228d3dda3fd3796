/*
 * Enemy character that registers with the enemy turn sequencer on creation, lets a StandardAI pick
 * its facing each action, and scales its stats by the current dungeon round. Player discovery uses
 * two thresholds: spotting needs the player within Eyesight, but losing them needs the player
 * beyond Eyesight + 1. The exclamation mark follows that state. An HP bar child tracks OnChangeHP
 * and is visible only in challenge mode. On death or Kill the enemy leaves the collision list,
 * deregisters through Dispose and destroys its object, and a boss also enables the stairs.
 */
using UnityEngine;
using System.Collections.Generic;
using Jalrebex.Utility;
using System;
using DG.Tweening;
using Jalrebex.Character.AI;
using Jalrebex.Dungeon;
using Jalrebex.Turn;

namespace Jalrebex.Character
{
    public class Enemy : CharacterBase
    {
        #region フィールド
        AIBase ai;
        Input.DiscoverMark discoverMark;
        #endregion

        #region コンストラクタ
        // コンストラクタ
        public Enemy(Dungeon.Map.TileBase tile, GameObject prefab, Transform parent) : base(tile, prefab.transform.localScale, prefab, parent, Const.ENEMY_ADJUST_POS)
        {
            // Registered at creation; the Dispose override removes it again.
            EnemyTurnSequencer.Instance.AddEnemy(this);
            ai = new StandardAI(this);

            // マーク
            GameObject obj = GameObject.Instantiate(ResourceManager.Instance.GetPrefabResource("exclamation", "Etc"), gameObject.transform);
            discoverMark = obj.GetComponent<Input.DiscoverMark>();

            // ステータス調整
            this.Status.SetCorrection((DungeonManager.Instance.CurrentRound - 1) * SettingPool.Instance.EnemyStatusBonusPercent);
            // The correction above is 0 on round 1 and grows by EnemyStatusBonusPercent each later
            // round. This refill happens before the bar handler is subscribed, so the bar does not
            // receive it.
            Hp = MaxHp;

            GameObject hpPrefab = ResourceManager.Instance.GetPrefabResource("EnemyHp", "Etc");
            GameObject objHp = GameObject.Instantiate(hpPrefab);
            objHp.transform.SetParent(gameObject.transform);
            hpBar = objHp.GetComponent<HpBar>();
            // The bar is created in every mode but hidden unless challenge mode is on.
            if(!SettingPool.Instance.IsChallengeMode)
            {
                hpBar.Enable(false);
            }
            OnChangeHP += () =>
            {
                hpBar.Set(Hp, MaxHp);
            };
        }
        HpBar hpBar;
        #endregion

        #region プロパティ・外部にお見せするAPI
        /// <summary>
        /// The discovery state carried between calls, which IsDiscoverPlayer and SufferBlindAilment
        /// update.
        /// </summary>
        bool isDiscoverPlayer;
        /// <summary>
        /// Updates the state and the mark as a side effect. With Eyesight 4, the player is spotted
        /// at a path length of 4 or less. Once spotted, the player is lost only when the path
        /// exceeds 5, the path is empty, or the player leaves the 5-cell box.
        /// </summary>
        public bool IsDiscoverPlayer()
        {
            if(isDiscoverPlayer)
            {
                if(IsPlayerOutEyesight())
                {
                    isDiscoverPlayer = false;
                    discoverMark.Disable();
                }
            }
            else
            {
                isDiscoverPlayer = IsPlayerInEyesight();
                if (isDiscoverPlayer)
                {
                    discoverMark.Enable();
                }
            }
            return isDiscoverPlayer;
        }

        public float MoveDuration
        {
            get
            {
                // Off-screen enemies move instantly; visible ones move over 0.05 seconds.
                if(IsScreenOut())
                {
                    return 0;
                }
                return 0.05f;
            }
        }
        #endregion

        #region publicメソッド

        public override void Dispose()
        {
            EnemyTurnSequencer.Instance.RemoveEnemy(this);
            base.Dispose();
        }

        public override void Attack(CharacterBase character)
        {
            base.Attack(character);

        }

        /// <summary>
        /// 行動
        /// </summary>
        public void Action()
        {
            nowDirection = ai.Action();
            animation.Attack(nowDirection);
        }

        public void Move(Input.Direction direction)
        {
            // NONE ends the move at once, without changing facing or animation.
            if (direction == Input.Direction.NONE)
            {
                mover.OnEndMove();
                return;
            } 
            mover.Execute(direction, Ease.Linear, MoveDuration, !IsScreenOut());

            nowDirection = direction;
			animation.Move(direction);
        }

        public bool IsScreenOut()
        {
            Vector3 viewPortPoint = Camera.main.WorldToViewportPoint(transform.position);
            // Allows a 0.1 margin beyond the viewport's 0 to 1 range, so an enemy just past the
            // edge still counts as on screen.
            if (viewPortPoint.x < -0.1f || viewPortPoint.x > 1.1 || viewPortPoint.y < -0.1f || viewPortPoint.y > 1.1)
            {
                return true;
            }
            return false;
        }

        public void ToBoss()
        {
            IsBoss = true;
            GameObject.Instantiate(ResourceManager.Instance.GetPrefabResource("boss_mark", "Etc"), gameObject.transform, false);
            GameObject.Instantiate(ResourceManager.Instance.GetPrefabResource("EffBoss", "Etc"), gameObject.transform, false);
            // Each bonus is +50 percent. HP is refilled afterwards so that it matches the raised
            // MaxHp.
            Status.ChangeStatusBonus(Status.StatusType.MAX_HP, Status.ChangeType.PERCENT, 50);
            Status.ChangeStatusBonus(Status.StatusType.ATK, Status.ChangeType.PERCENT, 50);
            Status.ChangeStatusBonus(Status.StatusType.DEF, Status.ChangeType.PERCENT, 50);
            Hp = MaxHp;
        }

        /// <summary>
        /// ダンジョンで盲目系状態異常受けたとき
        /// </summary>
        public override void SufferBlindAilment()
        {
            // Clears discovery, so the next IsDiscoverPlayer call has to pass the stricter
            // spotting test again.
            isDiscoverPlayer = false;
            discoverMark.Disable();
        }

        public void DisableDiscoverMark()
        {
            discoverMark.Disable();
        }

        bool IsPlayerInEyesight()
        {

            Player player = CollisionDetection.Instance.player;
            if (player == null) return false;
            // A cheap box check runs before any path search. With Eyesight 3, a player 2 cells
            // right and 3 up passes; a player 4 up fails.
            bool result = Math.Abs(player.x - x) <= Eyesight &&
                !(Math.Abs(player.y - y) > Eyesight);
            if (result == false) return false;

            // An empty path counts as not in sight. Otherwise the path length must also fit within
            // Eyesight.
            int count = Astar.GetPath(this, player).Count;
            if (count == 0)
            {
                return false;
            }
            else
            {
                result = count <= Eyesight;
            }

            return result;
        }

        bool IsPlayerOutEyesight()
        {
            Player player = CollisionDetection.Instance.player;
            if (player == null) return true;
            // The same checks as the spotting test, widened by one cell, so a player at exactly
            // the spotting range does not toggle the state each turn.
            bool result = Math.Abs(player.x - x) <= Eyesight + 1 &&
                !(Math.Abs(player.y - y) > Eyesight + 1);
            if (result == false) return true;

            // An empty path counts as out of sight, which clears discovery.
            int count = Astar.GetPath(this, player).Count;
            if (count == 0)
            {
                return true;
            }
            else
            {
                result = count > Eyesight + 1;
            }

            return result;
        }

        /// <summary>
        /// Same cleanup as Dead, but without the log entry or the boss stairs.
        /// </summary>
        public override void Kill()
        {
            CollisionDetection.Instance.enemy.Remove(this);
            Dispose();
            GameObject.Destroy(this.gameObject);
        }
        #endregion

        #region privateメソッド

        #region 死亡時処理

		/// <summary>
		/// 死んだとき
		/// </summary>
		protected override void Dead()
		{
			// Runs as the OnDead handler. A boss opens the stairs before the enemy removes itself,
			// deregisters and destroys its object.
			Utility.Logger.Instance.Info(string.Format(Const.LOG_ENEMY_KILL, CharacterName));
			// ボスだったら階段ぶっ設置
			if (IsBoss)
			{
				CollisionDetection.Instance.stairs.Enable(this);
			}
			CollisionDetection.Instance.enemy.Remove(this);
			Dispose();
			GameObject.Destroy(this.gameObject);
		}
        #endregion
        #endregion
    }
}
