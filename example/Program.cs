// The host's part for one level: builds level0, reads spans of input from standard input
// ("SECONDS TOKEN..."), steps frames of 1/60 s and prints one status line a span.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Level.Build();
		// Awakens everything built, before the first frame.
		Host.Play();
		var gc = Level.Get<GameController>(Level.MainScript);
		var pc = Level.Get<PlayerController>(Level.Player);
		string line;
		while ((line = Console.ReadLine()) != null) {
			var tokens = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length == 0 || tokens[0].StartsWith("#")) continue;
			float seconds = float.Parse(tokens[0], CultureInfo.InvariantCulture);
			// Input lasts for one span only: a bare token holds a button, click=x,y clicks,
			// touch=x,y adds a starting touch and name=v sets an axis. "0.5 Jump Horizontal=1"
			// holds Jump with the axis at 1 for 30 frames.
			Host.Held.Clear(); Host.Axes.Clear(); Host.Touches.Clear();
			foreach (var t in tokens.Skip(1)) {
				var kv = t.Split('=');
				if (kv.Length == 1) { Host.Held.Add(t); continue; }
				var xy = kv[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				if (kv[0] == "click") Host.Click(xy[0], xy[1]);
				else if (kv[0] == "touch") Host.Touches.Add(new Touch { position = new Vector2(xy[0], xy[1]), phase = TouchPhase.Began, tapCount = 1 });
				else Host.Axes[kv[0]] = xy[0];
			}
			Host.Run(seconds);
			var p = Level.Player.transform.position;
			// Drawn holds only the last frame's GUI, so this is the last seven-character text with
			// a colon third drawn then, or - when there is none.
			var label = Host.Drawn.Where(d => d.what.Length == 7 && d.what[2] == ':').Select(d => d.what).LastOrDefault() ?? "-";
			var anim = Level.Get<PackedSprite>(Level.Heroes[gc.GetActivePlayer()]).GetCurAnim();
			var stars = Level.Get<starsScript>(Level.Stars).stars.Count(s => s.active);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
				"t={0:F2} pos=({1:F1}, {2:F1}) grounded={3} hero={4} health={5} hud={6} anim={7} stars={8} sounds=[{9}] log=[{10}]",
				Time.time, p.x, p.y, pc.IsGrounded(), gc.GetActivePlayer(), gc.GetHealth(), label,
				anim == null ? "-" : anim.name, Level.Stars.active ? stars.ToString() : "-",
				string.Join(" ", Host.Sounds), string.Join(" | ", Host.Log.Distinct())));
			// Cleared so each line shows only its own span's sounds and log; repeated log lines
			// print once.
			Host.Sounds.Clear(); Host.Log.Clear();
			// Stops at the first scene change the level asks for.
			if (Host.LevelAsked != null) {
				Console.WriteLine("scene asked: " + Host.LevelAsked);
				return;
			}
		}
	}
}
