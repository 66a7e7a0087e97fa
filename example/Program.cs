// The host's part for the game's first scene: the object that holds InitAndGoToMenu is created,
// frames are stepped until a level is loaded, and that level is printed.
using System;
using UnityEngine;

static class Example
{
	static void Main()
	{
		new GameObject("InitAndGoToMenu").AddComponent<InitAndGoToMenu>();
		for (int frame = 0; frame < 600 && Application.loadedLevelName == ""; frame++)
			UnityHost.Step(1f / 60f);
		Console.WriteLine(Application.loadedLevelName);
	}
}
