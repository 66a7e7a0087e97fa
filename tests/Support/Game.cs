// The tests' host: a new install of the game on a fresh data folder, restarts of its stores,
// and the scene objects that Unity's scene files would hold (created under the names the game
// looks up, with the inspector fields it reads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest() { Game.NewInstall(); }
	// A script's exception is logged by the engine and the game goes on; a test fails on it.
	public void Dispose() { Assert.Empty(UnityHost.errors); }
}

public static class Game
{
	static Dictionary<FieldInfo, object> initialStatics;

	/// A first start of the game: no objects, no saves, stand-ins as they start, and the game's
	/// static fields as a new process has them.
	public static void NewInstall()
	{
		UnityHost.Reset();
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameStateManager).Assembly.GetTypes())
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsLiteral) initialStatics[f] = f.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, f.Value);
		Application.dataPath = Path.Combine(Path.GetTempPath(), "racer-tests", Guid.NewGuid().ToString("N"));
		Restart();
		Localization.language = "English";
		UnityEngine.Random.Seed(1);
	}

	/// What a restart of the game does to the saves: both stores are read again from their files.
	public static void Restart()
	{
		fgStorage.Unload();
		typeof(SaveHelper).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// Fills the component's empty public fields of scene types with blank objects named after
	/// the fields (children of the component's object), as the inspector would hold them.
	public static T Fill<T>(T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(component) != null) continue;
			object blank = null;
			if (f.FieldType == typeof(GameObject)) blank = Child(component, f.Name);
			else if (f.FieldType == typeof(AudioClip[])) blank = new[] { new AudioClip(), new AudioClip() };
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
				blank = f.FieldType == typeof(Transform) ? Child(component, f.Name).transform : Child(component, f.Name).AddComponent(f.FieldType);
			if (blank != null) f.SetValue(component, blank);
		}
		return component;
	}

	static GameObject Child(Component parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static Camera MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}
}
