/*
 * Gates player input and hands turns to the enemies. Drag and click events become moves and
 * attacks only while IsEnemyTurn is false and the player is not on stairs. Each action spends one
 * point of actionCount; at zero EnemyTurnSequencer takes over, and its end calls EndEnemyTurn,
 * which adds ActionSpeed back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Jalrebex.Dungeon;
using Jalrebex.Character;
using Jalrebex.Input;
using Jalrebex.Character.AI;
using Jalrebex.Utility;

namespace Jalrebex.Turn
{
	public class PlayerTurn : SingletonMonoBehaviour<PlayerTurn>
	{
		[SerializeField]
		private float duration = 0.2f;

		public bool IsEnemyTurn { get; set; }
		public bool IsMove { get; set; }

		private Jalrebex.Character.Player player;
		public Jalrebex.Character.Player Player
		{
			get
			{
				return player;
			}
			set
			{
				// Setting a non-null player resets actionCount to its ActionSpeed, while setting
				// null keeps the old count.
				if (value != null)
				{
					actionCount = value.ActionSpeed;
				}
				player = value;
			}
		}

		private float actionCount = 0f;

		private void Start()
		{
			IsEnemyTurn = false;
			IsMove = false;
			Jalrebex.Input.Player.Instance.OnClick += PlayerAttack;
			Jalrebex.Input.Player.Instance.OnDragging += OnDragging;
			// Player must already be assigned here, because ActionSpeed is read without a null
			// check.
			actionCount = Player.ActionSpeed;
		}

		private void OnDragging()
		{
			if (Jalrebex.Input.Player.Instance.IsDragging)
			{
				PlayerMove();
			}
		}

		private void PlayerAttack()
		{
			if (Player == null)
			{
				return;
			}
			if (IsEnemyTurn || Player.IsStair)
			{
				return;
			}

			if (Player != null)
			{
				Player.AttackAction();
				EndPlayerTurn(Const.ATTACK_DURATION);
			}
		}

		private void PlayerMove()
		{
			if (Player == null)
			{
				return;
			}
			if (IsEnemyTurn || Player.IsStair)
			{
				return;
			}

			if (Player != null)
			{
				// IsMove is cleared before Move, so the stairs check below sees true only if it
				// was set during or after this move.
				IsMove = false;
				var direction = Jalrebex.Input.Player.Instance.GetDirection();
				// A drag keeps moving only in the direction it started with; a new direction is
				// ignored while beforeDirection is set.
				if (Player.beforeDirection != Direction.NONE && Player.beforeDirection != direction)
				{
					return;
				}

				if (direction == Direction.NONE)
				{
					return;
				}

				Player.beforeDirection = direction;

				//壁にめり込んでいる状態で移動できなければ実行しない
				//壁にめり込んでいる状態で移動できた場合は移動
				if (!CollisionDetection.Instance.IsWalkable(Player, direction) && !CollisionDetection.Instance.IsUnwalkable(Player, direction))
				{
					return;
				}

				Player.Move(direction);
				Stairs stairs = CollisionDetection.Instance.hitStairs(Player);

				// 階段が有効かつプレイヤーが移動したときのみ階段に入る
				if (stairs != null && stairs.Enabled && this.IsMove == true)
				{
					// Entering the stairs skips EndPlayerTurn and leaves IsEnemyTurn true;
					// GoToNextFloor later restores the count and reopens input.
					IsEnemyTurn = true;
					Player.IsStair = true;
				}
				else
				{
					EndPlayerTurn(Const.PLAYER_MOVE_SPEED);
				}
			}
		}

		private IEnumerator DelayAction(float wait, UnityAction action)
		{
			yield return new WaitForSeconds(wait);
			action();
		}

		public void EndPlayerTurn(float delayTime)
		{
			if (Player == null)
			{
				return;
			}

			IsEnemyTurn = true;
			actionCount--;

			//まだActionSpeedが残っている場合は有る時間分の待機してからもう一度プレイヤーターンにする
			if (actionCount >= 1)
			{
				StartCoroutine(DelayAction(delayTime > duration ? delayTime : duration, () =>
					{
						IsEnemyTurn = false;
					}));
				return;
			}
			else
			{//無い場合はエネミーターンを開始する
				StartCoroutine(DelayAction(delayTime, () =>
					{
						EnemyTurnSequencer.Instance.BeginEnemyTurn();
					}));
			}
		}

		public void ChangePlayerActionSpeed()
		{
			actionCount++;
		}

		public void EndEnemyTurn()
		{
			Astar.Clear();

			if (Player != null)
			{
				Player.ProgressTurn();
			}

			if (Player != null)
			{
				actionCount += Player.ActionSpeed;
			}

			IsEnemyTurn = false;
		}

		public void GoToNextFloor()
		{
			actionCount = Player.ActionSpeed;
			IsEnemyTurn = false;
		}
	}
}
