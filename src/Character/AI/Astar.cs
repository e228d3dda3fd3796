/*
 * Picks the next tile an enemy should step onto on its way to the player, using a grid search over
 * every dungeon tile. The constructor turns all tiles into nodes, FindPath searches from the start
 * node until the goal node is opened, and the result is read back through parent links. GetPath
 * keeps each path in a static cache keyed by the two positions until Clear empties it.
 * NextMoveTile is the entry point: it fetches the path and takes its first step past the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;

namespace Jalrebex.Character.AI
{
    public class Astar
    {
        private struct Point
        {
            public int x, y;

            public Point(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Cache key. Default struct equality compares both points field by field, so two keys
        /// built from the same coordinates match.
        /// </summary>
        private struct StartAndGoal
        {
            public Point start;
            public Point goal;

            public StartAndGoal(Point start, Point goal)
            {
                this.start = start;
                this.goal = goal;
            }
        }

        /// <summary>
        /// Shared by every enemy. An entry depends only on the two positions, so it stays in use
        /// after tile walkability changes until Clear is called.
        /// </summary>
        private static Dictionary<StartAndGoal, List<Node>> pathCache = new Dictionary<StartAndGoal, List<Node>>();

        //スタート
        TileBase start;
        //ゴール
        TileBase goal;

        Node startNode;
        Node goalNode;

        /// <summary>
        /// Holds walkable tiles first, then unwalkable ones. That order decides ties in
        /// SearchMinScoreNode.
        /// </summary>
        List<Node> nodeList;

        //パスファインにゴールとスタートを設定
        public Astar(Enemy enemy, Player goal)
        {
            start = enemy;
            this.goal = goal;

            nodeList = CreateNodeList(CollisionDetection.Instance.walkableTiles, true);
            // Unwalkable tiles get nodes either way, but they can only be entered when
            // enemy.IsGhost is true.
            nodeList.AddRange(CreateNodeList(CollisionDetection.Instance.unwalkableTiles, enemy.IsGhost));

            // First throws if no node matches, so the start and goal must be among the tiles.
            startNode = nodeList.First(node => node.Equals(start));
            goalNode = nodeList.First(node => node.IsGoal());
        }

        public static List<Node> GetPath(Enemy enemy, Player goal)
        {
            StartAndGoal startAndGoal = new StartAndGoal(new Point(enemy.x, enemy.y), new Point(goal.x, goal.y));
            // Linear scan over the cache with the same key equality a dictionary lookup would use.
            foreach (var item in pathCache)
            {
                if(item.Key.Equals(startAndGoal))
                {
                    return item.Value;
                }
            }
            
            Astar astar = new Astar(enemy, goal);
            List<Node> nodeList = astar.FindPath();
            pathCache[startAndGoal] = nodeList;

            return nodeList;
        }

        public static void Clear()
        {
            pathCache.Clear();
        }

        public static TileBase NextMoveTile(Enemy enemy, Player goal)
        {
            List<Node> nodeList = GetPath(enemy, goal);
            // An empty list means no route was found. A single node means only the start, so the
            // enemy stays on its own tile.
            if (nodeList.Count == 0 || nodeList.Count == 1)
            {
                return enemy;
            }
            // For the route start→A→player, the path is [start, A], so A is returned.
            return nodeList[1].Position;
        }

        ///<summary>リストをNodeに変換する</summary>
        //タイルをノードリストに変更、ゴールとスタートを追加
        private List<Node> CreateNodeList(List<TileBase> list, bool isWalkable)
        {
            return list.Select(tile => new Node(tile, start, goal, isWalkable)).ToList();
        }

        ///<summary>経路探索</summary>
        //開始と終了地点からpersPos(次のステップ)を探索
        public List<Node> FindPath()
        {
            Node current = startNode;

            int cost = 0;
            // Each pass closes the current node, opens its free neighbours, and then moves to the
            // lowest-scoring open node.
            while (!GoalIsOpened())
            {
                cost = current.Cost + 1;
                Open(current, cost);
                current = SearchMinScoreNode();
                if (current == null)
                {
                    return new List<Node>();
                }

                if (cost > nodeList.Count)
                {
                    return new List<Node>();
                }
            }
            List<Node> result = this.CreateResult(goalNode);
            result.Reverse();
            return result;
        }

        // FindPath から再起的に呼ぶ
        //ゴールノードへ行くまで繰り返す
        private List<Node> CreateResult(Node node, List<Node> list = null)
        {
            if (list == null)
            {
                list = new List<Node>();
            }
            // The walk stops at the first node with no parent. The node passed in is never added,
            // so the goal itself is not in the result.
            if (node.Parent == null)
            {
                return list;
            }
            list.Add(node.Parent);
            return CreateResult(node.Parent, list);
        }

        ///<summary>ゴールに辿り着いたか</summary>
        private bool GoalIsOpened()
        {
            return goalNode.IsOpen();
        }

        ///<summary>周りのNodeを算出</summary>
        private void Open(Node node, int cost)
        {
            //移動可能なタイルを求める
            List<Node> openNodeList = GetArroundNodes(node)
                .Where(n => (n.IsNone() || (n.IsOpen() && n.Cost > cost)) && n.IsWalkable)
                .ToList();

            // Nodes still in the None state are opened; an open node reached by a shorter route
            // takes the new cost and parent.
            openNodeList.ForEach(n =>
            {
                n.Open();
                n.Cost = cost;
                n.Parent = node;
            });
            node.Close();
        }

        ///<summary>今開いている位置の中で最小スコアの座標を取得する</summary>
        private Node SearchMinScoreNode()
        {
            var tmp = nodeList.Where(n => n.IsOpen()).ToList();

            if (tmp.Count == 0) 
                return null;

            int minScore = tmp.Min(n => n.Score);

            // When scores tie, the earliest node in nodeList wins.
            return nodeList.First(n => n.IsOpen() && n.Score == minScore);
        }

        ///<summary>周囲のノードを取得する</summary>
        private List<Node> GetArroundNodes(Node node)
        {
            // Only the four orthogonal neighbours count, so paths never move diagonally. Each call
            // scans the whole node list.
            return nodeList.Where(n =>
                (n.X == node.X - 1 && n.Y == node.Y) ||
                (n.X == node.X + 1 && n.Y == node.Y) ||
                (n.X == node.X && n.Y == node.Y - 1) ||
                (n.X == node.X && n.Y == node.Y + 1)
            ).ToList();
        }

    }
}
