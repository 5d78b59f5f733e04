// The start: builds the level as the scene would, runs one frame, then one or more frames for each line of
// keys typed on standard input, and prints what a player would see and hear after each line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Level.Build(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? args[1] : "map1");
		Engine.Frame();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.StartsWith("click "))
			{
				Level.hud.GetButton(int.Parse(line.Substring(6)));
				line = "";
			}
			int star = line.LastIndexOf('*');
			int frames = star < 0 ? 1 : int.Parse(line.Substring(star + 1));
			string[] keys = (star < 0 ? line : line.Substring(0, star)).Split('+', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			for (int i = 0; i < frames; i++) Engine.Frame(keys);
			Console.WriteLine(Status());
		}
	}

	public static string Status()
	{
		Transform player = Level.player.transform;
		var shown = Engine.Active<Text>().Where(t => t.text != "").Select(t => t.gameObject.name + ": " + t.text.Replace("\n", " ")).Concat(GUI.drawn);
		var sounds = Engine.Active<AudioSource>(true).Where(s => s.isPlaying).Select(s => s.clip.name);
		return $"> t={Time.time:F2} player=({player.position.x:F2}, {player.position.y:F2}, {player.position.z:F2}) yaw={player.eulerAngles.y:F0}"
			+ $" height={Level.player.GetComponent<CharacterController>().height:F2} health={Level.player.GetComponent<playerHealth>().health}"
			+ $" | {string.Join(" | ", shown)} | sounds: {string.Join(", ", sounds)} | portcullis={Level.portcullis.transform.position.y:F2}"
			+ $" gate={Level.exitGate.transform.position.x:F2} fade={Level.fade.alpha:F2} loaded={Application.levelLoaded ?? "-"}"
			+ $" paused={coinCounter.pause} patrol={Level.patrol.transform.position}";
	}
}
