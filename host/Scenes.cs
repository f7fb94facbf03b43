// What the editor's scene files would hold: each scene's objects with their names, tags,
// components, inspector values, colliders and placeholder art. No game rule lives here.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Scene index 3 is never registered, so a request for it is refused with a log line.
		/// Levels 1 and 3 are built with the same passenger count and time limit.
		/// </summary>
		public static void Register()
		{
			Engine.Register(0, "Main Menu", MainMenu);
			Engine.Register(1, "Level Selection Scene", LevelSelection);
			Engine.Register(2, "Car Selection Scene", CarSelection);
			Engine.Register(4, "Level 1", () => Level(5, 480));
			Engine.Register(5, "Level 2", () => Level(10, 80));
			Engine.Register(6, "Level 3", () => Level(5, 480));
		}

		/// <summary>
		/// The parent is set before localPosition, so x, y and z are relative to the parent, or
		/// world coordinates when it is null. The active flag is applied last.
		/// </summary>
		static GameObject Make(string name, Transform parent, float x, float y, float z, bool active = true)
		{
			GameObject g = new GameObject(name);
			g.transform.parent = parent;
			g.transform.localPosition = new Vector3(x, y, z);
			g.SetActive(active);
			return g;
		}

		/// <summary>
		/// These load by path, and the same path and type give the same asset object each time.
		/// </summary>
		static Sprite Art(string path) => Resources.Load<Sprite>(path);
		static AudioClip Sound(string path) => Resources.Load<AudioClip>(path);
		static Texture2D Picture(string path) => Resources.Load<Texture2D>(path);
		static GUISkin Skin(string path) => Resources.Load<GUISkin>(path);

		static BoxCollider Box(GameObject g, float x, float y, float z)
		{
			BoxCollider b = g.AddComponent<BoxCollider>();
			b.size = new Vector3(x, y, z);
			return b;
		}

		// A sprite the player taps: placeholder art and a collider of its size.
		static GameObject Sprite(string name, Transform parent, float x, float y, float z, string art, bool active = true)
		{
			GameObject g = Make(name, parent, x, y, z, active);
			g.AddComponent<SpriteRenderer>().sprite = Art(art);
			// Every tap sprite gets the same 2 by 1 by 0.2 collider, whatever its art.
			Box(g, 2, 1, 0.2f);
			return g;
		}

		static GameObject Camera2D(string name, float x)
		{
			GameObject g = Make(name, null, x, 0, -10);
			g.AddComponent<Camera>();
			return g;
		}

		/// <summary>
		/// The button's art and buttonChange's two sprites all come from Main Menu/&lt;name&gt;,
		/// the second with _pressed appended. So Play uses Main Menu/Play and Main
		/// Menu/Play_pressed.
		/// </summary>
		static GameObject MenuButton(string name, Transform parent, float x, float y, float z = 0)
		{
			GameObject g = Sprite(name, parent, x, y, z, "Main Menu/" + name);
			buttonChange change = g.AddComponent<buttonChange>();
			change.btnOrignal = Art("Main Menu/" + name);
			change.btnSelect = Art("Main Menu/" + name + "_pressed");
			return g;
		}

		static void MainMenu()
		{
			GameObject cam = Camera2D("Main Camera", 0);
			// Tagging it MainCamera lets Camera.main find it, which GameHost uses for objects with
			// no camera above them.
			cam.tag = "MainCamera";
			cam.AddComponent<AudioSource>();
			cam.AddComponent<Mybutton>();
			MainMenuSceneScript menu = cam.AddComponent<MainMenuSceneScript>();
			menu.skin_mainmenu_music = Skin("GUISkins/Main Menu/Music");
			menu.skin_mainmenu_sound = Skin("GUISkins/Main Menu/Sound");
			menu.sound_touch = Sound("Sounds/click");
			menu.Menubackground = Sound("Sounds/menu music");
			menu.soundvocal = Sound("Sounds/voice");
			// The background keeps its sprite but its collider is switched off, and it sits behind
			// the other sprites at z 5.
			Sprite("Background", null, 0, 0, 5, "Main Menu/background").GetComponent<BoxCollider>().enabled = false;
			Sprite("Logo", null, 0, 3.5f, 0, "Main Menu/logo").AddComponent<MultiresolutionObject>();
			Make("TapText", null, 0, -1.5f, 0).AddComponent<MainmenuFadeText>();
			menu.PlayButton = MenuButton("Play", null, 0, 0.5f);
			menu.MoreButton = MenuButton("More", null, -6, -3.5f);
			menu.Leaderboard = MenuButton("Leaderboard", null, -3, -3.5f);
			menu.FeedbackButton = MenuButton("Feedback", null, 0, -3.5f);
			menu.rateus = MenuButton("RateUs", null, 3, -3.5f);
			menu.TopappsButton = MenuButton("Topapps", null, 6, -3.5f);
			menu.settings = MenuButton("Settings", null, -6.5f, 3.5f);
			menu.soundButton = Sprite("Sound", null, 6.5f, 3.5f, 0, "Main Menu/sound1");
			// DrivingStyle starts inactive, so its Steering and Tilt children stay hidden until it
			// is activated.
			menu.drivingstyle = Make("DrivingStyle", null, 0, 0, -1, false);
			menu.steering = MenuButton("Steering", menu.drivingstyle.transform, -2.5f, 2, 0);
			menu.tilt = MenuButton("Tilt", menu.drivingstyle.transform, 2.5f, 2, 0);
		}

		static void LevelSelection()
		{
			GameObject cam = Camera2D("Main Camera", 0);
			cam.tag = "MainCamera";
			cam.AddComponent<AudioSource>();
			cam.AddComponent<Mybutton>();
			LevelSelectionSceneScript levels = cam.AddComponent<LevelSelectionSceneScript>();
			levels.sound_touch = Sound("Sounds/click");
			levels.fivepassenger = Sprite("FivePassenger", null, -5, 0, 0, "Level Selection/five");
			levels.tenpassenger = Sprite("TenPassenger", null, 0, 0, 0, "Level Selection/ten");
			levels.freemode = Sprite("FreeMode", null, 5, 0, 0, "Level Selection/free");
			levels.backButton = Sprite("Back", null, -6.5f, -4, 0, "Level Selection/back");
			levels.loading = Sprite("Loading", null, 0, 0, -2, "loading", false);
		}

		static void CarSelection()
		{
			GameObject cam = Camera2D("Main Camera", 0);
			cam.tag = "MainCamera";
			cam.AddComponent<AudioSource>();
			Make("Timer", null, 0, 0, 0).AddComponent<Timer>();
			CarSelectionSceneScript select = cam.AddComponent<CarSelectionSceneScript>();
			// Fields are filled by reflection: tapToUnlock goes to skin_tapToUnlock and every
			// other name to skin_button_<name>. For example, next loads GUISkins/Selection
			// Screens/next into skin_button_next. A name with no matching field makes GetField
			// return null and the scene build throw.
			foreach (string skin in new[] { "buycash", "buycoins", "next", "prev", "back", "play", "tapToUnlock" })
				typeof(CarSelectionSceneScript).GetField(skin == "tapToUnlock" ? "skin_" + skin : "skin_button_" + skin).SetValue(select, Skin("GUISkins/Selection Screens/" + skin));
			// Each field's name here is also the last part of its path, for example texture_lock
			// from Car Selection/texture_lock.
			foreach (string texture in new[] { "box_coins", "box_cash", "box_specs", "bar_steering", "bar_engine", "bar_steering_back", "bar_engine_back", "texture_lockedStrip", "texture_lock", "texture_carselect", "texture_background" })
				typeof(CarSelectionSceneScript).GetField(texture).SetValue(select, Picture("Car Selection/" + texture));
			select.sound_touch = Sound("Sounds/click");
			select.sound_carselect = Sound("Sounds/car select");
			// Both cars start at the same spot.
			select.cars = new[] { Make("taxi1", null, 0, -1, 0), Make("taxi2", null, 0, -1, 0) };
			// The same inactive sprite fills both fields.
			select.texture_loading = select.Loading = Sprite("Loading", null, 0, 0, -2, "loading", false);
			Make("Platform", null, 2, -2, 1).AddComponent<MultiResGameObject>();
		}

		static GameObject DialogButton(string name, Transform parent, float x)
		{
			GameObject g = Sprite(name, parent, x, 0, 0, "GamePlay/" + name);
			Dailogesbutton button = g.AddComponent<Dailogesbutton>();
			button.texture1 = Art("GamePlay/" + name);
			button.texture2 = Art("GamePlay/" + name + "_pressed");
			return g;
		}

		/// <summary>
		/// Builds one taxi: a root with a 1000-mass Rigidbody, a Body child tagged Collider that
		/// holds the 2 by 1 by 4 box, the driving scripts, and four wheels whose skid and smoke
		/// objects start inactive.
		/// </summary>
		static GameObject Taxi(string name)
		{
			GameObject taxi = Make(name, null, 0, 0.6f, 0);
			taxi.tag = "Cars";
			taxi.AddComponent<Rigidbody>().mass = 1000;
			GameObject body = Make("Body", taxi.transform, 0, 0.1f, 0);
			body.tag = "Collider";
			Box(body, 2, 1, 4);
			taxi.AddComponent<Rotation>();
			taxi.AddComponent<CarController>();
			taxi.AddComponent<CollisionDetection>();
			Make("Mainpivot", taxi.transform, 0, 1, 0).AddComponent<Pivotrotate>();
			// Left wheels sit at x -1.1 and right wheels at 1.1, with the fronts at z 1.5 and the
			// rears at -1.5.
			foreach (var (wheel, x, z) in new[] { ("FL", -1.1f, 1.5f), ("FR", 1.1f, 1.5f), ("RL", -1.1f, -1.5f), ("RR", 1.1f, -1.5f) })
			{
				GameObject g = Make("Wheel" + wheel, taxi.transform, x, -0.3f, z);
				Skidmarks skid = g.AddComponent<Skidmarks>();
				skid.wheelcollider = g.AddComponent<WheelCollider>();
				skid.skidobjects = Make("Skid" + wheel, taxi.transform, x, -0.55f, z, false);
				skid.SkidSmokes = Make("Smoke" + wheel, taxi.transform, x, -0.3f, z, false);
				skid.brake = Sound("Sounds/brake");
				g.AddComponent<Susupension>().WheelMesh = Make("Tyre" + wheel, taxi.transform, x, -0.3f, z).transform;
			}
			return taxi;
		}

		// One builder for the three levels: the number of passengers and the time warning differ.
		static void Level(int passengers, int timelimit)
		{
			// The road box is 520 long around z 200, so it spans z -60 to 460 with its top at y 0.
			// The last drop-off of a ten-passenger level, at 44 + 44 × 9 = 440, still lies on it.
			Box(Make("Road", null, 0, -0.5f, 200), 20, 1, 520);

			// GamePlayScript retags the main camera GamePlay, so the HUD camera is the main one after.
			GameObject hud = Camera2D("hcamera", 1000);
			hud.tag = "MainCamera";
			// The HUD sprites are children of the HUD camera at x 1000, so they sit away from the
			// road and move with it.
			GameObject pause = Sprite("PauseSprite", hud.transform, -7, 4, 10, "GamePlay/pause");
			GameObject sound = Sprite("SoundButton", hud.transform, -7, 2.5f, 10, "Main Menu/sound1");
			// The licence starts inactive, and Ok, as its child, is hidden with it.
			GameObject licence = Sprite("Licence", hud.transform, 0, 0, 9, "GamePlay/licence", false);
			GameObject ok = Sprite("Ok", licence.transform, 0, -2, -0.5f, "GamePlay/ok");

			// SmoothFollow gets no target here, so it stays still until something sets one.
			GameObject cam = Make("Main Camera", null, 0, 6, -10);
			cam.tag = "MainCamera";
			Camera outside = cam.AddComponent<Camera>();
			GamePlayScript play = cam.AddComponent<GamePlayScript>();
			cam.AddComponent<SmoothFollow>();
			// The pause dialog starts inactive under the HUD camera, with Resume, MainMenu and
			// Restart at x 3, 0 and -3.
			play.pausedalog = Make("PauseDialog", hud.transform, 0, 0, 5, false);
			play.resume = DialogButton("Resume", play.pausedalog.transform, 3);
			play.mainmenu = DialogButton("MainMenu", play.pausedalog.transform, 0);
			play.restart = DialogButton("Restart", play.pausedalog.transform, -3);
			play.loading = Sprite("Loading", hud.transform, 0, 0, 4, "loading", false);
			play.loading.AddComponent<loadingevent>();
			play.pause_sprite = pause;
			play.soundButton = sound;
			play.Licence = licence;
			play.Ok = ok;
			play.backGroundmusic = Sound("Sounds/gameplay music");

			GameObject indicator = Sprite("Indicator", hud.transform, 0, 3, 10, "GamePlay/indicator", false);
			GameObject warn = Sprite("Warning", hud.transform, 0, 1.5f, 10, "GamePlay/warning", false);
			warn.AddComponent<warning>();
			GameObject money = Sprite("Money", hud.transform, 5, 3, 10, "GamePlay/money", false);
			money.AddComponent<AudioSource>();
			money.AddComponent<MoneyMove>().cashsound = Sound("Sounds/cash");
			Make("Directional Light", null, 0, 10, 0).AddComponent<Light>().gameObject.AddComponent<Lightcontrol>();
			pause.AddComponent<MultiresolutionObject>();
			Traffic();

			// Passengers stand on the left of the road facing the way the taxi drives, each with
			// its drop-off point further on.
			GameObject[] riders = new GameObject[passengers], stops = new GameObject[passengers];
			for (int i = 0; i < passengers; i++)
			{
				// Passenger i stands at z 22 + 44i and its drop-off 22 further on, halfway to the
				// next passenger: 22 and 44, then 66 and 88. Drop-offs start inactive and waiting
				// riders start active.
				riders[i] = Rider("Passenger" + (i + 1), 22 + 44 * i, true);
				stops[i] = Rider("DropOff" + (i + 1), 44 + 44 * i, false);
			}

			// Both taxis are built in every level and share the rider and stop arrays, the
			// indicator, the money sprite and the outside camera. Each taxi has its own inside
			// camera.
			foreach (string name in new[] { "taxi1", "taxi2" })
			{
				GameObject taxi = Taxi(name);
				Camera inside = Make("InsideCamera", taxi.transform, 0, 0.8f, 0).AddComponent<Camera>();
				Detection detection = taxi.AddComponent<Detection>();
				detection.Passengers = riders;
				detection.indicate = indicator;
				detection.warning = warn;
				detection.timelimit = timelimit;
				detection.InnerCamera = inside;
				detection.Outercamera = outside;
				Destination destination = taxi.AddComponent<Destination>();
				destination.Endingpoints = stops;
				destination.totalpassengers = passengers;
				destination.indicate = indicator;
				destination.MoneyIndication = money;
				destination.insidecamera = inside;
				destination.outsideCamera = outside;
			}
		}

		// A traffic car that follows a loop of checkpoints behind the taxis' start.
		static void Traffic()
		{
			GameObject car = Make("TrafficCar", null, 0, 0.6f, -30);
			car.AddComponent<Rigidbody>().mass = 1000;
			Box(car, 2, 1, 4);
			waypoints route = car.AddComponent<waypoints>();
			route.target = new Transform[4];
			float[,] checkpoints = { { 0, 10 }, { 14, 10 }, { 14, -50 }, { 0, -46 } };
			for (int i = 0; i < 4; i++)
			{
				// Only the first checkpoint starts active. The checkpoints are trigger boxes,
				// placed in the order the route lists them.
				GameObject point = Make("Checkpoint" + (i + 1), null, checkpoints[i, 0], 0.6f, checkpoints[i, 1], i == 0);
				Box(point, 4, 2, 4).isTrigger = true;
				route.target[i] = point.transform;
			}
			route.wheelCollders = new Transform[4];
			route.tyres = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				(float x, float z) = (i % 2 == 0 ? -1.1f : 1.1f, i < 2 ? 1.5f : -1.5f);
				route.wheelCollders[i] = Make("TrafficWheel" + (i + 1), car.transform, x, -0.3f, z).AddComponent<WheelCollider>().transform;
				route.tyres[i] = Make("TrafficTyre" + (i + 1), car.transform, x, -0.3f, z).transform;
			}
		}

		static GameObject Rider(string name, float z, bool waiting)
		{
			// waiting sets the active state of both the rider and its model child, so drop-offs
			// are hidden whole.
			GameObject g = Make(name, null, -1.8f, 1, z, waiting);
			Box(g, 0.5f, 2, 4);
			Make("model", g.transform, 0, 0, 0, waiting).AddComponent<Animation>().clip = "walking animation";
			return g;
		}
	}
}
