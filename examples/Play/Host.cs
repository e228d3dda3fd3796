/*
 * Parses one text command per call and turns it into input on the running game, then lets the
 * engine settle. Execute splits the line into at most three words and finds target objects by
 * hierarchy path through Find. Each UI change is wrapped in EngineHost.Guard. Drag and touch both
 * go through Touch, which sends a press, an optional drag and a release to the Player touch
 * surface at a fixed screen point. Look lists every visible Text label with its path and, when a
 * floor exists, appends a text map built from CollisionDetection. Missing words, unknown commands
 * and absent objects raise ArgumentException, while unparsable numbers raise the parse exceptions.
 */
using System;
using System.Linq;
using System.Text;
using Jalrebex.Dungeon;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Jalrebex.Play
{
	/// <summary>
	/// 入力コマンド (tap, type, pick, drag, touch, wait, look) をゲームに渡す
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Every touch and drag starts at this screen point, and a drag ends 100 units away from it
		/// on one axis.
		/// </summary>
		private static readonly Vector2 touchStart = new Vector2(540, 960);

		public static void Execute(string line)
		{
			// Splitting into at most three parts keeps the rest of the line as the third word, so
			// "type Canvas/Name hello world" sets the field to "hello world".
			var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { return; }
			switch (words[0])
			{
				case "tap":
					var target = Find(Arg(words, 1));
					var button = target.GetComponent<Button>();
					var toggle = target.GetComponent<Toggle>();
					// A button is pressed only while it is interactable. Otherwise a toggle on the
					// same object is switched on, and any other case fails with an error instead
					// of being skipped.
					if (button != null && button.interactable) { EngineHost.Guard(button.onClick.Invoke); }
					else if (toggle != null) { EngineHost.Guard(() => toggle.isOn = true); }
					else { throw new ArgumentException("no active button at " + words[1]); }
					break;
				case "type":
					var field = Find(Arg(words, 1)).GetComponent<InputField>();
					// With no third word, the field is cleared to empty text.
					EngineHost.Guard(() => field.text = words.Length > 2 ? words[2] : string.Empty);
					break;
				case "pick":
					var dropdown = Find(Arg(words, 1)).GetComponent<Dropdown>();
					// The index is parsed before Guard runs, so a non-numeric index fails without
					// touching the dropdown.
					var index = int.Parse(Arg(words, 2));
					EngineHost.Guard(() => dropdown.value = index);
					break;
				case "drag":
					Drag(Arg(words, 1));
					break;
				case "touch":
					Touch(null);
					break;
				case "wait":
					// Seconds are parsed with the invariant culture, so "0.5" means half a second
					// whatever the machine locale.
					EngineHost.Run(float.Parse(Arg(words, 1), System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "look":
					Console.Write(Look());
					break;
				default:
					throw new ArgumentException("unknown command " + words[0]);
			}
			// Each command that completes, including look, is followed by running the engine until
			// idle, so the next command sees the settled state.
			EngineHost.RunUntilIdle();
		}

		private static string Arg(string[] words, int index)
		{
			// Index 0 is the command word, so index 1 is the first argument.
			if (words.Length <= index) { throw new ArgumentException("missing argument"); }
			return words[index];
		}

		private static GameObject Find(string path)
		{
			// GameObject.Find returns only active objects, which is why the error message says
			// active.
			var target = GameObject.Find(path);
			if (target == null) { throw new ArgumentException("no active object at " + path); }
			return target;
		}

		private static void Drag(string direction)
		{
			// Each direction maps to a 100-unit offset on one axis, with y growing upward, so "up"
			// gives (0, 100).
			var delta = direction switch
			{
				"up" => new Vector2(0, 100),
				"down" => new Vector2(0, -100),
				"left" => new Vector2(-100, 0),
				"right" => new Vector2(100, 0),
				_ => throw new ArgumentException("drag up|down|left|right"),
			};
			Touch(delta);
		}

		/// <summary>
		/// タッチ面に押下、(ドラッグ、) 離すのイベントを送る
		/// </summary>
		private static void Touch(Vector2? delta)
		{
			var surface = Jalrebex.Input.Player.Instance;
			if (surface == null) { throw new ArgumentException("no touch surface"); }
			// The input state and the surface are both told of the press at the same start point
			// before any drag.
			UnityEngine.Input.Press(touchStart);
			surface.OnPointerDown(new PointerEventData() { position = touchStart });
			if (delta.HasValue)
			{
				surface.OnBeginDrag(new PointerEventData() { position = touchStart });
				surface.OnDrag(new PointerEventData() { position = touchStart + delta.Value });
				// Running the engine between the drag and the release lets frame-driven code react
				// to the drag before the pointer is lifted.
				EngineHost.RunUntilIdle();
			}
			// The release happens where the drag ended, or at the start point for a plain touch,
			// because delta is null then.
			surface.OnPointerUp(new PointerEventData() { position = touchStart + (delta ?? new Vector2(0, 0)) });
		}

		/// <summary>
		/// 表示中のテキストとフロアの地図
		/// </summary>
		public static string Look()
		{
			var text = new StringBuilder();
			// Only labels on active objects are listed, and only when their Text is enabled and
			// not fully transparent. Line breaks inside a label are flattened to " / ".
			foreach (var label in EngineHost.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.color.a > 0))
			{
				text.AppendLine(PathOf(label.transform) + ": " + label.text.Replace("\n", " / "));
			}
			var collision = CollisionDetection.Instance;
			// Without walkable tiles or a live player there is no floor to draw, so only the
			// labels are returned.
			if (collision.walkableTiles.Count == 0 || collision.player == null || collision.player.gameObject == null) { return text.ToString(); }
			var tiles = collision.walkableTiles.Concat(collision.unwalkableTiles).ToList();
			// Width and height are one past the largest x and y among all tiles, so a tile at (19,
			// 19) gives a 20 by 20 grid.
			int width = tiles.Max(t => t.x) + 1, height = tiles.Max(t => t.y) + 1;
			var grid = Enumerable.Range(0, height).Select(_ => Enumerable.Repeat(' ', width).ToArray()).ToArray();
			// Later writes overwrite earlier ones in this order: walls, floor, stairs, items,
			// enemies and then the player, so '@' is never hidden.
			collision.unwalkableTiles.ForEach(t => grid[t.y][t.x] = '#');
			collision.walkableTiles.ForEach(t => grid[t.y][t.x] = '.');
			if (collision.stairs != null && collision.stairs.Enabled) { grid[collision.stairs.y][collision.stairs.x] = '>'; }
			// Items with a negative x are left off the map.
			collision.item.Where(t => t.x >= 0).ToList().ForEach(t => grid[t.y][t.x] = 'i');
			collision.enemy.ForEach(t => grid[t.y][t.x] = 'E');
			grid[collision.player.y][collision.player.x] = '@';
			// Rows are printed from the highest y down, so up on screen matches increasing y.
			// Trailing blanks are trimmed.
			for (int y = height - 1; y >= 0; y--) { text.AppendLine(new string(grid[y]).TrimEnd()); }
			return text.ToString();
		}

		private static string PathOf(Transform transform)
		{
			// Builds the slash-separated path recursively from the root down, the same form that
			// commands pass to GameObject.Find.
			return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
		}
	}
}
