using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example program, as a user types it. A step is a typed command, or an
// action run before the next command is read: a look at the game, or what a saved game would hold.
public class Play : TextReader {
	readonly Queue<object> steps;

	Play(object[] steps) { this.steps = new Queue<object>(steps); }

	public override string ReadLine() {
		while(steps.Count > 0 && steps.Peek() is Action) ((Action)steps.Dequeue())();
		return steps.Count > 0 ? (string)steps.Dequeue() : null;
	}

	// One entry a screen: the start, then one per command, each with the sounds printed before it.
	public static List<string> Run(params object[] steps) {
		PlayerPrefs.DeleteAll();
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new Play(steps));
		Console.SetOut(output);
		try { Program.Main(); }
		finally { Console.SetOut(stdout); }
		List<string> screens = new List<string>();
		string sounds = "";
		foreach(string line in output.ToString().Split('\n')){
			if(line.StartsWith("screen ")){
				screens.Add(sounds + line + " ");
				sounds = "";
			}
			else sounds += line + "\n";
		}
		return screens;
	}

	// From the main menu into a level, open as far as that level, then the steps given.
	public static object[] Level(int level, params object[] steps) {
		return new object[] { () => PlayerPrefs.SetInt("level_comp", level + 1), "tap _play", "tap Level_" + level }.Concat(steps).ToArray();
	}

	// As Level, then both keys spent: game over.
	public static object[] GameOver(int level, params object[] steps) {
		return Level(level, steps.Concat(new object[] { "hit Finish", "wait 1.1", "tap _run", "hit Finish", "wait 1.1" }).ToArray());
	}

	public static T Script<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent(typeof(T).Name) as T;
	}

	public static int Active(string tag) {
		return Engine.objects.Count(o => o.tag == tag && o.activeInHierarchy);
	}
}
