// Stand-in for a race level (lvl*_yeni) and the player's car prefab: the objects that
// GameStateManager, HUDManager, CarMover and their helpers look up by name or tag.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RaceScene
{
	// HUD objects: name, and the NGUI component each is read as ("" for a plain object).
	const string Hud =
		"500_Button_AfterGame:UIButton Button_GameCenter:UIButton Button_Share:UIButton Button_Share_Android:UIButton " +
		"Button_Share_Android_Single:UIButton Buy_CashDoubler_Button:UIButton Restart_Button:UIImageButton Vungle_Button_AfterGame:UIImageButton " +
		"Countdown:UILabel Label_Down_Arrow_Distance:UILabel Label_Up_Arrow_Distance:UILabel Label_FINAL_SCORE:UILabel Label_Steering_Type:UILabel " +
		"Label_Suspect_Health_Percent:UILabel Label_Suspect_Neutralized:UILabel Label_Top_Right_Money:UILabel Label_Vungle_Button:UILabel " +
		"Label_Vungle_Success:UILabel Label_plus500cash:UILabel TopSpeedTimer:UILabel Value_Close_Chase_Timer:UILabel Value_Close_Overtakes:UILabel " +
		"Value_Close_Overtakes_Daily:UILabel Value_Daily_Cash:UILabel Value_Combo:UILabel Value_Distance:UILabel Value_Earned_Close_Overtakes:UILabel " +
		"Value_Earned_Miles_Driven:UILabel Value_Earned_Time_At_Top_Speed:UILabel Value_Miles_Driven:UILabel Value_Opposite:UILabel Value_Score:UILabel " +
		"Value_Speed:UILabel Value_TimeLeft:UILabel Value_TimeLeftPlus:UILabel Value_Time_At_Top_Speed:UILabel Value_Total:UILabel " +
		"Value_Time_At_Opposite_Direction:UILabel Value_Earned_Time_At_Opposite_Direction:UILabel Value_Neutralized_Suspects:UILabel " +
		"Value_Earned_Neutralized_Suspects:UILabel Value_Close_Chase_Time:UILabel Value_Earned_Close_Chase_Time:UILabel Value_Earned_No_Crash_Bonus:UILabel " +
		"WowText_1:UILabel WowText_2:UILabel WowText_3:UILabel WowText_4:UILabel WowText_Cash1:UILabel WowText_Cash2:UILabel WowText_Cash3:UILabel " +
		"WowText_Cash4:UILabel WowText_Cash_Double:UILabel WowText_Double:UILabel Wow_Cash1:UIWidget Wow_Cash2:UIWidget Wow_Cash3:UIWidget " +
		"Wow_Cash4:UIWidget Wow_Cash_Double:UIWidget Sprite_Combo_Background:UIWidget Sprite_Wheel:UIWidget Texture_Dirty_Lens:UIWidget " +
		"Slider_Music:UISlider Slider_Sound:UISlider Slider_Suspect_Health:UISlider Slider_Music_Foreground:UISprite Slider_Sound_Foreground:UISprite " +
		"Slider_Suspect_Health_Foreground:UISprite Sprite_White_Thunder:UISprite Sprite_Black_Fader:UISprite " +
		"Button_BRAKE: Button_BrakeForAutoAccAnalog: Button_BrakeForAutoAccDigital: Button_GAS: Button_Selektor: Button_Siren: " +
		"CashDoubler_Button_AfterGame: Label_You_Scored: Label_Your_Daily_Bonus: MainMenu_Button_AfterGame: PanelHUD: Panel_AnalogSteer: " +
		"Panel_Buttons: Panel_CLOSE_CHASE: Panel_CLOSE_OVERTAKES: Panel_Cash: Panel_Cash_Doubler: Panel_Close_Chase_Timer: Panel_Combo: " +
		"Panel_DigitalGasBrake: Panel_DigitalSteer: Panel_DigitalSteerAutoAcc: Panel_Distance: Panel_GameOver: Panel_Google_Play: " +
		"Panel_HUD_Left: Panel_HUD_Right: Panel_Left_Digital_Buttons: Panel_MILES_DRIVEN: Panel_Money_Background: Panel_NEUTRALIZED_SUSPECTS: " +
		"Panel_NO_CRASH_BONUS: Panel_OPPOSITE_DIRECTION: Panel_Opposite: Panel_Options: Panel_Right_Digital_Buttons: Panel_Score: Panel_Social: " +
		"Panel_Speed: Panel_Suspect_Health: Panel_TIME_AT_TOP_SPEED: Panel_TOTAL_MONEY: Panel_Time_Left: Panel_TopSpeed: Panel_Top_Right_Money: " +
		"Panel_Tutorial_Speed: Panel_Vungle: Panel_Vungle_Reward: Panel_WheelSteer: Panel_WoF: Pause_Button: PlayAgain_Button: " +
		"Sprite_Cash_Doubler_Red_Mark: Sprite_Down_Arrow_Police: Sprite_Score_Up_1: Sprite_Score_Up_2: Sprite_Up_Arrow_Police: " +
		"Sprite_check_for_500: Sprite_no_crash_green: Sprite_no_crash_red: WatchAndShare_Button: Sprite_AICar0: Sprite_AICar1: " +
		"Sprite_AICar2: Sprite_AICar3: Sprite_AICar4: light_ground: far_lights:Renderer light_ground_dummy:";

	public class Race
	{
		public GameStateManager state;
		public HUDManager hud;
		public SoundManager sound;
		public ShopManager shop;
		public CarMover car { get { return GameObject.FindGameObjectWithTag("body").GetComponent<CarMover>(); } }
		public T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		public string Label(string name) { return Find<UILabel>(name).text; }
	}

	/// The player's car prefab "cars/car<carNo>": a body tagged "body" with the car's scripts.
	public static GameObject CarPrefab(string carNo)
	{
		GameObject root = UnityHost.AddResource("cars/car" + carNo, new GameObject("car" + carNo));
		root.tag = "full_body";
		GameObject body = Child(root, "body");
		body.tag = "body";
		Renderer r = body.AddComponent<Renderer>();
		r.materials = new[] { new Material { name = "car_body" }, new Material { name = "car_mat" }, new Material { name = "car_cam" }, new Material { name = "car_krom" } };
		Child(Child(body, "stop_left"), "left_flare_mirror");
		Child(Child(body, "stop_right"), "right_flare_mirror");
		Child(body, "left_flare_mirror");
		Child(body, "right_flare_mirror");
		Child(body, "Spotlight").AddComponent<Light>();
		Game.Fill(body.AddComponent<CarMover>());
		body.AddComponent<BoxCollider>();
		Game.Fill(body.AddComponent<CarCollisionDetector>());
		Game.Fill(body.AddComponent<AmbulanceController>());
		body.AddComponent<CarCrashedMover>().enabled = false;
		// wheels, shadow and skids that WheelMover and SkidManager follow
		foreach (string dummy in new[] { "front_left_dummy", "front_right_dummy", "rear_left_dummy", "rear_right_dummy", "shadow_dummy", "wheel_FL", "wheel_FR", "wheel_RL", "wheel_RR", "skid_left", "skid_right" })
			Child(body, dummy);
		foreach (string wheel in new[] { "front_left", "front_right", "rear_left", "rear_right", "shadow_car" })
			Child(root, wheel);
		Child(root, "particle_skid_smoke_left").AddComponent<ParticleSystem>();
		Child(root, "particle_skid_smoke_right").AddComponent<ParticleSystem>();
		body.AddComponent<WheelMover>();
		body.AddComponent<SkidManager>();
		return root;
	}

	/// The police chase's suspect prefabs "aiCars/aiCar0".."aiCar4": a body tagged "body_ai" with
	/// its mover and wheels (enabled when summoned) and the triggers the player rams.
	public static void SuspectPrefabs()
	{
		for (int no = 0; no < 5; no++)
		{
			GameObject root = UnityHost.AddResource("aiCars/aiCar" + no, new GameObject("aiCar" + no));
			GameObject body = Child(root, "aiCarBody" + no);
			body.tag = "body_ai";
			body.AddComponent<Renderer>().materials = new[] { new Material { name = "ai_body" } };
			Child(Child(body, "stop_left_opponent"), "left_flare_mirror");
			Child(Child(body, "stop_right_opponent"), "right_flare_mirror");
			Child(body, "left_flare_mirror");
			Child(body, "right_flare_mirror");
			Child(body, "Spotlight_opponent").AddComponent<Light>();
			Child(body, "aiEngineAudioSource").AddComponent<AudioSource>();
			foreach (string dummy in new[] { "front_left_dummy_opponent", "front_right_dummy_opponent", "rear_left_dummy_opponent", "rear_right_dummy_opponent", "shadow_dummy_opponent" })
				Child(body, dummy);
			foreach (string wheel in new[] { "front_left_opponent", "front_right_opponent", "rear_left_opponent", "rear_right_opponent", "shadow_car_opponent" })
				Child(root, wheel);
			foreach (string side in new[] { "left_trigger", "right_trigger", "back_trigger" })
			{
				GameObject trigger = Child(body, side);
				trigger.tag = side;
				trigger.AddComponent<BoxCollider>();
			}
			CarMover mover = Game.Fill(body.AddComponent<CarMover>());
			mover.isAI = true;
			mover.aiColor = new Color(1, 0, 0);
			mover.enabled = false;
			WheelMover wheels = body.AddComponent<WheelMover>();
			wheels.isAI = true;
			wheels.enabled = false;
			body.AddComponent<CarCollisionDetectorAI>();
		}
	}

	/// A traffic car prefab, as the spawner's inspector holds them: its triggers, signals, stops
	/// and flares.
	public static Transform TrafficPrefab(int no, bool ambulance = false)
	{
		GameObject root = UnityHost.Asset(new GameObject("traffic" + no));
		root.AddComponent<Renderer>();
		foreach (string part in new[] { "tr_light_ground", "shadow", "left_flare", "right_flare", "left_flare_mirror", "right_flare_mirror", "front_left_flare", "front_right_flare", "front_left_flare_mirror", "front_right_flare_mirror" })
			Child(root, part).AddComponent<Renderer>();
		foreach (string side in new[] { "left", "right" })
		{
			GameObject signal = Child(root, "signal_" + side);
			signal.AddComponent<Renderer>();
			signal.AddComponent<SignalBlinker>();
			Child(Child(root, "stop_" + side), side + "_flare_mirror");
			GameObject trigger = Child(root, side + "_trigger");
			trigger.tag = side + "_trigger";
			trigger.AddComponent<BoxCollider>();
		}
		GameObject back = Child(root, "back_trigger");
		back.tag = "back_trigger";
		back.AddComponent<BoxCollider>();
		back.AddComponent<BackTrigger>();
		GameObject front = Child(root, "front_trigger");
		front.tag = "front_trigger";
		front.AddComponent<BoxCollider>();
		front.AddComponent<FrontTrigger>();
		if (ambulance)
		{
			Child(root, "siren").AddComponent<AudioSource>();
			Game.Fill(root.AddComponent<AmbulanceController>());
		}
		TrafficMover mover = root.AddComponent<TrafficMover>();
		mover.halfWidth = 4; mover.frontLength = 10; mover.backLength = 10; mover.hornType = 1; mover.isAmbulance = ambulance;
		root.AddComponent<TrafficCrashedMover>().enabled = false;
		return root.transform;
	}

	/// What Unity's physics sends when two trigger colliders meet (or stay, or part).
	public static void Touch(GameObject a, GameObject b, string message = "OnTriggerEnter")
	{
		a.SendMessage(message, b.collider, SendMessageOptions.DontRequireReceiver);
		b.SendMessage(message, a.collider, SendMessageOptions.DontRequireReceiver);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// A button's OnPress, as NGUI sends it to the button's script.
	public static void Press<T>(string button, bool pressed) where T : Component
	{
		GameObject go = GameObject.Find(button);
		if (go.GetComponent<T>() == null) { go.AddComponent(typeof(T)); UnityHost.Step(); }
		go.SendMessage("OnPress", pressed);
	}

	/// Opens the level of GameStateManager.selectedLevel as the loader does, with the car of
	/// GameStateManager.selectedCarNo, and runs its first frame.
	public static Race Open(params Transform[] traffics)
	{
		Application.LoadLevel(GameStateManager.getSelectedLevelName());
		if (UnityEngine.Resources.Load("cars/car" + (GameStateManager.gameMode == GameMode.DAILY ? "_daily1" : GameStateManager.selectedCarNo.ToString())) == null)
			CarPrefab(GameStateManager.gameMode == GameMode.DAILY ? "_daily1" : GameStateManager.selectedCarNo.ToString());
		foreach (string entry in Hud.Split(' '))
		{
			string[] parts = entry.Split(':');
			GameObject go = new GameObject(parts[0]);
			if (parts[1] != "") go.AddComponent(Type.GetType(parts[1] + ", Stubs") ?? Type.GetType("UnityEngine." + parts[1] + ", Stubs"));
		}
		GameObject.Find("Sprite_Black_Fader").AddComponent<BoxCollider>();
		// Where the scene lays the sliding indicators out: off screen, left or right.
		GameObject.Find("Panel_TopSpeed").transform.localPosition = new Vector3(600, 0, 0);
		foreach (string left in new[] { "Panel_Combo", "Panel_Opposite", "Panel_Close_Chase_Timer" })
			GameObject.Find(left).transform.localPosition = new Vector3(-600, 0, 0);
		new GameObject("AndroidNativeShare").AddComponent<AndroidNativeShare>();

		Race race = new Race();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.SetActive(false);
		camera.AddComponent<Camera>();
		List<Component> scene = new List<Component> { Game.Fill(camera.AddComponent<CameraShakerMover>()), Scenes.Sound() };
		scene.AddRange(Scenes.Shop(out race.shop));
		RandomCarSpawner spawner = Scenes.Make<RandomCarSpawner>("RandomCarSpawner");
		spawner.traffics = traffics;
		spawner.lanes = new float[] { -30, -10, 10, 30 };
		race.state = Scenes.Make<GameStateManager>("GameStateManager");
		race.hud = Scenes.Make<HUDManager>("HUDManager");
		scene.AddRange(new Component[] { Scenes.Make<SteeringController>("SteeringController"), Scenes.Make<OptionsSliderManager>("OptionsSliderManager"), spawner, race.state, race.hud });
		Scenes.Open(scene.ToArray());
		race.sound = (SoundManager)scene[1];
		return race;
	}
}
