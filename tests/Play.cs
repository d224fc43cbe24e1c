using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the player does, with the game's static state as at a fresh launch.</summary>
static class Play
{
	/// <summary>before runs once the example's scenes are registered: it may set PlayerPrefs or register a changed builder.</summary>
	public static void Start(string scene, Action before = null)
	{
		menu.isQuit = false;
		menu.isPlay = true;
		CharacterEnemyAI.isCheckPointsClear = false;
		waypoint.isNextPointActive = false;
		waypoint.isClear = false;
		FPSController.isPause = false;
		AudioListener.pause = false;
		SystemInfo.supportsImageEffects = false;
		foreach (Type service in new[] { typeof(com.wits.Plugins), typeof(com.wits.leaderboard.Leaderboard) })
			service.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single(f => f.FieldType == service).SetValue(null, null);
		Scenes.Register();
		Host.Start();
		before?.Invoke();
		Host.Load(scene);
	}

	public static T Get<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	public static bool Logged(string text) => Log.lines.Any(l => l.Contains(text));
	public static bool Drawn(string content) => GUI.drawn.Any(r => r.content == content);
	public static float Turn(float from, float to) => (to - from + 540) % 360 - 180;
	public static void Fire(float seconds = 0) => Player.Touch(1180, 220, seconds);
	public static object Field(object target, string name) => target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
}
