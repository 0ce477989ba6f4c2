// The start: does the host's part for one screen.
// dotnet run --project example -- <LevelComplete|LevelFail> [Key=Value ...] [name ...]
// A name that is a GUITexture field of the screen is a tap at its centre; a name that is a public method of the
// screen is called as its UI button or the ad's reward callback would call it. About a second of frames runs after
// the screen is added and after each name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

if (args.Length == 0) {
	Console.WriteLine("usage: dotnet run --project example -- <LevelComplete|LevelFail> [Key=Value ...] [name ...]");
	return;
}

var screen = Scene.Load(args[0], args.Skip(1).Where(a => a.Contains('=')).ToArray());
var type = screen.GetType();
Engine.Run(1);
foreach (var name in args.Skip(1).Where(a => !a.Contains('='))) {
	if (type.GetField(name, Fields)?.GetValue(screen) is GUITexture button) Scene.Tap(button);
	else if (type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) is MethodInfo method) method.Invoke(screen, null);
	else Console.WriteLine("Unknown: " + name);
	Engine.Run(1);
}
screen.enabled = false;

foreach (var label in new[] { "ScoreText", "BonusScore", "TotalScore", "playerMoney" }) {
	if (type.GetField(label, Fields)?.GetValue(screen) is GUIText text) Console.WriteLine(label + ": " + text.text);
}
foreach (var key in new[] { "Level", "LevelScore", "TotalScore", "BestScore", "LevelsUnlocked", "SharkLevelPopup" }) {
	Console.WriteLine("PlayerPrefs " + key + ": " + PlayerPrefs.GetInt(key));
}
Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
Console.WriteLine("GameHandler.loadLevelName: " + GameHandler.Instance.loadLevelName);
