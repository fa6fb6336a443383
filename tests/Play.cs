using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's game from its menu and drives it with typed lines, as a player would.
public abstract class Play {
	protected Play () {
		Game.Start();
		Run("1 click 300 900");
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines)
			Game.Step(line);
	}

	protected static GameObject Find (string name) => GameObject.Find(name);
	protected static int Count (string name) => Engine.objects.Count(o => o.name == name);
	protected static bool Shown (string text) => GUI.drawn.Any(d => d.Contains(text));
	protected static int[] Amounts => Find("Player").GetComponent<Inventory>().inv.Select(i => i.Amount).ToArray();

	// Walks up the screen taking the sticks, vines, rocks, logs and grass in turn.
	protected static void Gather (int piles = 5) {
		Run("60 W", "1 E");
		for (int i = 1; i < piles; i++)
			Run("40 W", "1 E");
	}

	// Gathers the sticks, vines and rocks and crafts the slingshot.
	protected static void Sling () {
		Gather(3);
		Run("1 C", "1 click 100 880", "1 click 530 750", "1 C");
	}
}
