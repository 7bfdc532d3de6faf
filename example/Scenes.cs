/*
 * Builds the object set of each scene that is loaded by name. Register ties every scene name to a
 * builder. The builders share a few helpers: Make creates a named object at a local position with
 * an optional tag and parent, Solid adds a sphere collider, and Ui adds a RectTransform and one UI
 * component. Button, Canvas, Ground and Agent each add and set one more part. Objects are created
 * in the order written, so every object named above an AddComponent line already exists when that
 * script is added.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds each scene that the scripts load by name: the objects they find by name or tag, the
	/// components they get from them, the scripts on them and their inspector values. Art is blank.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Builders are passed as method groups or lambdas and are not run here; the two load
		/// screens differ only in the press-to-continue text.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("uiscene", Menu);
			Engine.RegisterScene("antterrain", Colony);
			Engine.RegisterScene("antnest", Nest);
			Engine.RegisterScene("terrainarea", TerrainArea);
			Engine.RegisterScene("LoadScreen", () => LoadScreen(false));
			Engine.RegisterScene("LoadScreenPressToContinue", () => LoadScreen(true));
			// BigScene and AddictiveScene hold nothing but one empty root object each.
			Engine.RegisterScene("BigScene", () => Make("BigSceneRoot"));
			Engine.RegisterScene("AddictiveScene", () => Make("AddictiveSceneRoot"));
			Engine.RegisterScene("scene2", () => Make("SceneLoader").AddComponent<scene2>());
		}

		/// <summary>
		/// The parent is set before the position, so x, y, z are an offset from the parent. A child
		/// at 0,5,-10 of an unrotated, unscaled player at 700,0,100 sits at 700,5,90. Without a
		/// parent they are world coordinates, and a null tag keeps the default tag.
		/// </summary>
		static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = null, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform);
			go.transform.localPosition = new Vector3(x, y, z);
			if (tag != null) go.tag = tag;
			return go;
		}

		static GameObject Solid(string name, float x, float y, float z, float radius, string tag = null, GameObject parent = null)
		{
			GameObject go = Make(name, x, y, z, tag, parent);
			// The radius set here is what Collider.Reach returns for this object.
			go.AddComponent<SphereCollider>().radius = radius;
			return go;
		}

		static GameObject Ui<T>(string name, GameObject parent = null, string text = null) where T : Component, new()
		{
			GameObject go = Make(name, parent: parent);
			go.AddComponent<RectTransform>();
			T c = go.AddComponent<T>();
			// T cannot be cast to Text directly, so the cast goes through Component; the text is
			// set only when T is Text and a text was given.
			if (c is Text && text != null) ((Text)(Component)c).text = text;
			return go;
		}

		static GameObject Button(string name, bool shown = true)
		{
			GameObject go = Ui<Image>(name);
			// A hidden button keeps its object active; only its Image and Button components are
			// disabled.
			go.GetComponent<Image>().enabled = shown;
			go.AddComponent<Button>().enabled = shown;
			return go;
		}

		static Canvas Canvas(string name, bool enabled = true)
		{
			Canvas c = Make(name).AddComponent<Canvas>();
			c.enabled = enabled;
			return c;
		}

		static Terrain Ground(string name)
		{
			Terrain t = Make(name).AddComponent<Terrain>();
			t.terrainData.size = new Vector3(1000, 100, 1000);
			return t;
		}

		static NavMeshAgent Agent(GameObject go, float speed)
		{
			NavMeshAgent a = go.AddComponent<NavMeshAgent>();
			a.speed = speed;
			return a;
		}

		static void Menu()
		{
			Canvas("CanvasSize");
			Canvas("CanvasLoad", false);
			Ui<Slider>("Slider").GetComponent<Slider>().maxValue = 300;
			Make("Loader").AddComponent<loader>();
			Make("OtherApps").AddComponent<otheraps>();
			Make("AdManager").AddComponent<admanagerscript>();
			Make("Example").AddComponent<Example>();
			Ui<Slider>("AddictiveSlider").AddComponent<ExampleAddictive>();
		}

		static void LoadScreen(bool pressToContinue)
		{
			Ui<Slider>("ProgressBar").AddComponent<ProgressBar>();
			if (pressToContinue) Ui<Text>("PressAnyKey", text: "Press any key").AddComponent<PressAnyKeyToContinue>();
		}

		static void Colony()
		{
			Terrain terrain = Ground("antterain");

			// HUD and menus.
			Canvas("Canvas");
			Canvas("Canvas_Select");
			Canvas("CanvasSize");
			// Canvases passed false start disabled but still exist and can be found by name.
			Canvas("CanvasMenu", false);
			Canvas("Canvas_Addants", false);
			Canvas("Canvas_Dialog");
			Canvas("CanvasLoad", false);
			Ui<Slider>("Slider").GetComponent<Slider>().maxValue = 300;
			Make("Image_newant");
			Make("Button_newant");
			Make("Plants");
			Make("ExitDialog");
			Make("Loading");
			Make("_TouchManagerGuiTexture");
			Ui<Text>("TextBtn", text: "Continue");
			Button("ButtonDelte");
			Ui<Text>("TextD", text: "Delete");
			Button("Buttonother");
			Ui<Text>("Text123", text: "Dig");
			Ui<Text>("phinfoText");
			Ui<Text>("nrText");
			Ui<Text>("Text_prot");
			Ui<Text>("Text_carbon");
			Ui<Text>("HintText").AddComponent<texthint>();
			Ui<Text>("TextU").AddComponent<texthint>();
			Make("Image_died");
			Make("btnslectasdest");
			// The status text is the parent of its food and health texts and two bars; enemy_txt
			// is the parent of the enemy's text and health bar in the same way.
			GameObject status = Ui<Text>("animalstatus");
			Ui<Text>("food_text", status);
			Ui<Text>("health_text", status);
			Ui<GuiProgressBarUI>("enom", status);
			Ui<GuiProgressBarUI>("enom2", status);
			GameObject enemy = Make("enemy_txt");
			Ui<Text>("enemy_info_text", enemy);
			Ui<GuiProgressBarUI>("fill_enemy_health", enemy);
			Ui<GuiProgressBarUI>("fill_food");
			Ui<GuiProgressBarUI>("fill_health");
			// These four buttons start hidden.
			Button("buttonget", false);
			Button("btnFollow", false);
			Button("btnFollowqueen", false);
			Button("btnPh", false);
			Make("soundtrack").AddComponent<AudioSource>();
			Make("step").AddComponent<AudioSource>();
			Make("attcksound").AddComponent<AudioSource>();
			Make("RfeerencePos", 0, 12, -6);
			Make("RfeerencePos2");

			// The species selector.
			GameObject selector = Make("Selector");
			Make("fireant", parent: selector);
			Make("camponotus", parent: selector);
			Make("ant_c_cam", parent: selector);
			Make("ant_f_f", parent: selector);
			Ui<Text>("ant_kind", selector);
			// The antslector is added only after its four species objects and the ant_kind text
			// exist.
			selector.AddComponent<antslector>();

			Make("Colony").AddComponent<Colony>();
			Make("Admanager").AddComponent<admanagerscript>();

			// Nest chambers and the marks the ants walk by.
			for (int i = 0; i < 10; i++) Make("Kammer" + i, 700 + 20 * i, 0, 200);
			Make("FoodChamber", 720, 0, 130);
			Make("FoodChamberProtein", 760, 0, 130);
			Make("LarvaChambre", 740, 0, 120);
			Make("marker1", 730, 0, 170);
			Make("marker2", 700, 0, 250);

			// The queen comes before the player: both look up "Image_died" before it is hidden.
			GameObject queen = Solid("queen", 740, 0, 160, 3, "queen");
			Make("ant", parent: queen);
			Make("abdomen", parent: queen);
			Make("TextQueen", parent: queen).AddComponent<TextMesh>();
			queen.AddComponent<Animation>();
			Agent(queen, 3);
			queen.AddComponent<queen_KI>().terrain = terrain;

			GameObject player = Make("player", 700, 0, 100);
			player.AddComponent<CharacterController>().radius = 4;
			player.AddComponent<AudioSource>();
			// Tagged MainCamera, this camera is what Camera.main returns while it is the first
			// active one with that tag; CameraUp and Camera below are untagged.
			GameObject camera = Make("Main Camera", 0, 5, -10, "MainCamera", player);
			camera.AddComponent<Camera>();
			Make("antplayer", parent: player).AddComponent<Animation>();
			// manibulapos sits 3 ahead of the player along its local z.
			Make("manibulapos", 0, 0, 3, parent: player);
			player.AddComponent<FirstPersonExample>().terrain = terrain;

			// Templates that the scripts copy, out of the way.
			GameObject ant = Solid("antpre", 760, 0, 150, 1, "ant");
			Make("ant", parent: ant).AddComponent<SkinnedMeshRenderer>();
			foreach (string model in new[] { "AntWarrior", "AntLOD", "AntWarrior_attack", "AntWarrior_attack2", "AntLOD_idle" })
				Make(model, parent: ant);
			ant.AddComponent<Animation>();
			Agent(ant, 8);
			ant.AddComponent<AntBrain>().terrain = terrain;

			// These templates lie in a row at z -500, 50 apart from x -500 to -200.
			Solid("egg", -500, 0, -500, 1, "egg").AddComponent<egg>();
			GameObject larva = Solid("larva", -450, 0, -500, 1, "larva");
			Make("TextLarva", parent: larva).AddComponent<TextMesh>();
			larva.AddComponent<larvae>();
			Solid("zucarcube", -400, 0, -500, 1, "zuckercube");
			Solid("spiderobj", -350, 0, -500, 1, "spidercube");
			Solid("stone", -300, 0, -500, 1);
			Solid("berry", 600, 0, 60, 1, "berry");
			GameObject mark = Solid("Pheromon", -250, 0, -500, 1, "pheromon");
			mark.AddComponent<MeshRenderer>();
			mark.AddComponent<PheromonBehaviour>().isprefab = true;
			Solid("PheromonB", -200, 0, -500, 1, "pheromonB").AddComponent<PheromonBehaviourB>().isprefab = true;
			// Each of the six names is looked up with GameObject.Find only after all six exist, so
			// this loop must follow them; the two pheromon templates get no Rigidbody.
			foreach (GameObject cube in new[] { "egg", "larva", "zucarcube", "spiderobj", "stone", "berry" }.Select(GameObject.Find))
				cube.AddComponent<Rigidbody>();

			// Food, a rock and the way into the nest.
			GameObject honey = Solid("Honey", 650, 0, 100, 3, "zucker");
			honey.transform.localScale = new Vector3(10, 10, 10);
			honey.AddComponent<honeybehaviour>();
			GameObject honeyberg = Solid("honeyberg", 950, 0, 950, 3, "zucker");
			honeyberg.transform.localScale = new Vector3(10, 10, 10);
			honeyberg.AddComponent<honeybehaviour>();
			Solid("Rock1", 680, 0, 60, 3, "rock").AddComponent<Rock>();
			Solid("NestEntrance", 800, 0, 50, 2).AddComponent<loadnest>();

			// Enemies.
			Insect("Recluse Spider", "spider", "spider", 300, 300, terrain);
			Insect("Mantis", "mantis", "mantis", 350, 300, terrain);
			Bug("Scorpion", "scorb", "Insect Scorpion FBX", 200, 600, terrain);
			Bug("Praying Mantis", "mantis", "Insect Praying Mantis FBX", 230, 600, terrain);
			Bug("Spider2", "spinne2", "Insect Recluse Spider FBX", 260, 600, terrain);
			Bug("Spinne", "spinne", "Insect Recluse Spider FBX", 290, 600, terrain);

			// Cameras and small parts.
			GameObject cameraUp = Make("CameraUp", 700, 100, 100);
			// CameraUp starts with its camera off, while the Camera below is on from the start.
			cameraUp.AddComponent<Camera>().enabled = false;
			cameraUp.AddComponent<Camerset>();
			cameraUp.AddComponent<setPos>();
			GameObject follower = Make("Camera", 700, 60, 100);
			follower.AddComponent<Camera>();
			follower.AddComponent<setPos2>();
			Make("Arrow", 720, 2, 120).AddComponent<roatate>();
			GameObject intro = Make("IntroAnt");
			intro.AddComponent<Animation>();
			intro.AddComponent<stopani>();
			Ui<Image>("InnerMap").AddComponent<InnerMap>();
			Ui<Image>("MapArrow").AddComponent<MapArrow>();
			Make("MarkerGroup").AddComponent<MarkerGroup>();
		}

		static void Insect(string name, string tag, string kind, float x, float z, Terrain terrain)
		{
			// The tag and the AnimalKind come from separate arguments, though each call here
			// passes the same word for both.
			GameObject go = Solid(name, x, 0, z, 3, tag);
			GameObject body = Make(name + " body", parent: go);
			body.AddComponent<Animation>();
			Agent(go, 4);
			insectAI ai = go.AddComponent<insectAI>();
			ai.terrain = terrain;
			ai.AnimalKind = kind;
			ai.insectname = name;
			ai.animationObejct = body;
		}

		static void Bug(string name, string kind, string model, float x, float z, Terrain terrain)
		{
			GameObject go = Make(name, x, 0, z);
			// Only the spinne kind gets a capsule; spinne2 and the rest get a sphere, both of
			// radius 3.
			if (kind == "spinne") go.AddComponent<CapsuleCollider>().radius = 3;
			else go.AddComponent<SphereCollider>().radius = 3;
			Make(model, parent: go).AddComponent<Animation>();
			Make("Helathtxt", parent: go).AddComponent<TextMesh>();
			go.AddComponent<Animation>();
			Agent(go, 4);
			Insectbehavoru bug = go.AddComponent<Insectbehavoru>();
			bug.kind = kind;
			bug.terrain = terrain;
		}

		static void Nest()
		{
			Terrain terrain = Ground("nestterrain");
			Canvas("CanvasLoad", false);
			Make("AdManager").AddComponent<admanagerscript>();
			// In the nest the player is only a radius 4 sphere, with no controller or script.
			Solid("player", 60, 0, 300, 4);
			Solid("Exit", 10, 0, 10, 2).AddComponent<Trigger>();
			Solid("egg", 146, 0, 130, 1, "egg");
			// Each row is an object name and its anttype: nurse 4 shares nurse3 with nurse 2, and
			// innerant gets queener.
			string[,] groups = { { "nurse", "nurse" }, { "nurse 1", "nurse2" }, { "nurse 2", "nurse3" }, { "nurse 3", "nurse4" }, { "nurse 4", "nurse3" }, { "innerant", "queener" } };
			for (int i = 0; i < groups.GetLength(0); i++)
			{
				// The six ants stand 10 apart from x 500, all tagged innerant: row 2, nurse 2, is
				// at 520,0,0 with anttype nurse3.
				GameObject nurse = Solid(groups[i, 0], 500 + 10 * i, 0, 0, 1, "innerant");
				Make("ant", parent: nurse).AddComponent<SkinnedMeshRenderer>();
				nurse.AddComponent<Animation>();
				Agent(nurse, 5);
				InnerAntBrain brain = nurse.AddComponent<InnerAntBrain>();
				brain.terrain = terrain;
				brain.anttype = groups[i, 1];
			}
			// The nest queen has no collider, unlike the colony's queen.
			GameObject queen = Make("queen", 146, 5, 96);
			queen.AddComponent<Animation>();
			Agent(queen, 2);
			queen.AddComponent<QueenBrain>().terrain = terrain;
			Make("ColonieManager").AddComponent<ColonieManagerInnwe>();
		}

		static void TerrainArea()
		{
			Ground("Terrain area");
			// The terrain's edges: the ants turn when they touch one.
			Solid("Terrain", -1000, 0, 23, 1000);
			Solid("Terrain", 1047, 0, 23, 1000);
			Solid("Terrain", 23, 0, -1000, 1000);
			Solid("Terrain", 23, 0, 1046, 1000);
			// The ant prefab starts 6 above the ground at x 20, z 20, the same x and z as Car and
			// Pivot.
			GameObject ant = Solid("ant prefab", 20, 6, 20, 0.5f);
			ant.AddComponent<Rigidbody>();
			ant.AddComponent<AntBehaviour>();
			Make("ColonieManager").AddComponent<ColonieManager>();
			GameObject car = Make("Car", 20, 0, 20);
			car.AddComponent<CharacterController>();
			car.AddComponent<CarMove>();
			GameObject pivot = Make("Pivot", 20, 0, 20);
			// DemoCamera sits 10 above the pivot and 20 behind it in z, and the pivot is at the
			// car's start position.
			Make("DemoCamera", 20, 10, 0).AddComponent<DemoCamera>().rotatePivot = pivot;
		}
	}
}
