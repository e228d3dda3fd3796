/*
 * Runs the enemies' half of a turn one enemy at a time. BeginEnemyTurn orders the registered
 * enemies and starts the first one's Action. Each call to Next advances the shared iterator, and
 * when it runs out every enemy gets ProgressTurn and PlayerTurn.EndEnemyTurn is called.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Jalrebex.Dungeon;
using Jalrebex.Character;
using System;
using Jalrebex.Character.AI;

namespace Jalrebex.Turn
{
	public class EnemyTurnSequencer : SingletonMonoBehaviour<EnemyTurnSequencer>, IDisposable
	{
		/// <summary>
		/// While this is false, BeginEnemyTurn and NextAction return without acting or ending the
		/// turn, so the turn cycle halts.
		/// </summary>
		public bool Enable { get; set; }

		private List<Enemy> enemyList = new List<Enemy>();
		private IEnumerator<Enemy> iterator;
		private List<Enemy> list = new List<Enemy>();

		// Use this for initialization
		void Start()
		{
			Enable = true;
		}

		public void Dispose()
		{
			instance = null;
		}

		public void AddEnemy(Enemy enemy)
		{
			enemyList.Add(enemy);
		}

		public void RemoveEnemy(Enemy enemy)
		{
			enemyList.Remove(enemy);
		}

		public void BeginEnemyTurn()
		{
			if (!Enable)
			{
				return;
			}
			Player player = CollisionDetection.Instance.player;
			// With no enemies, or with the player on the stairs, the turn ends at once.
			if (enemyList.Count == 0 || player.IsStair)
			{
				EndEnemyTurn();
				return;
			}

			if (player.IsInWalkableTile())
			{
				// OrderBy on a bool puts false first, so enemies that have not discovered the
				// player act first, and within each group they are sorted by ascending Astar path
				// count.
				list = enemyList
					.OrderBy(e => e.IsDiscoverPlayer())
					.ThenBy(e => 
					{
						return Astar.GetPath(e, player).Count;
					}).ToList<Enemy>();

				iterator = list.GetEnumerator();
			}
			else
			{
				list = enemyList;
				iterator = list.GetEnumerator();
			}

			iterator.MoveNext();
			Enemy enemy = iterator.Current;
			enemy.Action();
		}

		private void EndEnemyTurn()
		{
			enemyList.ToList().ForEach(enemy => enemy.ProgressTurn());
			PlayerTurn.Instance.EndEnemyTurn();
		}

		private void NextAction()
		{
			if (!Enable)
			{
				return;
			}

			if (iterator.MoveNext())
			{
				Enemy enemy = iterator.Current;
				if (enemy == null)
				{
					// A null entry is skipped by moving straight on through Next.
					this.Next();
				}
				else
				{
					enemy.Action();
				}
			}
			else
			{
				EndEnemyTurn();
			}
		}

		public void Next(float duration = 0)
		{
			if (duration == 0)
			{
				NextAction();
			}
			else
			{
				StartCoroutine(DelayAction(duration, () =>
				{
					NextAction();
				}));
			}
		}

		private IEnumerator DelayAction(float wait, UnityEngine.Events.UnityAction action)
		{
			yield return new WaitForSeconds(wait);
			action();
		}
	}
}
