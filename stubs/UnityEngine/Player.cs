// Stand-in for the device the game runs on: the host's typed-command player. It reads one command a
// line, gives the host keys, touches and clicks, runs frames and prints the log as it grows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace StandIn
{
	public static class Player
	{
		/// <summary>A finger at a screen point (bottom-left origin) for the given seconds, one frame at least: Began, held, Ended.</summary>
		public static void Touch(float x, float y, float seconds = 0)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
			for (int i = 0; i < frames && !Host.quit; i++)
			{
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
				Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x, y), phase = phase } };
				Host.Frame();
			}
		}

		/// <summary>A finger that goes down at one point, moves to the other over five frames and lifts.</summary>
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			const int steps = 5;
			Vector2 from = new Vector2(x1, y1), step = new Vector2((x2 - x1) / steps, (y2 - y1) / steps);
			Input.touches = new[] { new UnityEngine.Touch { position = from, phase = TouchPhase.Began } };
			Host.Frame();
			for (int i = 1; i <= steps; i++)
			{
				Input.touches = new[] { new UnityEngine.Touch { position = from + step * i, deltaPosition = step, phase = TouchPhase.Moved } };
				Host.Frame();
			}
			Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x2, y2), phase = TouchPhase.Ended } };
			Host.Frame();
		}

		public static void Click(float x, float y)
		{
			GUI.Click(x, y);
			Host.Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keysDown.Add(key);
			Host.Frame();
		}

		/// <summary>Active objects: name, tag, position, yaw, and the behaviours that are turned off.</summary>
		public static string Objects() => string.Join("\n", Host.Live().Select(g =>
			$"{g.name} [{g.tag}] {g.transform.position} yaw {g.transform.eulerAngles.y:0}"
			+ string.Concat(g.components.OfType<Behaviour>().Where(b => !b.enabled).Select(b => " off: " + b.GetType().Name))));

		public static string Prefs() => string.Join("\n", PlayerPrefs.values.Select(v => v.Key + " = " + v.Value));

		/// <summary>Starts the host on the scene and runs the commands until the input ends, quit, or Application.Quit.</summary>
		public static void Run(string scene, TextReader input, TextWriter output, string prefsFile)
		{
			Host.Start(prefsFile);
			Host.Load(scene);
			int printed = 0;
			string line;
			while (!Host.quit && (line = input.ReadLine()) != null)
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
				try
				{
					switch (w[0])
					{
						case "load": Host.Load(string.Join(" ", w.Skip(1))); break;
						case "wait": Host.Wait(w.Length > 1 ? F(1) : Time.deltaTime); break;
						case "click": Click(F(1), F(2)); break;
						case "key": Key(Enum.Parse<KeyCode>(w[1])); break;
						case "touch": Touch(F(1), F(2), w.Length > 3 ? F(3) : 0); break;
						case "drag": Drag(F(1), F(2), F(3), F(4)); break;
						case "gui": output.WriteLine(string.Join("\n", GUI.drawn)); break;
						case "prefs": output.WriteLine(Prefs()); break;
						case "objects": output.WriteLine(Objects()); break;
						case "quit": Host.quit = true; break;
						default: output.WriteLine("unknown command: " + w[0]); break;
					}
				}
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
				{
					output.WriteLine("bad command: " + line);
				}
				for (; printed < Log.lines.Count; printed++) output.WriteLine(Log.lines[printed]);
				output.Flush();
			}
		}
	}
}
