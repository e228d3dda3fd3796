using System;
using UnityEngine;

using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Utility;

namespace Jalrebex.Character.AI {
	public class Node {

		/// <summary>
		/// ノードの状態
		/// </summary>
		public enum NodeState {
			None,
			Open,
			Close
		}


		//
		// Variables
		//

		/// <summary>
		/// 開始位置
		/// </summary>
		TileBase start;

		/// <summary>
		/// ゴール位置
		/// </summary>
		TileBase goal;


		//
		// Constructors
		//

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalrebex.Character.AI.Node"/> class.
		/// </summary>
		/// <param name="position">このノードの配置位置</param>
		/// <param name="start">始点</param>
		/// <param name="goal">終点</param>
		public Node( TileBase position, TileBase start, TileBase goal, bool isWalkable = true ) {
			this.start	= start;
			this.Position		= position;
			this.goal		= goal;
			this.State		= NodeState.None;
			this.IsWalkable	= isWalkable;

			this.Cost = 0;
		}


		//
		// Properties
		//

		/// <summary>
		/// Gets current nodes A* star points (cost).
		/// </summary>
		/// <value>The cost.</value>
		public int Cost { get; set; }

		/// <summary>
		/// Gets the h cost.
		/// </summary>
		/// <value>The h cost.</value>
		public int Hcost {
			get { return Mathf.Abs( goal.x - this.Position.x ) + Mathf.Abs( goal.y - this.Position.y ); }
		}

		/// <summary>
		/// Gets the score.
		/// </summary>
		/// <value>The score.</value>
		public int Score {
			get { return this.Cost + this.Hcost; }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="Jalrebex.Character.AI.Node"/> is walkable.
		/// </summary>
		/// <value><c>true</c> if is walkable; otherwise, <c>false</c>.</value>
		public bool IsWalkable { get; private set; }

		/// <summary>
		/// Gets the this node position.
		/// </summary>
		/// <value>The position.</value>
		public TileBase Position { get; private set; }

		/// <summary>
		/// Gets or sets the parent node.
		/// </summary>
		/// <value>The parent.</value>
		public Node Parent { get; set; }

		/// <summary>
		/// Gets the node state.
		/// </summary>
		/// <value>The state.</value>
		public NodeState State { get; private set; }

		/// <summary>
		/// Gets the node x-axis.
		/// </summary>
		/// <value>The x.</value>
		public int X {
			get { return this.Position.x; }
		}

		/// <summary>
		/// Gets the node y-axis.
		/// </summary>
		/// <value>The y.</value>
		public int Y {
			get { return this.Position.y; }
		}


		//
		// Methods
		//

		/// <summary>
		/// A*探索のOpen Listにこのノードを入れる
		/// </summary>
		public void Open() {
			this.State = NodeState.Open;
		}

		/// <summary>
		/// A*探索のClose Listにこのノードを入れる
		/// </summary>
		public void Close() {
			this.State = NodeState.Close;
		}

		/// <summary>
		/// まだA*探索で行っていないか
		/// </summary>
		/// <returns><c>true</c>, if none was ised, <c>false</c> otherwise.</returns>
		public bool IsNone() {
			return this.State == NodeState.None;
		}

		/// <summary>
		/// A*探索のClose Listに入っているか
		/// </summary>
		/// <returns><c>true</c>, if close was ised, <c>false</c> otherwise.</returns>
		public bool IsClose() {
			return this.State == NodeState.Close;
		}

		/// <summary>
		/// A*探索のOpen Listに入っているか
		/// </summary>
		/// <returns><c>true</c>, if open was ised, <c>false</c> otherwise.</returns>
		public bool IsOpen() {
			return this.State == NodeState.Open;
		}

		/// <summary>
		/// 開始タイルか
		/// </summary>
		/// <returns><c>true</c>, if start was ised, <c>false</c> otherwise.</returns>
		public bool IsStart() {
			return this.Position.Equals( start );
		}

		/// <summary>
		/// ゴールタイルか
		/// </summary>
		/// <returns><c>true</c>, if goal was ised, <c>false</c> otherwise.</returns>
		public bool IsGoal() {
			return this.Position.Equals( goal );
		}

		/// <summary>
		/// Equalses the specified tile.
		/// </summary>
		/// <returns><c>true</c>, if specified was equalsed, <c>false</c> otherwise.</returns>
		/// <param name="tile">Tile.</param>
		public bool Equals( TileBase tile ) {
			return this.Position.Equals( tile );
		}

		/// <summary>
		/// Equals the specified node.
		/// </summary>
		/// <returns><c>true</c>, if specified was equaled, <c>false</c> otherwise.</returns>
		/// <param name="node">Node.</param>
		public bool Equals( Node node ) {
			return this.Position.Equals( node.Position );
		}
	}
}
