/*
 * Plays the player character through touch controls and button methods: walking, food and health,
 * carrying sugar, berries, prey and stones, feeding the queen and larvae, laying eggs, trails,
 * chambers, followers and cameras. The Player and Carried helpers read the player's component and
 * what it holds as a direct child. Positions are chosen against fixed spots used across tests: the
 * player starts at 700,0,100, the honey is touched at 650,0,94 and the queen at 740,0,154.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	static FirstPersonExample Player(Game g) { return g.Get<FirstPersonExample>("player"); }

	static Transform Carried(Game g, string name) { return Game.Child(g.Obj("player"), name); }

	[Fact]
	public void TheJoystickWalksAndTheTouchpadTurns()
	{
		using Game g = new Game();
		g.Colony();
		// Joystick 0 1 walks along +z only: after 1 second z is past 104 and x is still 700, with
		// the walk clip and step sound on.
		g.Run("touch Joystick 0 1", "wait 1");
		Vector3 p = g.Obj("player").transform.position;
		Assert.True(p.z > 104 && p.x == 700);
		Assert.Equal("recluse_spider_walk", g.Get<Animation>("antplayer").clip);
		Assert.False(g.Get<AudioSource>("step").mute);
		// Releasing the joystick stops the walk sound and clip, and a short touchpad push to the
		// right turns the player so its forward has a positive x.
		g.Run("touch Joystick 0 0", "touch Touchpad 1 0", "wait 0.05", "touch Touchpad 0 0", "wait 0.05");
		Assert.Equal("recluse_spider_idle", g.Get<Animation>("antplayer").clip);
		Assert.True(g.Get<AudioSource>("step").mute);
		Assert.True(g.Obj("player").transform.forward.x > 0.1f);
		Assert.Contains("sd", g.Run("key LeftShift down", "wait 0.05", "key LeftShift up", "wait 0.05"));
	}

	[Fact]
	public void FoodAndHealthDrainUntilTheDeathScreenAndRespawnRestores()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 10");
		FirstPersonExample player = Player(g);
		// After 10 seconds food is 97 and health 99.7, and the food bar shows 0.97, the food of 97
		// divided by 100.
		Assert.Equal(97, player.food, 1);
		Assert.Equal(99.7f, player.helath, 1);
		Assert.Equal(0.97f, g.Get<GuiProgressBarUI>("fill_food").Value, 2);
		// food 20 with helath 2.5 brings the death screen within a second. Respawn puts the player
		// back at 700,0,100, and a second later health reads 99.97.
		player.food = 20;
		player.helath = 2.5f;
		g.Run("wait 1");
		Assert.True(g.Obj("Image_died").activeSelf);
		g.Run("put player 100 0 100", "click player respawn");
		Assert.False(g.Obj("Image_died").activeSelf);
		Assert.Equal(new Vector3(700, 0, 100), g.Obj("player").transform.position);
		g.Run("wait 1");
		Assert.Equal(99.97f, player.helath, 2);
	}

	[Fact]
	public void SugarIsCollectedAtASourceAndCubesAreGrabbedAndDropped()
	{
		using Game g = new Game();
		g.Colony();
		// Standing at the honey for 4.9 seconds gives nothing yet. By 5.1 seconds a sugar cube is
		// held, and a release drops it within 1.1 seconds.
		g.Run("put player 650 0 94", "wait 4.9");
		Assert.Null(Carried(g, "zucarcube(Clone)"));
		Assert.True(g.Get<Image>("btnPh").enabled);
		g.Run("wait 0.2");
		Assert.NotNull(Carried(g, "zucarcube(Clone)"));
		g.Run("click player releaseManidbula", "wait 1.1");
		Assert.Null(Carried(g, "zucarcube(Clone)"));

		g.Run("put player 600 0 56", "wait 0.05");
		Assert.True(g.Get<Button>("buttonget").enabled);
		// The same release method grabs the berry in reach, making it kinematic and hiding
		// buttonget. A second press drops it with its collider on again.
		g.Run("click player releaseManidbula");
		Assert.NotNull(Carried(g, "berry"));
		Assert.True(g.Get<Rigidbody>("berry").isKinematic);
		Assert.False(g.Get<Button>("buttonget").enabled);
		g.Run("click player releaseManidbula");
		Assert.Null(g.Obj("berry").transform.parent);
		Assert.True(g.Get<Collider>("berry").enabled);
		// Walking from 600,0,56 to 600,0,45 leaves the berry's reach, so buttonget turns off.
		g.Run("put berry 600 0 60", "put player 600 0 56", "wait 0.05", "put player 600 0 45", "wait 0.05");
		Assert.False(g.Get<Button>("buttonget").enabled);

		using Game h = new Game();
		h.NewColony();
		Transform berry = h.Obj("berry(Clone)").transform;
		// A generated berry clone has settled to y 0 after 3 seconds. The player is put 3 units
		// short, steps forward for 0.1 seconds and grabs it.
		h.Run("wait 3");
		Assert.Equal(0, berry.position.y);
		h.Run("put player " + berry.position.x + " 0 " + (berry.position.z - 3), "touch Joystick 0 1", "wait 0.1", "touch Joystick 0 0", "click player releaseManidbula");
		Assert.Equal(h.Obj("player").transform, berry.parent);
	}

	[Fact]
	public void CarriedSugarFeedsTheQueenAndProteinFeedsALarva()
	{
		using Game g = new Game();
		g.Colony();
		// 5.1 seconds at the honey fetch a cube, and at 740,0,154 the queen takes it: food 120,
		// shown as 1.2 on enom2. Her status label hides after 4.1 seconds.
		g.Run("put player 650 0 94", "wait 5.1", "put player 740 0 154", "wait 0.05");
		queen_KI queen = g.Get<queen_KI>("queen");
		Assert.Equal(120, queen.food);
		Assert.Equal(1.2f, g.Get<GuiProgressBarUI>("enom2").Value);
		Assert.True(g.Obj("animalstatus").activeSelf);
		Assert.Equal("Queen", g.Get<Text>("animalstatus").text);
		g.Run("wait 4.1");
		Assert.False(g.Obj("animalstatus").activeSelf);

		GameObject larva = Object.Instantiate(g.Obj("larva"), new Vector3(600, 0, 300), Quaternion.identity);
		larva.GetComponent<larvae>().prefab = false;
		// The spiderobj is grabbed by name. Touching the larva gives it 50 protein and destroys
		// the spiderobj, and a second touch after leaving shows 0.5 on enom.
		g.Run("put spiderobj 650 0 300", "put player 650 0 295", "wait 0.05", "click player releaseManidbula", "wait 0.2");
		Assert.Equal("spiderobj", Carried(g, "spiderobj").name);
		g.Run("put player 600 0 296", "wait 0.05");
		Assert.Equal(50, larva.GetComponent<larvae>().protein);
		Assert.Null(g.Obj("spiderobj"));
		g.Run("put player 0 0 0", "wait 0.05", "put player 600 0 296", "wait 0.05");
		Assert.Equal(0.5f, g.Get<GuiProgressBarUI>("enom").Value);
	}

	[Fact]
	public void TouchingASpiderHurtsAndStrikesWoundItUntilItIsCarriedOffDead()
	{
		using Game g = new Game();
		g.Colony();
		insectAI spider = g.Get<insectAI>("Recluse Spider");
		g.Run("wait 0.05");
		Vector3 at = spider.transform.position;
		// Standing 6 units from the spider, the player touches it, losing 5 health and showing the
		// enemy panel. One strike then brings the spider to 95, shown as 0.95 on its bar.
		g.Run("put player " + at.x + " 0 " + (at.z - 6), "wait 0.05");
		Assert.Equal(95, Player(g).helath, 0);
		Assert.True(g.Obj("enemy_txt").activeSelf);
		Assert.Equal("Recluse Spider health:", g.Get<Text>("enemy_info_text").text);
		g.Run("click player releaseManidbula", "wait 0.05");
		Assert.Equal(95, spider.health);
		Assert.Equal(0.95f, g.Get<GuiProgressBarUI>("fill_enemy_health").Value, 3);

		spider.health = 0;
		g.Run("wait 1", "put player 0 0 0", "wait 0.05");
		Assert.True(spider.isdead);
		at = spider.transform.position;
		// After the dead spider is touched anew for 5.1 seconds, a spiderobj clone is carried and
		// TextU names it as larva food.
		g.Run("put player " + at.x + " 0 " + (at.z - 6), "wait 5.1");
		Assert.NotNull(Carried(g, "spiderobj(Clone)"));
		Assert.Equal("Protein: Larva food", g.Get<Text>("TextU").text);
	}

	[Fact]
	public void DiggingARockCarriesAStoneOutAndANurseIsSentToDig()
	{
		using Game g = new Game();
		g.NewColony();
		g.Run("put player 680 0 53", "wait 0.05");
		// Touching Rock1 at 680,0,53 shows its size of 90. After 5.1 seconds a stone is carried
		// and Buttonother is off.
		Assert.Equal(90, g.Get<Rock>("Rock1").size);
		Assert.Equal("Take the dirt out 90/100", g.Get<Text>("TextU").text);
		Assert.True(g.Get<Button>("Buttonother").enabled);
		g.Run("wait 5.1");
		Assert.NotNull(Carried(g, "stone(Clone)"));
		Assert.False(g.Get<Button>("Buttonother").enabled);

		// getAntforGrub sends a nurse of the new colony in mode 11 to 680,0,60, and within 30
		// seconds its digging takes the size from 90 to 80.
		g.Run("click player getAntforGrub", "put player 0 0 0");
		AntBrain nurse = g.Ants("nurse").Single(a => a.mode == 11);
		Assert.Equal(new Vector3(680, 0, 60), nurse.grubPos);
		g.Run("wait 30");
		Assert.Equal(80, g.Get<Rock>("Rock1").size);

		using Game h = new Game();
		h.Colony();
		// Colony() alone has no nurses, and the command must still return within 10 seconds.
		Assert.True(Task.Run(() => h.Run("click player getAntforGrub")).Wait(10000));
	}

	[Fact]
	public void LayingAnEggCostsFoodAndHealth()
	{
		using Game g = new Game();
		g.Colony();
		// A laid egg takes food to 90 and is a live clone. At food 60 a second press lays none,
		// leaving one egg clone.
		g.Run("click player layegg", "wait 0.05");
		Assert.Equal(90, Player(g).food, 0);
		Assert.False(g.Get<egg>("egg(Clone)").prefab);
		Assert.StartsWith("Your spider laied a new eeg", g.Get<Text>("HintText").text);
		Player(g).food = 60;
		g.Run("click player layegg");
		Assert.Single(GameObject.FindGameObjectsWithTag("egg"), e => e.name == "egg(Clone)");
	}

	[Fact]
	public void TrailsLeadToTheMarkedDestinationOrTheTouchedSugar()
	{
		using Game g = new Game();
		g.Colony();
		// The first press at the starting spot lays no mark. After moving 10 units, the next press
		// lays a mark whose target is the start point 700,0,100.
		g.Run("click player setPheromonTo");
		Assert.Null(g.Obj("Pheromon(Clone)"));
		g.Run("put player 710 0 100", "click player setPheromonTo");
		Assert.Equal(new Vector3(700, 0, 100), g.Get<PheromonBehaviour>("Pheromon(Clone)").targetpositon);

		// A mark at the honey plus setAsPhermonDest make the honey the destination, so that mark
		// and the trail mark laid at 600,0,200 both point to Honey. The marks are read in the
		// order FindGameObjectsWithTag returns them.
		g.Run("put player 650 0 94", "wait 0.05", "click player setPheromon", "click player setAsPhermonDest", "put player 600 0 200", "click player setPheromonTrail");
		PheromonBehaviour[] marks = GameObject.FindGameObjectsWithTag("pheromon").Select(m => m.GetComponent<PheromonBehaviour>()).Where(m => !m.isprefab).ToArray();
		Assert.Equal(3, marks.Length);
		Assert.Equal(g.Obj("Honey"), marks[1].tartegeGameObjct);
		Assert.Equal(g.Obj("Honey"), marks[2].tartegeGameObjct);
		Assert.Equal(new Vector3(600, 0, 200), marks[2].transform.position);
	}

	[Fact]
	public void ChambersMoveToThePlayer()
	{
		using Game g = new Game();
		g.Colony();
		// Each of the three chamber commands moves its chamber to the player's position.
		g.Run("put player 10 0 20", "click player setFoodCamber", "click player setProteinCamber", "click player setLarvaCamber");
		foreach (string chamber in new[] { "FoodChamber", "FoodChamberProtein", "LarvaChambre" })
			Assert.Equal(new Vector3(10, 0, 20), g.Obj(chamber).transform.position);
	}

	[Fact]
	public void ANearbyNurseFollowsAndIsSentToFeedTheQueen()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 0.05", "click Admanager loadAddforaNewAnt", "wait 1.1");
		AntBrain nurse = g.Ants("nurse").Single();
		// Standing on the nurse enables btnFollow. After 8 seconds of following, the nurse is in
		// mode 8 within 1 unit of the player, 20 units from where it started.
		g.Run("put player " + nurse.transform.position.x + " 0 " + nurse.transform.position.z, "wait 0.05");
		Assert.True(g.Get<Button>("btnFollow").enabled);
		Vector3 away = nurse.transform.position + new Vector3(0, 0, -20);
		g.Run("click player clicktoFolliw", "put player " + away.x + " 0 " + away.z, "wait 8");
		Assert.Equal(8, nurse.mode);
		Assert.True(Vector3.Distance(nurse.transform.position, g.Obj("player").transform.position) < 1);
		// At the queen, clicktoFolliw ends the follow, and clicktoFeedQueen sets the nurse to mode
		// 9 and the queen to 1. Leaving the nurse turns btnFollow off.
		g.Run("put player 740 0 154", "wait 0.05", "click player clicktoFolliw", "click player clicktoFeedQueen");
		Assert.Equal(9, nurse.mode);
		Assert.Equal(1, g.Get<queen_KI>("queen").mode);
		g.Run("put player 0 0 0", "wait 0.05");
		Assert.False(g.Get<Button>("btnFollow").enabled);
	}

	[Fact]
	public void ANearbySoldierFollows()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 1.1", "put antpre 720 0 100", "put player 720 0 100", "wait 0.05", "click player clicktoFolliw", "put player 720 0 80", "wait 8");
		Assert.Equal(8, g.Get<AntBrain>("antpre").mode);
		Assert.True(Vector3.Distance(g.Obj("antpre").transform.position, g.Obj("player").transform.position) < 1);
	}

	[Fact]
	public void TheQueenFollowsWhenAskedAndStopsWhenAskedAgain()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("put player 740 0 154", "wait 0.05");
		Assert.True(g.Get<Button>("btnFollowqueen").enabled);
		// The queen follows in mode 2 with her walk clip and leaves z 152 behind. A second click
		// stops her in mode 1, and a third sends her more than 5 units further.
		g.Run("click player clicktoFolliw", "put player 740 0 120", "wait 3");
		queen_KI queen = g.Get<queen_KI>("queen");
		Assert.Equal(2, queen.mode);
		Assert.Equal("walk", g.Get<Animation>("queen").clip);
		Assert.True(queen.transform.position.z < 152);
		g.Run("click player clicktoFolliw");
		Assert.Equal(1, queen.mode);
		float z = queen.transform.position.z;
		g.Run("click player clicktoFolliw", "put player 740 0 90", "wait 3");
		Assert.True(queen.transform.position.z < z - 5);
	}

	[Fact]
	public void CamerasSwitchPoseAndFollowThePlayer()
	{
		using Game g = new Game();
		g.Colony();
		Transform camera = g.Obj("Main Camera").transform;
		// setUpadatflag switches the main camera between a world spot of 0,12,-6 and a local
		// 0,5,-10 behind the player.
		g.Run("click player setUpadatflag");
		Assert.Equal(new Vector3(0, 12, -6), camera.position);
		g.Run("click player setUpadatflag");
		Assert.Equal(new Vector3(0, 5, -10), camera.localPosition);
		// CameraUp is enabled 100 units above the player. Once switched off again, it still
		// follows to 600,100,50, the other Camera follows to 600,60,50, and the Arrow points at
		// the player.
		g.Run("click CameraUp changecamer");
		Assert.True(g.Get<Camera>("CameraUp").enabled);
		Assert.Equal(new Vector3(700, 100, 100), g.Obj("CameraUp").transform.position);
		g.Run("click CameraUp changecamer", "put player 600 0 50", "wait 0.05");
		Assert.False(g.Get<Camera>("CameraUp").enabled);
		Assert.Equal(new Vector3(600, 100, 50), g.Obj("CameraUp").transform.position);
		Assert.Equal(new Vector3(600, 60, 50), g.Obj("Camera").transform.position);
		Transform arrow = g.Obj("Arrow").transform;
		Vector3 toPlayer = (g.Obj("player").transform.position - arrow.position).normalized;
		Assert.True(Vector3.Dot(arrow.forward, toPlayer) > 0.999f);
	}
}
