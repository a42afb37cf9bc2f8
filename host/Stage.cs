/*
 * Sets up what a stage needs before play, in the order Program.Main calls it. CreateConstInstance
 * makes the persistent ConstInstance. SelectLevel sets the main index, lets a GameLevelSelect
 * button load the level and plays frames until the stage scene is loaded. Build then registers
 * prefabs and creates the scene's objects, setting each inspector reference by hand.
 * RegisterPrefabs reads ConstInstance.mainLevelSelectIndex and subLevelSelectIndex, so it must run
 * after SelectLevel.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// What the engine and the stage's scene would provide: the prefabs the stage loads (NPC models
/// with their components, the level's enemy points, the camera, blank items), and the scene's
/// objects with their inspector references. No game rule is here.
/// </summary>
public static class Stage
{
	/// <summary>The persistent ConstInstance object, as the first scene creates it.</summary>
	public static ConstInstance CreateConstInstance()
	{
		return (ConstInstance)new GameObject("ConstInstance").AddComponent(typeof(ConstInstance));
	}

	/// <summary>Selects the level from the level select as its button does, and plays until the stage scene is loaded.</summary>
	public static void SelectLevel(int main, int sub)
	{
		ConstInstance.mainLevelSelectIndex = main;
		var button = (GameLevelSelect)new GameObject("LevelButton").AddComponent(typeof(GameLevelSelect));
		button.subLevelIndex = sub;
		button.LoadLevel();
		// Stops as soon as the loaded scene name equals LevelResourceLoader.getLevelName(), or
		// after 100 frames; it returns without error either way.
		for (int i = 0; i < 100 && Application.loadedLevelName != LevelResourceLoader.getLevelName(); i++) StandIn.PlayFrame();
	}

	/// <summary>Registers the stage's prefabs and creates its objects; returns the stage's GameControl.</summary>
	public static GameControl Build()
	{
		RegisterPrefabs();
		new GameObject("LevelResourceLoader").AddComponent(typeof(LevelResourceLoader));
		var ui = new GameObject("UI Root");
		// The NGUI camera sits under UI Root, and Floating hands it to each floating label's
		// AnimatedNGUIObject.
		var nguiCamera = (Camera)new GameObject("NGUI Camera").AddComponent(typeof(Camera));
		nguiCamera.transform.parent = ui.transform;

		var handlers = new GameObject("Handlers");
		handlers.AddComponent(typeof(InputControl));
		var tips = (MissionTipsHandler)handlers.AddComponent(typeof(MissionTipsHandler));
		tips.tipsPanel = Child(ui, "MissionTips");
		handlers.AddComponent(typeof(PlayerScript));
		handlers.AddComponent(typeof(MusicObject));
		((GameTeachHandler)handlers.AddComponent(typeof(GameTeachHandler))).teachText = Label(ui, "TeachText");
		var result = (GameResultHandler)handlers.AddComponent(typeof(GameResultHandler));
		result.resultPanel = Child(ui, "Result");
		// The result panel starts hidden, as does the pause menu below, while the other panels
		// stay active.
		result.resultPanel.SetActive(false);
		var help = (GameHelpHandler)new GameObject("GameHelp").AddComponent(typeof(GameHelpHandler));
		help.gameHelpPanel = Child(help.gameObject, "Panel");
		help.continueSprite = (UISprite)Child(help.gameObject, "Continue").AddComponent(typeof(UISprite));

		var control = new GameObject("GameControl");
		// The object is deactivated before GameControl is added, so Unity defers that component's
		// Awake and OnEnable until SetActive(true) at the end, by which time every reference below
		// is assigned.
		control.SetActive(false);
		var gc = (GameControl)control.AddComponent(typeof(GameControl));
		gc.gamePanel = Child(ui, "GamePanel");
		gc.pauseMenu = Child(ui, "PauseMenu");
		gc.pauseMenu.SetActive(false);
		gc.gui_failMask = Child(ui, "FailMask");
		gc.gui_leftCount = Label(ui, "LeftCount");
		gc.gui_waveCount = Label(ui, "WaveCount");
		gc.gui_totalEnemy = Label(ui, "TotalEnemy");
		gc.gui_playerHP = Label(ui, "PlayerHP");
		gc.gui_hitScore = Floating<UILabel>(ui, "HitScore", nguiCamera);
		gc.gui_hitMoney = Floating<UILabel>(ui, "HitMoney", nguiCamera);
		gc.gui_hitTexture_icon = Floating<UISprite>(ui, "HitIcon", nguiCamera);
		// Five mode icons and five mode texts, named ModeIcon0 to ModeIcon4 and ModeText0 to
		// ModeText4, all under UI Root.
		gc.gui_gameModeTexture2 = Enumerable.Range(0, 5).Select(i => (UISprite)Child(ui, "ModeIcon" + i).AddComponent(typeof(UISprite))).ToArray();
		gc.gui_gameModeText2 = Enumerable.Range(0, 5).Select(i => Label(ui, "ModeText" + i)).ToArray();
		gc.movegameobjects = new[] { (MoveGameObject)Child(control, "Scenery").AddComponent(typeof(MoveGameObject)) };
		control.SetActive(true);
		return gc;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static UILabel Label(GameObject parent, string name)
	{
		return (UILabel)Child(parent, name).AddComponent(typeof(UILabel));
	}

	/// <summary>A hidden template of the floating score, money and icon labels.</summary>
	static T Floating<T>(GameObject parent, string name, Camera nguiCamera) where T : UIWidget
	{
		GameObject go = Child(parent, name);
		// The object is deactivated before its components are added, so the widget and its
		// animator stay dormant as a template.
		go.SetActive(false);
		var widget = (T)go.AddComponent(typeof(T));
		((AnimatedNGUIObject)go.AddComponent(typeof(AnimatedNGUIObject))).nguiCamera = nguiCamera;
		return widget;
	}

	/// <summary>The stage's prefabs: models, points, camera, items; blank art.</summary>
	public static void RegisterPrefabs()
	{
		// Each MODEL name gets its own prefab, registered under Prefab/npc/ plus that name. The
		// checks are case-sensitive. A name containing copter keeps its ModelHP from performing
		// death. A name starting with hostage or civilian goes on the Hostage layer, and every
		// other name goes on the Enemy layer.
		foreach (string model in System.Enum.GetNames(typeof(MODEL)))
		{
			GameObject prefab = StandIn.Prefab(model);
			bool flying = model.Contains("copter");
			bool hostage = model.StartsWith("hostage") || model.StartsWith("civilian");
			prefab.layer = LayerMask.NameToLayer(hostage ? "Hostage" : "Enemy");
			((ModelHP)prefab.AddComponent(typeof(ModelHP))).isPerformDeath = !flying;
			prefab.AddComponent(typeof(ModelBodyAnimator));
			prefab.AddComponent(typeof(Animator));
			StandIn.RegisterResource("Prefab/npc/" + model, prefab);
		}
		// The VIP prefab is not among the MODEL names, gets AI_VIP already attached and has no
		// animator components.
		GameObject vip = StandIn.Prefab("hostage_01_vip");
		vip.layer = LayerMask.NameToLayer("Hostage");
		vip.AddComponent(typeof(ModelHP));
		vip.AddComponent(typeof(AI_VIP));
		StandIn.RegisterResource("Prefab/npc/hostage_01_vip", vip);

		// This is the name pair for the selected main and sub indexes. The enemy points are named
		// from both entries joined, the VIP points from the first only; for a pair {"A","B"} they
		// are EnemyPoints_AB and VIPPoints_A.
		string[] level = LevelResourceLoader.level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex];
		StandIn.RegisterResource("Prefab/Scenes/GameLevel/EnemyPoints_" + level[0] + level[1], EnemyPoints());
		// Route 90, the default vipRouteID of AI_VIP, with point 9000 at (-6,0,10) and point 9001
		// at (6,0,10), both of kind -1.
		StandIn.RegisterResource("Prefab/Scenes/GameLevel/VIPPoints_" + level[0], Route("VIPPoints", 90, -1, new Vector3(-6, 0, 10), new Vector3(6, 0, 10)));
		GameObject camera = StandIn.Prefab("CameraPrefabs");
		// Tagged MainCamera so Camera.main finds it; AI_Base.playerTransform falls back to
		// Camera.main when there is no player model.
		camera.tag = "MainCamera";
		camera.AddComponent(typeof(Camera));
		StandIn.RegisterResource("Prefab/" + ConstInstance.GetResourceName("Scenes/GameLevel/CameraPrefabs"), camera);

		// Every normal, grenade and safe-house drop name gets a prefab carrying only a Renderer,
		// registered under Drop_Item_Path plus the name.
		foreach (string item in LevelData.Drop_Item_Prefab.Concat(LevelData.Drop_Item_Grenade_Prefab).Concat(LevelData.Drop_Item_SafeHouse_Prefab))
		{
			GameObject prefab = StandIn.Prefab(item);
			prefab.AddComponent(typeof(Renderer));
			StandIn.RegisterResource(LevelData.Drop_Item_Path + item, prefab);
		}
		GameObject bomb = StandIn.Prefab("big_bomb");
		bomb.AddComponent(typeof(Rigidbody));
		bomb.AddComponent(typeof(Grenade_Remover));
		StandIn.RegisterResource(LevelData.BigBomb_Prefab, bomb);
	}

	/// <summary>
	/// The level's enemy points: point kind 0 ground points for shield enemies (routes 1-4),
	/// kind 1 air points (routes 5-7), kind 2 hostage routes of three steps (routes 10-11),
	/// kind 3 kidnapper lifts (route 12: bottom, top).
	/// </summary>
	static GameObject EnemyPoints()
	{
		GameObject points = StandIn.Prefab("EnemyPoints");
		// IDs 100, 200, 300 and 400 are step 0 of routes 1 to 4, at x -6, -2, 2 and 6.
		for (int i = 0; i < 4; i++) Point(points, 100 + i * 100, 0, new Vector3(-6 + i * 4, 0, 10)).flags_AI_Type_Shield = 1;
		// IDs 500, 600 and 700 sit at x -5, 0 and 5, five units up and at depth 15.
		for (int i = 0; i < 3; i++) Point(points, 500 + i * 100, 1, new Vector3(-5 + i * 5, 5, 15)).randomRangeY = 1f;
		for (int r = 0; r < 2; r++)
			for (int step = 0; step < 3; step++) Point(points, 1000 + r * 100 + step, step == 0 ? 2 : -1, new Vector3(-8 + step * 4, 0, 8 + r));
		Point(points, 1200, 3, new Vector3(2, 0, 12));
		// The lift's top is three units above its bottom at 1200, with kind -1 like every later
		// step of a route.
		Point(points, 1201, -1, new Vector3(2, 3, 12));
		return points;
	}

	static GameObject Route(string name, int route, int kind, params Vector3[] steps)
	{
		GameObject points = StandIn.Prefab(name);
		// IDs are route * 100 + step, the form AI_Base.Find(routeID, index) looks up, so a route
		// holds at most 100 steps.
		for (int i = 0; i < steps.Length; i++) Point(points, route * 100 + i, kind, steps[i]);
		return points;
	}

	static EnemyWayPoint Point(GameObject parent, int id, int kind, Vector3 position)
	{
		var go = new GameObject("Point" + id);
		go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		var p = (EnemyWayPoint)go.AddComponent(typeof(EnemyWayPoint));
		p.pointID = id;
		p.pointKind = kind;
		return p;
	}
}
