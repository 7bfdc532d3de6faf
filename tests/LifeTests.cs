/*
 * Checks the colony's creatures over simulated time: soldiers and nurses carrying food and larvae,
 * the queen's eggs and death, growth from egg to spider, insects fighting, the honey source
 * running out and marks expiring. Each test places objects with put commands and sets a field
 * directly where reaching a state by play would be slow. It then lets whole seconds pass with wait
 * before reading mode numbers, positions and texts. Several tests give a soldier a huge enegy, so
 * the tired branch does not cut into the route being checked; that branch, tested on its own,
 * answers an enegy of 0 with mode 100.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LifeTests
{
	[Fact]
	public void ASoldierCarriesSugarToTheFoodChamberMarkingTheWayAndWalksBackByTheMarkers()
	{
		using Game g = new Game();
		g.Colony();
		AntBrain soldier = g.Get<AntBrain>("antpre");
		// The FoodChamber is moved to 650,0,300 so the carried sugar has a known drop point, and
		// the soldier is put beside the honey at 650,0,94.
		g.Run("wait 1.1", "put FoodChamber 650 0 300", "put antpre 650 0 96", "wait 0.05");
		soldier.enegy = 100000;
		Assert.Equal(2, soldier.mode);
		// After 2.6 seconds one take has landed: carbon is 10, the Honey scale is down to 9.5, and
		// the soldier has a sugar cube child tagged zuckerM.
		g.Run("wait 2.6");
		Assert.Equal(10, g.Get<Colony>("Colony").carbon);
		Assert.Equal(9.5f, g.Obj("Honey").transform.localScale.x);
		Assert.Equal("zuckerM", Game.Child(soldier.gameObject, "zucarcube(Clone)").tag);
		g.Run("wait 5");
		Assert.Equal(4, soldier.mode);
		Assert.NotNull(g.Obj("Pheromon(Clone)"));
		// By mode 334 the cube is unparented, tagged zuckercube again and lies within 15 units of
		// the moved FoodChamber. Modes 344 and then 1 follow at the listed waits.
		g.Run("wait 20");
		Assert.Equal(334, soldier.mode);
		GameObject cube = g.Obj("zucarcube(Clone)");
		Assert.Null(cube.transform.parent);
		Assert.Equal("zuckercube", cube.tag);
		Assert.True(Vector3.Distance(cube.transform.position, new Vector3(650, 0, 300)) < 15);
		g.Run("wait 40");
		Assert.Equal(344, soldier.mode);
		g.Run("wait 25");
		Assert.Equal(1, soldier.mode);
	}

	[Fact]
	public void ATiredSoldierGoesHomeAndComesBackRested()
	{
		using Game g = new Game();
		g.Colony();
		AntBrain soldier = g.Get<AntBrain>("antpre");
		g.Run("wait 1.1", "put antpre 758 0 120");
		// With enegy 0 the soldier switches to mode 100 within one step. Five seconds later enegy
		// is back to 500 and the mode is back to 1.
		soldier.enegy = 0;
		g.Run("wait 0.05");
		Assert.Equal(100, soldier.mode);
		g.Run("wait 5");
		Assert.Equal(500, soldier.enegy, 0);
		Assert.Equal(1, soldier.mode);
	}

	[Fact]
	public void SoldiersFollowTrailsAttackLiveInsectsAndCarryDeadOnesAsProtein()
	{
		using Game g = new Game();
		g.Colony();
		AntBrain soldier = g.Get<AntBrain>("antpre");
		// The player lays a mark at the honey spot and leaves. The soldier is then put on the mark
		// and moved off, and it still heads for the Honey in mode 5.
		g.Run("wait 1.1", "put player 650 0 94", "wait 0.05", "click player setPheromon", "put player 700 0 100");
		GameObject mark = g.Obj("Pheromon(Clone)");
		g.Run("put antpre 650 0 94", "wait 0.05", "put antpre 620 0 300", "wait 0.05");
		Assert.Equal(5, soldier.mode);
		Assert.Equal(g.Obj("Honey").transform.position, soldier.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);

		using Game h = new Game();
		h.Colony();
		soldier = h.Get<AntBrain>("antpre");
		insectAI spider = h.Get<insectAI>("Recluse Spider");
		h.Run("wait 1.1");
		soldier.enegy = 100000;
		Vector3 at = spider.transform.position;
		// Put 3 units from the spider, the soldier turns to mode 6, and the spider is down to 80
		// health after one 0.05-second step.
		h.Run("put antpre " + at.x + " 0 " + (at.z - 3), "wait 0.05");
		Assert.Equal(6, soldier.mode);
		Assert.Equal(80, spider.health);
		spider.health = 0;
		h.Run("wait 0.5");
		Assert.True(spider.isdead);
		Assert.Equal(1, soldier.mode);
		at = spider.transform.position;
		// Moving the ant to the origin first means the second put starts a fresh touch of the
		// body. 2.6 seconds later protien is 10 and the ant carries a spiderobj clone tagged
		// spiderM.
		h.Run("put antpre 0 0 0", "wait 0.05", "put antpre " + at.x + " 0 " + (at.z - 3), "wait 2.6");
		Assert.Equal(10, h.Get<Colony>("Colony").protien);
		Assert.Equal("spiderM", Game.Child(soldier.gameObject, "spiderobj(Clone)").tag);
	}

	[Fact]
	public void ASoldierTouchingTheBerryCarriesItToTheProteinChamber()
	{
		using Game g = new Game();
		g.Colony();
		AntBrain soldier = g.Get<AntBrain>("antpre");
		// At 600,0,58 the soldier touches the berry and takes mode 44. Forty seconds later the
		// berry lies unparented within 15 units of 760,0,130, the spot the larva-carrying nurse
		// below also uses.
		g.Run("wait 1.1", "put antpre 600 0 58", "wait 0.05");
		soldier.enegy = 100000;
		Assert.Equal(44, soldier.mode);
		g.Run("wait 40");
		Assert.Equal(1, soldier.mode);
		Assert.Null(g.Obj("berry").transform.parent);
		Assert.True(Vector3.Distance(g.Obj("berry").transform.position, new Vector3(760, 0, 130)) < 15);
	}

	[Fact]
	public void NursesWalkToOpenChambersAndCarrySugarFromTheFoodChamberToTheQueen()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 0.05", "click Admanager loadAddforaNewAnt", "wait 0.05");
		AntBrain nurse = g.Ants("nurse").Single();
		// With the default kammer flags the new nurse heads for a point in x 680–740, z 186–226.
		// The next test changes the flags, and the goal moves.
		Vector3 goal = nurse.GetComponent<UnityEngine.AI.NavMeshAgent>().destination;
		Assert.InRange(goal.x, 680, 740);
		Assert.InRange(goal.z, 186, 226);

		g.Run("wait 1.1");
		// setFeedQueen is called directly, then the cube is put where the nurse stands and the
		// player is sent away, so the nurse picks it up and the player does not.
		nurse.setFeedQueen();
		Vector3 at = nurse.transform.position;
		g.Run("put zucarcube " + at.x + " " + at.y + " " + at.z, "put player 0 0 0", "wait 0.05");
		Assert.Equal(nurse.transform, g.Obj("zucarcube").transform.parent);
		g.Run("wait 60");
		Assert.Equal(1, nurse.mode);
		GameObject cube = g.Obj("zucarcube");
		Assert.Null(cube.transform.parent);
		// Within 60 seconds the cube is set down within 10 units of 740,0,164, near the queen's
		// saved spot of 740,0,160, and the nurse keeps walking afterwards.
		Assert.True(Vector3.Distance(cube.transform.position, new Vector3(740, 0, 164)) < 10);
		at = nurse.transform.position;
		g.Run("wait 1");
		Assert.NotEqual(at, nurse.transform.position);
	}

	[Fact]
	public void ANursePicksOnlyAnOpenChamber()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 0.05");
		bool[] kammer = g.Get<Colony>("Colony").kammer;
		// Closing kammer 0 and 1 and opening 7 moves the goal to x 820–860 at height 6.
		kammer[0] = kammer[1] = false;
		kammer[7] = true;
		g.Run("click Admanager loadAddforaNewAnt", "wait 0.05");
		Vector3 goal = g.Ants("nurse").Single().GetComponent<UnityEngine.AI.NavMeshAgent>().destination;
		Assert.InRange(goal.x, 820, 860);
		Assert.Equal(6, goal.y);
	}

	[Fact]
	public void ANurseFeedsTheQueenSugarAndALarvaProteinByTouch()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 0.05", "click Admanager loadAddforaNewAnt", "wait 1.1");
		AntBrain nurse = g.Ants("nurse").Single();
		nurse.setFeedQueen();
		// Everything meets at 300,0,300: the cube and the nurse first, then the queen, who takes
		// the cube (destroying it) and ends with food 120.
		g.Run("put zucarcube 300 0 300", "put " + nurse.name + " 300 0 300", "wait 0.05", "put queen 300 0 300", "wait 0.05");
		Assert.Null(g.Obj("zucarcube"));
		Assert.Equal(120, g.Get<queen_KI>("queen").food);

		GameObject larva = Object.Instantiate(g.Obj("larva"), new Vector3(300, 0, 500), Quaternion.identity);
		larva.GetComponent<larvae>().prefab = false;
		// Mode 9 is the value clicktoFeedQueen leaves on a nurse in PlayerTests. With it, the
		// nurse takes the spiderobj at 300,0,400 and, at the larva, raises its protein to 50.
		nurse.mode = 9;
		g.Run("put spiderobj 300 0 400", "put " + nurse.name + " 300 0 400", "wait 0.05", "put " + nurse.name + " 300 0 500", "wait 0.05");
		Assert.Equal(50, larva.GetComponent<larvae>().protein);
	}

	[Fact]
	public void InABigColonyANewLarvaIsCarriedByANurse()
	{
		using Game g = new Game();
		g.NewColony();
		g.Run("wait 1.1");
		// A NummberofAnts of 60 makes a new larva call a nurse in mode 14, with larvaPos at the
		// larva. After 40 seconds the larva lies within 10 units of 760,0,130.
		g.Get<Colony>("Colony").NummberofAnts = 60;
		GameObject larva = Object.Instantiate(g.Obj("larva"), new Vector3(740, 0, 100), Quaternion.identity);
		larva.GetComponent<larvae>().prefab = false;
		g.Run("wait 0.05");
		AntBrain nurse = g.Ants("nurse").Single(a => a.mode == 14);
		Assert.Equal(new Vector3(740, 0, 100), nurse.larvaPos);
		g.Run("wait 40");
		Assert.NotEqual(14, nurse.mode);
		Assert.True(Vector3.Distance(larva.transform.position, new Vector3(760, 0, 130)) < 10);

		using Game h = new Game();
		h.Colony();
		// Colony() alone generates no nurses, so the same setup here has none to send. The step
		// must still finish within 10 seconds, or Wait returns false and the assert fails.
		h.Get<Colony>("Colony").NummberofAnts = 60;
		Object.Instantiate(h.Obj("larva"), new Vector3(740, 0, 100), Quaternion.identity).GetComponent<larvae>().prefab = false;
		Assert.True(Task.Run(() => h.Run("wait 0.05")).Wait(10000));
	}

	[Fact]
	public void TheQueenLaysEggsStarvesDiesAndRevives()
	{
		using Game g = new Game();
		g.Colony();
		queen_KI queen = g.Get<queen_KI>("queen");
		// Turned by 90 degrees, the queen faces +x. After 10.1 seconds she still does, her food
		// reads 90, and an egg clone exists.
		g.Obj("queen").transform.rotation = Quaternion.Euler(0, 90, 0);
		g.Run("wait 10.1");
		Assert.True(g.Obj("queen").transform.forward.x > 0.99f);
		Assert.Equal(90, queen.food);
		Assert.NotNull(g.Obj("egg(Clone)"));
		Assert.Equal("Food: 90% Water: 100 %", g.Get<TextMesh>("TextQueen").text);
		// food 20 with heleath 30 brings death within 0.2 seconds. Two seconds later she revives
		// with food 50, heleath 100 and mode 1.
		queen.food = 20;
		queen.heleath = 30;
		g.Run("wait 0.2");
		Assert.True(g.Obj("Image_died").activeSelf);
		Assert.Equal("death", g.Get<Animation>("queen").clip);
		Assert.Equal("The queen died!", g.Get<Text>("HintText").text);
		g.Run("wait 2");
		Assert.Equal(50, queen.food);
		Assert.Equal(100, queen.heleath);
		Assert.Equal(1, queen.mode);
		// After 290 seconds water is 90. Food 20 then costs 30 heleath in 0.2 seconds, taking it
		// from 100 down to 70.
		g.Run("wait 290");
		Assert.Equal(90, queen.water);
		queen.food = 20;
		g.Run("wait 0.2");
		Assert.Equal(70, queen.heleath);
		queen.heleath = 0;
		// The hint is cleared so that the second death message has to be written again rather than
		// being left over from the first death.
		g.Get<Text>("HintText").text = "";
		g.Run("wait 0.2");
		Assert.Equal("The queen died!", g.Get<Text>("HintText").text);
		g.Run("wait 2");
		Assert.Equal(100, queen.heleath);
	}

	[Fact]
	public void AnEggHatchesIntoALarvaThatGrowsIntoADollAndThenASpider()
	{
		using Game g = new Game();
		g.Colony();
		// The queen is switched off before the long waits, so she is not running while the placed
		// egg is followed.
		g.Obj("queen").SetActive(false);
		egg laid = Object.Instantiate(g.Obj("egg"), new Vector3(100, 0, 900), Quaternion.identity).GetComponent<egg>();
		laid.prefab = false;
		// The egg still exists at 119 seconds and is gone at 121.5, replaced by a larva clone. The
		// larva is then read at 162.5 seconds (protein 50, scale 1.1), 202.5 (scale 1.7), 233.5
		// (doll) and 353.5 (gone).
		g.Run("wait 119");
		Assert.True(laid);
		g.Run("wait 2.5");
		Assert.False(laid);
		larvae larva = g.Get<larvae>("larva(Clone)");
		Assert.StartsWith("New larvaes!", g.Get<Text>("HintText").text);
		g.Run("wait 41");
		Assert.Equal(50, larva.protein);
		Assert.Equal(1.1f, larva.transform.localScale.x);
		Assert.Equal("50/100 % Protein", Game.Child(larva.gameObject, "TextLarva").GetComponent<TextMesh>().text);
		g.Run("wait 40");
		Assert.Equal(1.7f, larva.transform.localScale.x);
		g.Run("wait 31");
		Assert.True(larva.puppy);
		Assert.Equal("A larva evolved to a doll!", g.Get<Text>("HintText").text);
		// The doll is replaced by a Recluse Spider clone that is not isagressiv, and NummberofAnts
		// counts it as 1.
		g.Run("wait 120");
		Assert.False(larva);
		Assert.False(g.Get<insectAI>("Recluse Spider(Clone)").isagressiv);
		Assert.Equal(1, g.Get<Colony>("Colony").NummberofAnts);
	}

	[Fact]
	public void ASpiderWandersAttacksThePlayerDiesAndIsEatenAway()
	{
		using Game g = new Game();
		g.Colony();
		insectAI spider = g.Get<insectAI>("Recluse Spider");
		g.Run("wait 1");
		Assert.NotEqual(new Vector3(300, 0, 300), spider.transform.position);
		UnityEngine.AI.NavMeshAgent agent = spider.GetComponent<UnityEngine.AI.NavMeshAgent>();
		Vector3 reached = agent.destination;
		spider.transform.position = reached;
		g.Run("wait 0.05");
		Vector3 next = agent.destination;
		Assert.NotEqual(reached, next);
		g.Run("wait 1");
		Assert.Equal(next, agent.destination);
		// put names the spider with an underscore in place of the space. At 700,0,105 it stands 5
		// units from the player's spot of 700,0,100 and targets the player in mode 1.
		g.Run("put Recluse_Spider 700 0 105", "wait 0.05");
		Assert.Equal(1, spider.mode);
		Assert.Equal(g.Obj("player"), spider.targetObject);
		float health = g.Get<FirstPersonExample>("player").helath;
		g.Run("wait 4.1");
		// 4.1 seconds of contact take 5 health off the player, and moving the player away returns
		// the spider to mode 0.
		Assert.Equal(health - 5, g.Get<FirstPersonExample>("player").helath, 0);
		g.Run("put player 700 0 300", "wait 0.05");
		Assert.Equal(0, spider.mode);

		spider.health = 0;
		g.Run("wait 0.3");
		Assert.Equal(3, spider.mode);
		Assert.True(spider.isdead);
		// foodsize 1 leaves one bite of the dead spider. Touching anew at 700,0,305, next to the
		// player at 700,0,300, removes the spider object.
		spider.foodsize = 1;
		g.Run("put Recluse_Spider 0 0 0", "wait 0.05", "put Recluse_Spider 700 0 305", "wait 0.1");
		Assert.Null(g.Obj("Recluse Spider"));
	}

	[Fact]
	public void InsectsOfEachKindWalkAttackWhatTheyTouchAndDie()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("wait 0.5");
		Assert.Equal("mantis_walk", Game.Child(g.Obj("Praying Mantis"), "Insect Praying Mantis FBX").GetComponent<Animation>().clip);
		Assert.Equal("scorpion_walk", Game.Child(g.Obj("Scorpion"), "Insect Scorpion FBX").GetComponent<Animation>().clip);
		Vector3 ant = g.Obj("antpre").transform.position;
		// The mantis is put next to the player and the scorpion 2 units from antpre. Each takes
		// what it touches as its target, and the mantis changes to its attack clip.
		g.Run("put Praying_Mantis 700 0 105", "put Scorpion " + ant.x + " 0 " + (ant.z - 2), "wait 0.1");
		Insectbehavoru mantis = g.Get<Insectbehavoru>("Praying Mantis");
		Assert.Equal(4, mantis.healt);
		Assert.Equal(g.Obj("player"), mantis.target);
		Assert.Equal("mantis_attack", Game.Child(g.Obj("Praying Mantis"), "Insect Praying Mantis FBX").GetComponent<Animation>().clip);
		Assert.Equal(g.Obj("antpre"), g.Get<Insectbehavoru>("Scorpion").target);
		// By 10.5 seconds the mantis healt has fallen from 4 to 0, and 0.6 seconds later the
		// object is gone, while the scorpion still shows a health of 4.
		g.Run("wait 10.5");
		Assert.Equal(0, mantis.healt);
		g.Run("wait 0.6");
		Assert.Null(g.Obj("Praying Mantis"));
		Assert.Equal("Heatlh: 4", Game.Child(g.Obj("Scorpion"), "Helathtxt").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void AUsedUpHoneySourceMovesAwayAndANewOneAppears()
	{
		using Game g = new Game();
		g.Colony();
		// A scale of 4 counts as used up: within 0.1 seconds the Honey moves to 0,-15,0 and
		// exactly one honeyberg clone appears at x 500–999, y -1. Game's fixed random seed keeps
		// the spot repeatable.
		g.Obj("Honey").transform.localScale = new Vector3(4, 4, 4);
		g.Run("wait 0.1");
		Assert.Equal(new Vector3(0, -15, 0), g.Obj("Honey").transform.position);
		Vector3 fresh = g.Obj("honeyberg(Clone)").transform.position;
		Assert.InRange(fresh.x, 500, 999);
		Assert.Equal(-1, fresh.y);
		Assert.Single(Engine.All, o => o.name == "honeyberg(Clone)");
	}

	[Fact]
	public void MarksExpireTwentyAndFiveSecondsAfterTheyAreSet()
	{
		using Game g = new Game();
		g.Colony();
		// Clones of both mark templates are set non-prefab so they run their timers. The B mark is
		// gone by 5.2 seconds and the other by 20.2, while both templates stay.
		Object.Instantiate(g.Obj("Pheromon")).GetComponent<PheromonBehaviour>().isprefab = false;
		Object.Instantiate(g.Obj("PheromonB")).GetComponent<PheromonBehaviourB>().isprefab = false;
		g.Run("wait 5.2");
		Assert.Null(g.Obj("PheromonB(Clone)"));
		Assert.NotNull(g.Obj("Pheromon(Clone)"));
		g.Run("wait 15");
		Assert.Null(g.Obj("Pheromon(Clone)"));
		Assert.NotNull(g.Obj("Pheromon"));
		Assert.NotNull(g.Obj("PheromonB"));
	}
}
