// The scene the engine would load, built in code: the objects the scene file held, wired as the
// scripts expect, and the prefabs (assets) they instantiate. Art and sound are blank placeholders:
// empty objects, clips with a name and a length.
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	static GameGUIManager s_Gui;

	public static void Build()
	{
		// One PlayerVarManager is built first because its six clips are shared. Every character
		// prefab adds these same clip objects, and GameManager gets this same object later.
		PlayerVarManager vars = new PlayerVarManager();
		// Each name is also the key that Character registers the clip under, so the run clip is
		// "Run" in every runner's Animation.
		vars.RunAnimation = Clip("Run", 0.8f);
		vars.JumpPoseAnimation = Clip("JumpPose", 0.6f);
		vars.GlideAnimation = Clip("Glide", 0.6f);
		vars.AttackAnimation = Clip("Attack", 0.5f);
		vars.StandDeadAnimation = Clip("StandDead", 1f);
		vars.RunDeadAnimation = Clip("RunDead", 1f);

		// The main camera: the game's hub and its helpers.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Animation cameraAnimation = camera.AddComponent<Animation>();
		// The blank name does not last, because AddClip renames the clip to Camera_Start or
		// Camera_Wave. Only the second argument decides the name the camera plays.
		cameraAnimation.AddClip(Clip("", 2.5f), "Camera_Start");
		cameraAnimation.AddClip(Clip("", 3f), "Camera_Wave");
		camera.AddComponent<SmoothFollow>();
		GameManager manager = camera.AddComponent<GameManager>();
		// GameManager is handed the same component that receives the swipe events.
		manager.MobileInput = camera.AddComponent<MobileInput>();
		PropBarrierCoins items = camera.AddComponent<PropBarrierCoins>();

		// The prefabs: assets outside the scene that Instantiate copies into it.
		Engine.MakingAssets = true;
		// Every object made while this flag is true is one of the prefabs, so it must be cleared
		// again before the audio children, UI and roads are made. Index i becomes CharacterTypes
		// i, so PlayerPrefabs[i] holds the runner for character value i, from 0 to 4.
		GameObject[] players = new GameObject[5];
		for (int i = 0; i < players.Length; i++)
			players[i] = Character((CharacterTypes)i, vars);
		manager.PlayerPrefabs = players;
		// Trigger returns the script component, so .gameObject takes the prefab object itself. The
		// Nurse, like each power-up below, is a root object with a box collider and its script.
		manager.ItemNurse = Trigger<ColliderNurse>("Nurse", null, 0).gameObject;
		manager.ItemTeddyPanda = Barrier(BarrierNames.Barrier_Teddy, 2);
		items.Prefab_Coins10 = CoinRow("Coins10", false);
		items.Prefab_JumpCoins10 = CoinRow("JumpCoins10", true);
		items.Prefab_Magnet = Trigger<PropMagnet>("Magnet", null, 0).gameObject;
		items.Prefab_Protect = Trigger<PropProtect>("Shield", null, 0).gameObject;
		items.Prefab_Rockect = Trigger<PropRocket>("Rocket", null, 0).gameObject;
		items.Prefab_Time = Trigger<PropTime>("Hourglass", null, 0).gameObject;
		// Barriers: 1 is passed while gliding, 2 kills standing, 3 kills running.
		items.Prefab_Barrier = Barrier(BarrierNames.Barrier_Sort, 2);
		items.Prefab_Dog = Barrier(BarrierNames.Barrier_Dog, 2);
		items.Prefab_Polices = Barrier(BarrierNames.Barrier_Police, 2);
		items.Prefab_Cars = Barrier(BarrierNames.Barrier_Cars, 2);
		items.Prefab_Wupo = Barrier(BarrierNames.Barrier_Granny, 2);
		items.Prefab_Candy = Barrier(BarrierNames.Barrier_Candy, 1);
		items.Prefab_Fish = Barrier(BarrierNames.Barrier_Fish, 1);
		items.Prefab_LeftBarrier = Barrier(BarrierNames.Barrier_Left, 3);
		items.Prefab_RightBarrier = Barrier(BarrierNames.Barrier_Right, 3);
		Engine.MakingAssets = false;

		GameAudioControler audio = camera.AddComponent<GameAudioControler>();
		// Every public field of type AudioSource gets its own child of the camera, named after
		// that field, so a new AudioSource field on GameAudioControler is filled without changing
		// this code. Fields of other types are left alone.
		foreach (FieldInfo field in typeof(GameAudioControler).GetFields())
			if (field.FieldType == typeof(AudioSource))
				field.SetValue(audio, Make(field.Name, camera, 0, 0, 0).AddComponent<AudioSource>());
		audio.BackGroundAudioClip = new AudioClip[] { Sound("MenuMusic"), Sound("RunMusic") };
		audio.DeathAudioClip = new AudioClip[5];
		// Death clip i is named after character i, so CharacterTypes.Girl gives GirlDeath. The
		// order is the same 0 to 4 as the prefabs.
		for (int i = 0; i < 5; i++)
			audio.DeathAudioClip[i] = Sound(((CharacterTypes)i).ToString() + "Death");
		manager.PlayerVarManager = vars;
		manager.GameAudioManager = audio;
		manager.AllObjectItemParent = new GameObject("AllObjectItemParent");

		GameObject ui = new GameObject("UI Root");
		// s_Gui must be set before BuildGui, because Set and Slider write into this instance and
		// point at it.
		s_Gui = ui.AddComponent<GameGUIManager>();
		s_Gui.AudioControler = audio;
		manager.GUIManager = s_Gui;
		new GameObject("PropManager").AddComponent<PropManager>().m_GUIManager = s_Gui;
		BuildGui(ui);

		GameObject roads = new GameObject("RoadManager");
		RoadManager roadManager = roads.AddComponent<RoadManager>();
		// The next line fixes the order: index 1 must stay the ForestRoad segment, the only one
		// flagged IsForest. The others are 0 straight, 2 corner, 3 junction and 4 pole.
		roadManager.Roads = new Road[] { Straight(roads), Segment("ForestRoad", roads), Corner(roads), Junction(roads), Pole(roads) };
		roadManager.Roads[1].IsForest = true;
	}

	static AnimationClip Clip(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	static AudioClip Sound(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		// Parenting comes before localPosition because the parent setter keeps the world position.
		// Setting the position afterwards makes x, y and z offsets from the parent, and with a
		// null parent they are world coordinates.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// An object with a trigger collider and the script that handles it.
	static T Trigger<T>(string name, GameObject parent, float z) where T : MonoBehaviour
	{
		// z is the only offset a caller can give; Corner moves its end trigger afterwards to add
		// an x offset.
		GameObject go = Make(name, parent, 0, 0, z);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	static GameObject Barrier(BarrierNames kind, int type)
	{
		// The object is named after the enum member, for example Barrier_Dog.
		ColliderBarrier barrier = Trigger<ColliderBarrier>(kind.ToString(), null, 0);
		barrier.BarrierType = type;
		return barrier.gameObject;
	}

	// Ten coins, each on its own holder (the magnet moves a coin's parent); jump coins in an arc.
	static GameObject CoinRow(string name, bool arc)
	{
		GameObject row = Make(name, null, 0, 0, 0);
		for (int i = 0; i < 10; i++)
		{
			// For an arc, y = 2 sin(πi/9): 0 at i = 0 and i = 9, and about 1.97 at i = 4 and 5. A
			// flat row keeps y at 0, and the holders sit 1.5 apart, from z 0 to 13.5.
			float y = arc ? 2f * (float)System.Math.Sin(System.Math.PI * i / 9) : 0;
			// The coin sits at its holder's origin, so moving the holder moves the coin.
			Trigger<Coin>("Coin", Make("CoinHolder", row, 0, y, i * 1.5f), 0);
		}
		return row;
	}

	static GameObject Character(CharacterTypes type, PlayerVarManager vars)
	{
		GameObject runner = Make(type.ToString(), null, 0, 0, 0);
		runner.AddComponent<CharacterController>();
		Animation animation = runner.AddComponent<Animation>();
		// Each clip is added under its own name, so the renaming in AddClip leaves the names set
		// in Build unchanged. All five runners share the same clip objects.
		foreach (AnimationClip clip in new AnimationClip[] { vars.RunAnimation, vars.JumpPoseAnimation, vars.GlideAnimation,
		                                                     vars.AttackAnimation, vars.StandDeadAnimation, vars.RunDeadAnimation })
			animation.AddClip(clip, clip.name);
		CharacterControl control = runner.AddComponent<CharacterControl>();
		control.CharacterType = type;
		// The effects start hidden or idle: the magnet object is inactive, the shield and rocket
		// renderers are disabled, and the smoke and coin emitters are left at their defaults.
		PlayerEffect effect = new PlayerEffect();
		effect.GlideSmook = Make("GlideSmoke", runner, 0, 0, 0);
		effect.GlideSmook.AddComponent<ParticleEmitter>();
		effect.PropMagnet = Make("MagnetEffect", runner, 0, 1, 0);
		effect.PropMagnet.active = false;
		effect.PropProtect = Make("ShieldEffect", runner, 0, 1, 0);
		effect.PropProtect.AddComponent<Renderer>().enabled = false;
		effect.EatCoin = Make("CoinEffect", runner, 0, 1, 0);
		effect.EatCoin.AddComponent<ParticleEmitter>();
		effect.EatCoin.AddComponent<Animation>();
		effect.PropRocket = Make("RocketEffect", runner, 0, 0, 0).AddComponent<Renderer>();
		effect.PropRocket.enabled = false;
		control.PlayerEffectVar = effect;
		return runner;
	}

	/// <summary>
	/// Writes value into the GameGUIManager field named field, by reflection. GetField returns null
	/// for a name that is not a public field, so a misspelt name throws NullReferenceException
	/// here.
	/// </summary>
	static void Set(string field, object value) { typeof(GameGUIManager).GetField(field).SetValue(s_Gui, value); }

	static GameObject Panel(string field, GameObject parent)
	{
		// The panel object carries the same name as the field it is stored in.
		GameObject panel = Make(field, parent, 0, 0, 0);
		Set(field, panel);
		return panel;
	}

	// Buttons are named after their GameGUIManager field and have a collider, as NGUI needs.
	static void Buttons(GameObject panel, params string[] fields)
	{
		foreach (string field in fields)
			Set(field, Trigger<NGUIButtonAction>(field, panel, 0));
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Make(name, parent, 0, 0, 0).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UILabel[] Labels(GameObject parent, params string[] names)
	{
		// The array index follows the order of the names, so GamePauseText[1] is PauseDistance and
		// GameResultText[2] is ResultCoins.
		UILabel[] labels = new UILabel[names.Length];
		for (int i = 0; i < names.Length; i++)
			labels[i] = Label(names[i], parent, "0");
		return labels;
	}

	static UISlider Slider(string name, GameObject parent, float value, string functionName)
	{
		UISlider slider = Make(name, parent, 0, 0, 0).AddComponent<UISlider>();
		slider.sliderValue = value;
		// Value changes go to the GUI root object that holds GameGUIManager, under functionName.
		slider.eventReceiver = s_Gui.gameObject;
		slider.functionName = functionName;
		return slider;
	}

	static void BuildGui(GameObject ui)
	{
		Buttons(Panel("StartGUIObject", ui), "Button_PlayGame", "Button_Score", "Button_Setting", "Button_Store", "Button_Exit");
		Buttons(Panel("CoverObject", ui), "Button_Start");

		GameObject setting = Panel("SettingGUIObject", ui);
		s_Gui.BGAudioControlSlider = Slider("BGAudioControlSlider", setting, 1, "BGAudioVomumeSetting");
		s_Gui.EffectAudioControlSlider = Slider("EffectAudioControlSlider", setting, 1, "EffectAudioVomumeSetting");
		s_Gui.SensitivityControlSlider = Slider("SensitivityControlSlider", setting, 0.5f, "SensitivitySetting");

		GameObject playing = Panel("PlayingGUIObject", ui);
		Buttons(playing, "Button_Pause");
		s_Gui.SoreText = Label("SoreText", playing, "0");
		s_Gui.GoldText = Label("GoldText", playing, "0");

		GameObject pause = Panel("PauseGUIObject", ui);
		Buttons(pause, "Button_Resume");
		s_Gui.GamePauseText = Labels(pause, "PauseScore", "PauseDistance", "PauseCoins");

		GameObject store = Panel("StoreGUIObject", ui);
		Buttons(store, "PropExtractCoin_Buy", "PropSpeedUp_Buy", "PropNoEmemy_Buy", "PropSlowDown_Buy");
		s_Gui.CoinText = Label("CoinText", store, "0");
		// Entries 0 to 3 are power-ups with a level slider and a price label. Entries 4 to 7 are
		// characters with a fixed price and a buy button, which is why the arrays below are sized
		// 4, 4, 8 and 4.
		string[] props = { "Magnet", "Rocket", "Shield", "Hourglass", "Girl", "Uncle", "Cat", "Robot" };
		string[] characterPrices = { "20", "30", "40", "50" };
		s_Gui.PropSlider = new UISlider[4];
		s_Gui.PropPriceText = new UILabel[4];
		s_Gui.PropInfoText = new UILabel[8];
		s_Gui.ButtonBuyObject = new GameObject[4];
		for (int i = 0; i < 8; i++)
		{
			// Row i sits at y = -i, one unit under the row before it.
			GameObject row = Make(props[i] + "Row", store, 0, -i, 0);
			s_Gui.PropInfoText[i] = Label(props[i] + "Info", row, props[i]);
			if (i < 4)
			{
				s_Gui.PropSlider[i] = Slider(props[i] + "Level", row, 0, null);
				s_Gui.PropPriceText[i] = Label(props[i] + "Price", row, "");
				continue;
			}
			// For i = 5 this writes the price 30 and creates the button PropUncle_Buy, which ends
			// up in ButtonBuyObject[1].
			Label("ValueLabel", row, characterPrices[i - 4]);
			string field = "Prop" + props[i] + "_Buy";
			Buttons(row, field);
			// Buttons returns nothing, so the button is read back from the field it has just set.
			s_Gui.ButtonBuyObject[i - 4] = ((NGUIButtonAction)typeof(GameGUIManager).GetField(field).GetValue(s_Gui)).gameObject;
		}

		GameObject role = Panel("RoleGUIObject", ui);
		Buttons(role, "Button_RoleLeft", "Button_RoleRight", "Button_RoleStart", "Button_RoleShop", "Button_RunAgain");
		Panel("Button_RunAgainDisable", role);
		s_Gui.GameResultText = Labels(role, "ResultScore", "ResultDistance", "ResultCoins");

		// The picker: the five characters 2 units apart along x; the parent slides to the picked one.
		GameObject select = Panel("PlayerSelectObject", ui);
		GameObject selectParent = Panel("PlayerSelectParent", select);
		s_Gui.PlayerSelectCheck = new UICheckbox[5];
		for (int i = 0; i < 5; i++)
		{
			// Character i sits at x = 2i under the sliding parent. Its checkbox, at x = i and y =
			// -2, stays under the fixed panel.
			Make(((CharacterTypes)i).ToString(), selectParent, i * 2, 0, 0);
			s_Gui.PlayerSelectCheck[i] = Make("Check" + i, select, i, -2, 0).AddComponent<UICheckbox>();
		}
		s_Gui.PlayerLock = Make("PlayerLock", select, 0, 0, 0).AddComponent<UISprite>();

		GameObject stats = Panel("StatsGUIObject", ui);
		s_Gui.PlayerBestScore = Label("PlayerBestScore", stats, "0");
		s_Gui.PlayerMostCoins = Label("PlayerMostCoins", stats, "0");
		s_Gui.PlayerFarthestDistance = Label("PlayerFarthestDistance", stats, "0");
		s_Gui.PlayerTotalCoins = Label("PlayerTotalCoins", stats, "0");
		s_Gui.PlayerTotalDistance = Label("PlayerTotalDistance", stats, "0");

		Buttons(Panel("ExitGUIObject", ui), "Button_Quit", "Button_QuitCancel");
		GameObject rate = Panel("RateObject", ui);
		Buttons(rate, "Button_RateSure", "Button_RateCancel");
		s_Gui.UISpriteText = Make("RateText", rate, 0, 0, 0).AddComponent<UISprite>();

		// The guides show over the run, outside the playing panel.
		foreach (string field in new string[] { "GuiderJumpGUIObject", "GuiderGlideGUIObject", "GuiderTurnLeftGUIObject",
		                                        "GuiderTurnRightGUIObject", "GuiderWaveGUIObject" })
			Panel(field, ui).active = false;
	}

	// A segment along +z: start points, ground that carries RoadAttribute, the loader trigger at
	// its start and four spawn points.
	static Road Segment(string name, GameObject roads)
	{
		GameObject go = Make(name, roads, 0, 0, 0);
		Road road = go.AddComponent<Road>();
		// The start points are at z 0 and z 10.
		road.StartRoadPoints = new Transform[] { Make("StartPoint", go, 0, 0, 0).transform, Make("StartPoint", go, 0, 0, 10).transform };
		// Empty turn and corner lists are the default, and Junction and Corner replace them.
		road.TurnRoadPoints = new Transform[0];
		road.CornerRoadPoints = new Transform[0];
		RoadAttribute ground = Trigger<RoadAttribute>("Ground", go, 20);
		ground.RoadMain = road;
		// The size is local: a box 6 wide, flat and 40 long around the ground's z = 20, so it
		// covers z 0 to 40 of the segment.
		ground.GetComponent<BoxCollider>().size = new Vector3(6, 0, 40);
		Trigger<RoadLoaerTrigger>("RoadLoader", go, 0);
		// Four spawn points on the centre line, at z 8, 15, 22 and 29.
		road.AllPoints = new GameObject[4];
		for (int i = 0; i < 4; i++)
			road.AllPoints[i] = Make("Point", go, 0, 0, 8 + i * 7);
		return road;
	}

	static Road Straight(GameObject roads)
	{
		Road road = Segment("StraightRoad", roads);
		// Both points sit at z = 20, the middle of the 40-long ground.
		road.MoveBarrierPoint = Make("MovePoint", road.gameObject, 0, 0, 20);
		road.NursePoint = Make("NursePoint", road.gameObject, 0, 0, 20);
		return road;
	}

	// A junction that turns left at z = 34: the approach trigger, then the turn point.
	static Road Junction(GameObject roads)
	{
		Road road = Segment("JunctionRoad", roads);
		road.CanTurnDirection = AllowTurnDirection.Left;
		// TurnPoint1 lies 10 units toward -x from TurnPoint0, the direction this junction allows.
		road.TurnRoadPoints = new Transform[] { Make("TurnPoint0", road.gameObject, 0, 0, 34).transform, Make("TurnPoint1", road.gameObject, -10, 0, 34).transform };
		// TurnReady is 10 units before the turn at z 34; only the second trigger is marked
		// IsTurnPoint.
		Trigger<ColliderTurn>("TurnReady", road.gameObject, 24);
		Trigger<ColliderTurn>("TurnPoint", road.gameObject, 34).IsTurnPoint = true;
		return road;
	}

	// A corner that swerves 3 units right and back to +z, with its start and end triggers.
	static Road Corner(GameObject roads)
	{
		Road road = Segment("CornerRoad", roads);
		// The pairs are (x, z): straight to z 10, shifted to x 3 by z 18, then straight along x 3
		// to z 45.
		float[,] points = { { 0, 5 }, { 0, 10 }, { 3, 18 }, { 3, 30 }, { 3, 45 } };
		road.CornerRoadPoints = new Transform[points.GetLength(0)];
		for (int i = 0; i < points.GetLength(0); i++)
			road.CornerRoadPoints[i] = Make("CornerPoint", road.gameObject, points[i, 0], 0, points[i, 1]).transform;
		Trigger<ColliderCornerEnter>("CornerStart", road.gameObject, 5);
		// Trigger takes only a z, so the end trigger is moved to x 3 to sit on the fourth corner
		// point.
		Trigger<ColliderCornerEnd>("CornerEnd", road.gameObject, 30).transform.localPosition = new Vector3(3, 0, 30);
		return road;
	}

	static Road Pole(GameObject roads)
	{
		Road road = Segment("PoleRoad", roads);
		// The pole stands at z 20, halfway along the ground.
		Trigger<ColliderHall>("BigPole", road.gameObject, 20);
		return road;
	}
}
