// Stand-ins for the game's scenes: the objects each scene file holds, created inactive under the
// names the code looks up, their inspector fields filled, then woken in the scene's order so that
// every Awake, then every Start, runs as Unity runs a loaded level.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// An inactive scene object holding T, its public scene fields filled with blank objects.
	public static T Make<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return Game.Fill((T)go.AddComponent(typeof(T)));
	}

	/// Loads the level, wakes the objects in order and runs the first frame (their Start).
	public static void Open(params Component[] objects)
	{
		UnityHost.LoadScene(System.Array.ConvertAll(objects, c => c.gameObject));
		UnityHost.Step();
	}

	/// A button object with its script, as NGUI's buttons hold them.
	public static GameObject Button<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UIButton>();
		go.AddComponent(typeof(T));
		return go;
	}

	/// NGUI's click: a disabled button sends nothing.
	public static void Click(GameObject button)
	{
		UIButton b = button.GetComponent<UIButton>();
		UIImageButton ib = button.GetComponent<UIImageButton>();
		if ((b != null && !b.isEnabled) || (ib != null && !ib.isEnabled)) return;
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// A key held down for one frame.
	public static void Press(KeyCode key)
	{
		Input.keysDown.Add(key);
		UnityHost.Step();
		Input.keysDown.Remove(key);
	}

	/// The first scene: billing's listener (kept across levels) and InitAndGoToMenu, run until
	/// the menu is loaded.
	public static void Boot()
	{
		new GameObject("MyIABEventListener").AddComponent<MyIABEventListener>();
		new GameObject("MyGameCenterManagerGlobal").AddComponent<MyGameCenterManagerGlobal>();
		new GameObject("MyQuestManager").AddComponent<MyQuestManager>();
		new GameObject("MyChartboostManager").AddComponent<MyChartboostManager>();
		new GameObject("MyAdColonyManager").AddComponent<MyAdColonyManager>();
		new GameObject("MyUnityAdsManager").AddComponent<MyUnityAdsManager>();
		new GameObject("AdOrganizer").AddComponent<AdOrganizer>();
		new GameObject("InitAndGoToMenu").AddComponent<InitAndGoToMenu>();
		UnityHost.Run(2.1f);
	}

	public static SoundManager Sound() { return Make<SoundManager>("SoundManager"); }
	public static GlobalMenuManager MenuTimer() { return Make<GlobalMenuManager>("GlobalMenuManager"); }

	public static Component[] Shop(out ShopManager shop)
	{
		shop = Make<ShopManager>("ShopManager");
		return new Component[] { shop, Make<MyIABGUIManager>("MyIABGUIManager") };
	}

	/// The "menu" scene.
	public static MManager OpenMenu()
	{
		Application.LoadLevel("menu");
		Game.MainCamera().gameObject.AddComponent<CameraMoov>();
		MManager menu = Make<MManager>("MManager");
		Open(Make<LocalizeAtlas>("LocalizeAtlas"), Sound(), MenuTimer(), menu);
		return menu;
	}

	/// The "menu_loader" scene: its camera and the loader, whose label is set in the inspector.
	public static MenuLoader Loader()
	{
		Game.MainCamera();
		GameObject go = new GameObject("MenuLoader");
		go.SetActive(false);
		MenuLoader loader = go.AddComponent<MenuLoader>();
		loader.loadingText = new GameObject("Loading").AddComponent<GUIText>();
		return loader;
	}

	/// The "gamemode" scene.
	public static GameModeOSDManager OpenGameMode(out ShopManager shop)
	{
		Application.LoadLevel("gamemode");
		Game.MainCamera();
		List<Component> scene = new List<Component> { Sound(), MenuTimer() };
		scene.AddRange(Shop(out shop));
		GameModeOSDManager modes = Make<GameModeOSDManager>("GameModeOSDManager");
		scene.Add(Make<FreeStuffManager>("FreeStuffManager"));
		scene.Add(modes);
		Open(scene.ToArray());
		return modes;
	}

	public class Garage
	{
		public CarSelectOSDManager osd;
		public ShopManager shop;
		public FreeStuffManager freeStuff;
		public CarSelectUnlockColorManager colorLocks;
		public CarSelectUnlockWheelManager wheelLocks;
		public CarProperties[] cars;
	}

	/// The "carselect_new" scene with one car per id; a negative cost marks an owned car.
	public static Garage OpenGarage(params int[] carIdsAndCosts)
	{
		Application.LoadLevel("carselect_new");
		Garage g = new Garage();
		Game.MainCamera().gameObject.AddComponent<RTSCam>();
		List<Component> scene = new List<Component> { Sound(), MenuTimer() };
		scene.AddRange(Shop(out g.shop));
		g.freeStuff = Make<FreeStuffManager>("FreeStuffManager");
		g.freeStuff.panel_purchase_success = g.shop.panel_purchase_success;
		g.freeStuff.label_purchase_success = g.shop.label_purchase_success;
		g.colorLocks = Make<CarSelectUnlockColorManager>("CarSelectUnlockColorManager");
		g.wheelLocks = Make<CarSelectUnlockWheelManager>("CarSelectUnlockWheelManager");
		g.osd = Make<CarSelectOSDManager>("CarSelectOSDManager");
		int count = carIdsAndCosts.Length / 2;
		g.cars = new CarProperties[count];
		g.osd.cars = new GameObject[count];
		g.osd.copyCars = new GameObject[count];
		g.osd.platforms = new GameObject[count];
		g.osd.carProperties = g.cars;
		g.osd.colors = new Color[] { new Color(1, 0.5f, 0), new Color(0, 0, 1), new Color(1, 0, 0), new Color(0, 1, 0), new Color(0.5f, 0, 1), new Color(0, 0, 0), new Color(0.5f, 0.5f, 0.5f) };
		for (int i = 0; i < count; i++)
		{
			CarProperties car = Make<CarProperties>("car" + i);
			car.gameObject.AddComponent<Renderer>();
			car.carID = carIdsAndCosts[2 * i];
			car.cost = Math.Abs(carIdsAndCosts[2 * i + 1]);
			car.available = carIdsAndCosts[2 * i + 1] < 0;
			car.baseSpeed = 60; car.baseHandling = 50; car.baseBraking = 40;
			car.maxSpeedUpgradeLevel = 2; car.maxHandlingUpgradeLevel = 2; car.maxBrakingUpgradeLevel = 2;
			g.cars[i] = car;
			g.osd.cars[i] = car.gameObject;
			g.osd.copyCars[i] = new GameObject("copy" + i);
			g.osd.platforms[i] = new GameObject("platform" + i);
			if (car.carID == GameStateManager.POLICE_ID)
			{
				// the police car is painted with its own material sets, on the car and its copy
				car.colorMaterials = car.matMaterials = car.camMaterials = car.kromMaterials = new[] { new Material() };
				car.carTransform = car.transform;
				car.renderer.materials = new Material[4];
				g.osd.copyCars[i].AddComponent<Renderer>().materials = new Material[4];
			}
			scene.Add(car);
		}
		scene.AddRange(new Component[] { g.freeStuff, g.colorLocks, g.wheelLocks, g.osd });
		Open(scene.ToArray());
		return g;
	}
}
