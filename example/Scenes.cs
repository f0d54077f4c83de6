/*
 * Builds the four loadable scenes and their prefabs in code. Register hands each builder to Engine
 * under its scene name, and loading that name runs the builder. Small helpers create named
 * objects, which may be parented or start inactive, and add colliders, texts and buttons. The
 * scene builders then wire each script's public fields to the objects it uses. Object names matter
 * beyond the scripts: the command layer clicks buttons and reads texts, the energy bar and the
 * ball by name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The four scenes and their prefabs, built in code as the editor's scene files would hold them:
/// objects, components and every public field the scripts read.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These strings are the names Engine.Load takes, and Program loads "Title" first.
		Engine.Register("Title", Title);
		Engine.Register("TutorialMode", Tutorial);
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("MainGame", MainGame);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the child keeps its local values, so a position set
		// afterwards is relative to the parent.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		// Objects built inactive stay hidden until a script activates them. Click and Show also
		// skip them, because both check activeInHierarchy.
		go.SetActive(active);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPosition, bool active = true)
	{
		// The position is set after parenting, so it is local: the RollerDropper at z 250 sits 250
		// ahead of the rig.
		GameObject go = Obj(name, parent, active);
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Text Txt(GameObject parent, string name, string text, bool active = true)
	{
		Text t = Add<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	static Button Btn(GameObject parent, string name, UnityAction onClick)
	{
		Button b = Add<Button>(name, parent);
		b.onClick.AddListener(onClick);
		return b;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The centre is an offset from the object's own position, which lets a collider sit away
		// from its object's origin.
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>A floor whose top is at y 0, centred on z.</summary>
	static GameObject Floor(string name, float z, float width, float length)
	{
		GameObject floor = Obj(name, null, new Vector3(0, 0, z));
		// A one-unit-high box centred at y -0.5 spans y -1 to 0, which puts the top of the floor
		// at y 0. Width runs along x and length along z.
		Box(floor, new Vector3(0, -0.5f, 0), new Vector3(width, 1, length));
		return floor;
	}

	static Prefs NewPrefs()
	{
		return Obj("Prefs").AddComponent<Prefs>();
	}

	static GameObject Ball()
	{
		// With a radius of 0.35 and a centre at y 0.35, the ball rests exactly on a floor whose
		// top is at y 0.
		GameObject ball = Obj("Player", null, new Vector3(0, 0.35f, 0));
		ball.tag = "Player";
		ball.AddComponent<SphereCollider>().radius = 0.35f;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Animator>();
		ball.AddComponent<Renderer>();
		return ball;
	}

	/// <summary>A rig that follows the ball; the camera sits at its origin, as CameraShake expects.</summary>
	static Camera CameraRig(Transform target)
	{
		GameObject rig = Obj("CameraRig", null, new Vector3(0, 56.79f, -20));
		rig.AddComponent<CameraFollow>().target = target;
		GameObject cam = Obj("Main Camera", rig);
		cam.tag = "MainCamera";
		// The MainCamera tag is what lets Camera.main find this camera.
		return cam.AddComponent<Camera>();
	}

	static AudioSource Source(string name, GameObject parent)
	{
		return Add<AudioSource>(name, parent);
	}

	static void Title()
	{
		Prefs prefs = NewPrefs();
		// Each scene makes its own Prefs object and hands it to the scripts that read or write
		// settings.
		Obj("TitleScene").AddComponent<TitleScene>().prefs = prefs;
		Txt(Obj("Canvas"), "TitleText", "Ball O Ball");
	}

	/// <summary>A tutorial zone on the centre lane from z 2 to 19, sticking 0.01 above the floor.</summary>
	static GameObject Zone(string tag, float z)
	{
		// Zones start inactive, and the tutorial reveals them.
		GameObject zone = Obj(tag, null, new Vector3(0, 0, z), false);
		zone.tag = tag;
		// The collider centre is offset by 10.5 - z, so its world centre is always z 10.5, and
		// with length 17 it covers z 2 to 19. For example, BlueLand at 10.5 gets offset 0, and
		// RedLand at 2 gets offset 8.5. A height of 0.02 centred at y 0 gives a top at 0.01.
		Box(zone, new Vector3(0, 0, 10.5f - z), new Vector3(3.3f, 0.02f, 17));
		zone.AddComponent<Renderer>();
		return zone;
	}

	static void Tutorial()
	{
		Prefs prefs = NewPrefs();
		GameObject ball = Ball();
		CameraRig(ball.transform);
		Obj("Music").AddComponent<AudioSource>().gameObject.AddComponent<AnyAudio>();
		Floor("Floor", 0, 60, 40);
		// Different positions: the ball scores a zone only when it differs from the last one scored.
		GameObject blue = Zone("BlueLand", 10.5f);
		GameObject red = Zone("RedLand", 2);
		// The length of 29.98 matches the step TutorialMaster adds per segment, so the copies it
		// spawns meet end to end.
		GameObject segment = Floor("TutorSegment", 0, 60, 29.98f);
		segment.AddComponent<Destroyer>().timeToDestroy = 30;
		Engine.Prefab(segment);

		TutorialMaster master = Obj("TutorialMaster").AddComponent<TutorialMaster>();
		TutorBallMover mover = ball.AddComponent<TutorBallMover>();
		mover.gameSpeed = 600;
		mover.gameControl = master;

		GameObject ui = Obj("Canvas");
		ControlsTutor tutor = Obj("ControlsTutor", ui).AddComponent<ControlsTutor>();
		GameObject t = tutor.gameObject;
		tutor.player = ball.transform;
		tutor.tutorMaster = master;
		// Only Intro starts visible; the tutor reveals the other texts in turn.
		tutor.Intro = Txt(t, "Intro", "Welcome to Ball O Ball!");
		tutor.Desc = Txt(t, "Desc", "Let's learn the controls", false);
		tutor.Title = Txt(t, "Title", "Controls", false);
		tutor.Obj1 = Txt(t, "Obj1", "Steer left", false);
		tutor.Obj2 = Txt(t, "Obj2", "Steer right", false);
		tutor.Obj3 = Txt(t, "Obj3", "Jump", false);
		tutor.Result = Txt(t, "Result", "", false);

		// The energy part starts hidden. TutorialMaster.TriggerEnergyTutor later activates it
		// together with the bar.
		GameObject e = Obj("EnergyTutor", ui, false);
		ControlsEnergy energy = e.AddComponent<ControlsEnergy>();
		energy.player = ball.transform;
		energy.tutorMaster = master;
		energy.Title = Txt(e, "Title", "Energy");
		energy.Intro1 = Txt(e, "Intro1", "The bar shows your energy");
		energy.Intro2 = Txt(e, "Intro2", "It drains as you roll", false);
		energy.Obj1 = Txt(e, "Obj1", "Land on the blue tiles to gain energy", false);
		energy.Obj2 = Txt(e, "Obj2", "Avoid the red tiles: they take energy", false);
		energy.Result = Txt(e, "Result", "", false);
		energy.BlueLand = blue.transform;
		energy.RedLand = red.transform;
		energy.loading = Txt(ui, "Loading", "Loading...", false).gameObject;

		RawImage bar = Add<RawImage>("EnergyBar", ui, false);
		// A height of 456.73 is the top of the range TutorialMaster.ChangeEnergy clamps to. That
		// method also rewrites the width as 23.5, so both numbers must stay in step.
		bar.rectTransform.sizeDelta = new Vector2(23.5f, 456.73f);
		bar.gameObject.AddComponent<TutorEnergyController>().energyBar = bar;

		// TutorialMaster clones this segment ahead of the ball each time the ball passes its
		// point.
		master.environment = segment.transform;
		master.prefs = prefs;
		master.energyBar = bar;
		master.energyTutor = e;
	}

	static GameObject Panel(GameObject parent, string name)
	{
		// Menu panels start hidden and carry an Animator for their transitions.
		GameObject panel = Obj(name, parent, false);
		panel.AddComponent<Animator>();
		return panel;
	}

	static void MainMenu()
	{
		Prefs prefs = NewPrefs();
		GameObject control = Obj("StartControl");
		control.AddComponent<AudioSource>();
		StartControl start = control.AddComponent<StartControl>();
		start.prefs = prefs;
		start.menuClickSound = new AudioClip();
		start.SourceMainMenuMusic = Source("Music", null);
		start.player = Obj("MenuBall", null, new Vector3(0, 0.35f, 0)).transform;
		Camera cam = CameraRig(start.player);
		cam.gameObject.AddComponent<Animator>();
		start._camera = cam.transform;
		start.floor = Floor("Floor", 0, 10, 30).transform;
		start.StartFloor = Obj("StartFloor", null, false);
		start.MainFloor = Obj("MainFloor", null, false);
		Obj("SoomlaControl").AddComponent<SoomlaControl>().startControl = start;
		Obj("MissionInit").AddComponent<MissionInit>().prefs = prefs;
		FBHolder fb = Obj("FBHolder").AddComponent<FBHolder>();
		start.fbHolder = fb;

		GameObject ui = Obj("Canvas");
		// One Fader object is shared by StartControl and FBHolder, so opening or closing the
		// social panel toggles the same overlay the menu uses.
		start.fader = fb.fader = Obj("Fader", ui, false);
		// MainPanel and BottomPanel are shared in the same way, so that FBHolder.ShowFBPanel can
		// hide the whole menu and BackfromFBPanel can restore it.
		GameObject main = start.mainPanel = fb.mainPanel = Obj("MainPanel", ui);
		start.highScore = Txt(main, "HighScore", "-");
		// A button's object name is what "click" matches, e.g. "click Play" invokes LoadGame.
		Btn(main, "Play", start.LoadGame);
		GameObject bottom = start.bottomPanel = fb.bottomPanel = Obj("BottomPanel", ui);
		Btn(bottom, "Settings", start.Settings);
		Btn(bottom, "Stats", start.Stats);
		Btn(bottom, "Store", start.Store);
		Btn(bottom, "Help", start.Help);
		Btn(bottom, "Objective", start.Objective);
		Btn(bottom, "Info", start.Info);
		Btn(bottom, "Quit", start.QuitPanel);
		Btn(bottom, "Facebook", fb.OpenFBPanel);
		// The logged-in status starts hidden and the logged-out status visible. FBHolder swaps
		// them when the panel opens and back in statsFBout.
		fb.loggedInStatus = Txt(ui, "LoggedIn", "Facebook: logged in", false).gameObject;
		fb.loggedOutStatus = Txt(ui, "LoggedOut", "Facebook: logged out").gameObject;
		start.loadText = Txt(ui, "LoadText", "Loading...", false).gameObject;

		GameObject settings = start.settingsPanel = Panel(ui, "SettingsPanel");
		Txt(settings, "SettingsTitle", "Settings");
		Btn(settings, "SettingsBack", start.SettingsBack);

		GameObject stats = start.statsPanel = Panel(ui, "StatsPanel");
		StatsPanel sp = stats.AddComponent<StatsPanel>();
		sp.prefs = prefs;
		sp.hScore = Txt(stats, "StatHighScore", "-");
		sp.tScore = Txt(stats, "StatTotalScore", "-");
		sp.avgScore = Txt(stats, "StatAverageScore", "-");
		sp.tGames = Txt(stats, "StatGames", "-");
		sp.blueTiles = Txt(stats, "StatBlueTiles", "-");
		sp.redTiles = Txt(stats, "StatRedTiles", "-");
		sp.tNTs = Txt(stats, "StatTNTs", "-");
		sp.bulletHits = Txt(stats, "StatBulletHits", "-");
		sp.collisions = Txt(stats, "StatCollisions", "-");
		sp.pits = Txt(stats, "StatPits", "-");
		sp.dashes = Txt(stats, "StatDashes", "-");
		sp.loading = Txt(stats, "StatsLoading", "");
		Btn(stats, "ResetStats", sp.ResetStats);
		Btn(stats, "StatsBack", start.StatsBack);

		GameObject store = start.storePanel = Panel(ui, "StorePanel");
		GameStore gs = store.AddComponent<GameStore>();
		gs.prefs = prefs;
		gs.startControl = start;
		gs.buyButton = Btn(store, "Buy", start.BuySuperPowerPack);
		// The label is a child of the Buy button, so it hides along with the button.
		Txt(gs.buyButton.gameObject, "BuyText", "Buy the super power");
		gs.updateText = Txt(store, "SuperPowerOwned", "Super power owned", false);
		Btn(store, "StoreBack", start.StoreBack);

		GameObject help = start.helpPanel = Panel(ui, "HelpPanel");
		Txt(help, "HelpText", "Tilt or arrow keys steer, tap or up jumps, B or the left half boosts");
		Btn(help, "HelpBack", start.HelpBack);

		GameObject info = start.infoPanel = Panel(ui, "InfoPanel");
		Txt(info, "InfoText", "Ball O Ball");
		Btn(info, "InfoBack", start.InfoBack);

		GameObject obj = start.objPanel = Panel(ui, "ObjectivePanel");
		Profiler profiler = obj.AddComponent<Profiler>();
		profiler._profile = Txt(obj, "Rank", "");
		profiler._XP = Txt(obj, "XP", "");
		profiler._level = Txt(obj, "Level", "");
		MissionPanelCtrl missions = obj.AddComponent<MissionPanelCtrl>();
		GameObject list = Obj("Missions", obj);
		// The array length of 60 and the loop bound must match, since each slot gets one row.
		missions.Sets = new GameObject[60];
		for (int i = 0; i < 60; i++)
		{
			GameObject row = missions.Sets[i] = Obj(i.ToString(), list);
			Obj("Text", row);
			// The state holder starts hidden, and it is named exactly "Panel", which Show leaves
			// out of its panel list.
			GameObject state = Obj("Panel", row, false);
			// Rows are grouped by sixes: for i = 13, i / 6 + 1 gives 3 and i % 6 gives 1, so the
			// text reads "mission 3 of set B".
			string mission = "mission " + (i / 6 + 1) + " of set " + "ABCDEF"[i % 6];
			Txt(state, "NotCompleted", mission + ": current");
			Txt(state, "Passed", mission + ": passed");
		}
		Btn(obj, "ObjectiveBack", start.ObjBack);

		GameObject quit = start.quitPanel = Obj("QuitPanel", ui, false);
		Btn(quit, "QuitYes", start.QuitPanelYes);
		Btn(quit, "QuitNo", start.QuitPanelNo);

		GameObject rate = start.RatePanel = Obj("RatePanel", ui, false);
		Btn(rate, "RateYes", start.RateYes);
		Btn(rate, "RateNo", start.RateNo);
		Btn(rate, "RateNever", start.RateNotAtAll);

		GameObject news = start.WhatsNewPanel = Obj("WhatsNewPanel", ui, false);
		Txt(news, "WhatsNewText", "What's new: missions, fire boost and the Facebook leaderboard");
		Btn(news, "WhatsNewBack", start.ReturnFromNew);

		GameObject row0 = Obj("ScoreRow");
		foreach (string name in new[] { "SScore", "SName", "SProfile", "SXP", "SNo" })
			Txt(row0, name, "");
		Add<Image>("SPhoto", row0);
		// The row template's five texts and photo must exist before it is registered;
		// FBPanelMaster builds leaderboard rows from it.
		Engine.Prefab(row0);

		// The social panel starts hidden, and FBHolder.ShowFBPanel opens it.
		GameObject fbp = fb.fbPanel = Obj("FBPanel", ui, false);
		FBPanelMaster master = fbp.AddComponent<FBPanelMaster>();
		master.fBHolder = fb;
		master.profImage = Add<Image>("ProfilePhoto", fbp);
		master.profName = Txt(fbp, "ProfileName", "");
		master.message = Txt(fbp, "Message", "", false);
		master.TopPanel = Obj("TopPanel", fbp);
		master.ConfirmPanel = Obj("ConfirmPanel", fbp, false);
		master.ScoreScrollPanel = Obj("ScoreScrollPanel", fbp);
		master.ScorePanelPrefab = row0;
		Btn(fbp, "SubmitScore", master.SubmitMyScore);
		Btn(fbp, "Leaderboard", master.GetMyScore);
		Btn(fbp, "ShareToFeed", master.ShareLeaderBoards);
		Btn(fbp, "Share", master.SharingActivity);
		Btn(fbp, "Logout", master.LogMeOut);
		Btn(fbp, "FBBack", fb.BackfromFBPanel);
	}

	/// <summary>A tile prefab: a thin slab the spawners place 0.01 up on the floor.</summary>
	static GameObject Tile(string tag)
	{
		GameObject tile = Obj(tag);
		tile.tag = tag;
		// The tile is 3.3 wide, the same as the tutorial zones, 0.6 long and 0.02 thick, so its
		// half-height of 0.01 sets it flush on the floor.
		Box(tile, Vector3.zero, new Vector3(3.3f, 0.02f, 0.6f));
		tile.AddComponent<Renderer>();
		// Each tile prefab is registered at once, and the spawner fields hold the returned object.
		return Engine.Prefab(tile);
	}

	static GameObject Cube(string name)
	{
		GameObject cube = Obj(name);
		Box(cube, Vector3.zero, Vector3.one);
		cube.AddComponent<Renderer>();
		return cube;
	}

	static GameObject Shot<T>(string name) where T : Component
	{
		GameObject shot = Obj(name);
		Box(shot, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		shot.AddComponent<T>();
		return Engine.Prefab(shot);
	}

	static GameObject Turret(GameObject parent, string name, Vector3 position, GameObject shot, bool active)
	{
		GameObject turret = Obj(name, parent, position, active);
		FenceBulletControl control = turret.AddComponent<FenceBulletControl>();
		control._bullet = shot;
		// The glow starts hidden, for FenceBulletControl to switch.
		control.glower = Obj("Glow", turret, false);
		return turret;
	}

	/// <summary>An energy pickup on a lane, under its own parent, which the pickup destroys.</summary>
	static void Pickup<T>(GameObject segment, string name, Vector3 position) where T : Component
	{
		// The holder carries the position and the pickup sits at its origin, so destroying the
		// holder removes both.
		GameObject holder = Obj(name + "Holder", segment, position);
		GameObject pickup = Obj(name, holder);
		Box(pickup, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f));
		pickup.AddComponent<T>();
	}

	static void MainGame()
	{
		Prefs prefs = NewPrefs();
		GameControl gc = Obj("GameControl").AddComponent<GameControl>();
		gc.prefs = prefs;
		Obj("ExitMenu").AddComponent<ExitMenu>().gameControl = gc;

		GameObject ball = Ball();
		BallMover mover = ball.AddComponent<BallMover>();
		mover.gameControl = gc;
		mover.gameSpeed = 1000;
		// The fireball is a hidden child of the ball, so it moves with the ball when GameControl
		// shows it.
		gc.fireball = Obj("Fireball", ball, false);
		Camera cam = CameraRig(ball.transform);
		// CameraRig parents the camera to the rig, so the shake and the roller dropper attach to
		// the moving rig, not to the camera.
		GameObject rig = cam.transform.parent.gameObject;
		gc.cameraShake = rig.AddComponent<CameraShake>();
		gc.cameraShake.mainCam = cam;
		Obj("Background").AddComponent<Renderer>().gameObject.AddComponent<BackgroundScroller>();
		// Centred at z 2.5 with length 25, this floor spans z -10 to 15 under the ball's start.
		Floor("StartFloor", 2.5f, 10, 25);

		GameObject explosion = Obj("Explosion");
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<ExplosionAudio>();
		explosion.AddComponent<ExplosionDestroy>();
		Engine.Prefab(explosion);
		GameObject roller = Obj("Roller");
		roller.AddComponent<Renderer>();
		roller.AddComponent<Destroyer>().timeToDestroy = 10;
		Engine.Prefab(roller);
		// AddRoller drops rollers only while its object is more than 200 ahead of the ball, so it rides the rig.
		Obj("RollerDropper", rig, new Vector3(0, 0, 250)).AddComponent<AddRoller>().roller = roller.transform;
		GameObject bullet = Shot<BulletMechanics>("Bullet");
		GameObject missile = Shot<BulletMechanicsFence>("Missile");

		GameObject small = Cube("ECubeSmall");
		small.AddComponent<CubeCollision>().explosion = explosion;
		GameObject bomb = Cube("ECubeBomb");
		bomb.AddComponent<ECubeBombAnim>().explosion = explosion;
		bomb.AddComponent<BombCubeCollision>().gameControl = gc;
		GameObject gun = Cube("ECubeGun");
		gun.tag = "ECubeGun";
		gun.AddComponent<CubeGunCollision>().explosion = explosion;
		// The turret is added before the gun cube becomes a prefab, so each cloned gun carries
		// one. Its y of 0.7 sits above the unit cube's top at 0.5.
		Turret(gun, "Turret", new Vector3(0, 0.7f, 0), bullet, true);

		// The segment is 10 wide, so it spans x -5 to 5, and 29.98 long, so it spans z -14.99 to
		// 14.99 around its own position.
		GameObject segment = Floor("Segment", 0, 10, 29.98f);
		segment.AddComponent<Destroyer>().timeToDestroy = 30;
		CurveControl curve = segment.AddComponent<CurveControl>();
		curve.materials = new Material[] { new Material(), new Material() };
		curve.gameControl = gc;
		CheckFloor check = Obj("CheckFloor", segment).AddComponent<CheckFloor>();
		CreateBlueLand blueLands = Add<CreateBlueLand>("BlueLands", check.gameObject);
		blueLands.blueLand = Tile("BlueLand");
		blueLands.checkFloor = check;
		CreateRedLand redLands = Add<CreateRedLand>("RedLands", check.gameObject);
		redLands.redLand = Tile("RedLand");
		redLands.checkFloor = check;
		CreatePits pits = Add<CreatePits>("Pits", check.gameObject);
		pits.pit = Tile("Pit");
		pits.checkFloor = check;
		CreateECube cubes = Add<CreateECube>("ECubes", check.gameObject);
		// The cubes are registered only now, after their scripts and the gun's turret have been
		// added.
		cubes.eCubeSmall = Engine.Prefab(small);
		cubes.eCubeBomb = Engine.Prefab(bomb);
		cubes.eCubeGun = Engine.Prefab(gun);
		cubes.checkFloor = check;
		// The fences start hidden with their turrets inactive at x -6 and 6, just past the floor's
		// edges at -5 and 5.
		GameObject fences = Obj("Fences", segment, false);
		FenceBulleterRise rise = fences.AddComponent<FenceBulleterRise>();
		rise.fenceBulleterLeft = Turret(fences, "TurretLeft", new Vector3(-6, 1, 0), missile, false);
		rise.fenceBulleterRight = Turret(fences, "TurretRight", new Vector3(6, 1, 0), missile, false);
		segment.AddComponent<FenceControl>().fences = fences;
		// Outside the tile cells (z within 4.69 of the centre), on the side lanes.
		Pickup<EnergyBoost>(segment, "EnergyBoost", new Vector3(3.34f, 0.5f, -10));
		Pickup<EnergyDrop>(segment, "EnergyDrop", new Vector3(-3.34f, 0.5f, 10));
		// The segment is registered last, so the prefab already holds its spawners, fences and
		// pickups.
		gc.environment = Engine.Prefab(segment).transform;

		GameObject ui = Obj("Canvas");
		gc.scoreText = Txt(ui, "ScoreText", "0");
		gc.bonusText = Txt(ui, "BonusText", "0");
		gc.bonusTextText = Txt(ui, "BonusLabel", "speed bonus");
		gc.energyBarPanel = Obj("EnergyFrame", ui).AddComponent<RectTransform>();
		RawImage bar = gc.energyBar = Add<RawImage>("EnergyBar", ui);
		// The main game's bar is 24 wide and starts at the same 456.73 height the tutorial uses.
		bar.rectTransform.sizeDelta = new Vector2(24, 456.73f);
		EnergyController energy = bar.gameObject.AddComponent<EnergyController>();
		energy.energyBar = bar;
		energy.gameControl = gc;
		gc.redArrow = Add<Image>("RedArrow", ui, false);
		gc.greenArrow = Add<Image>("GreenArrow", ui, false);
		gc.pauseButton = Btn(ui, "Pause", gc.PauseGame);
		Image fire = Add<Image>("FireBoost", ui);
		// The boost starts empty and not interactable, so "click FireBoost" prints "No active
		// button" until GameControl enables it.
		fire.fillAmount = 0;
		Button boost = fire.gameObject.AddComponent<Button>();
		boost.interactable = false;
		boost.onClick.AddListener(gc.SuperBallActivate);
		gc.fireBoostObject = fire.gameObject;
		gc.fireBoostObjectMask = Obj("FireBoostMask", ui);
		gc.DashPoint = Txt(ui, "DashPoint", "", false);
		gc.flashPanel = Obj("FlashPanel", ui, false);
		gc.fader = Obj("Fader", ui, false);
		gc.pausePanel = Obj("PausePanel", ui, false);
		Btn(gc.pausePanel, "Resume", gc.ResumeGame);
		// PausePanel and GameOverPanel both hold buttons named Restart and MainMenu. Click takes
		// only active, interactable ones, and the first such match in Engine.Objects wins.
		Btn(gc.pausePanel, "Restart", gc.RestartGame);
		Btn(gc.pausePanel, "MainMenu", gc.MainMenu);
		gc.resumePanel = Obj("ResumePanel", ui, false);
		gc.resumePanel.AddComponent<Animator>();
		gc.gameOverPanel = Obj("GameOverPanel", ui, false);
		Txt(gc.gameOverPanel, "GameOverText", "Game over");
		Btn(gc.gameOverPanel, "Restart", gc.RestartGame);
		Btn(gc.gameOverPanel, "MainMenu", gc.MainMenu);
		Btn(gc.gameOverPanel, "Share", gc.SharingActivity);
		gc.loaderText = Txt(ui, "LoaderText", "Loading...", false).gameObject;

		GameObject audio = Obj("Audio");
		// All the sound sources are children of one Audio object, and GameControl plays the
		// matching clips assigned below through them.
		gc.SourceMainMenuMusic = Source("Music", audio);
		gc.SjumpSound = Source("JumpSound", audio);
		gc.SclickMusic = Source("ClickSound", audio);
		gc.SpowerUpSound = Source("PowerUpSound", audio);
		gc.SpowerDownSound = Source("PowerDownSound", audio);
		gc.ShitSound = Source("HitSound", audio);
		gc.jumpSound = new AudioClip();
		gc.clickMusic = new AudioClip();
		gc.powerUpSound = new AudioClip();
		gc.powerDownSound = new AudioClip();
		gc.hitSound = new AudioClip();
	}
}
