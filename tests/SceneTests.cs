/*
 * Runs whole scenes through a Game harness and checks what happens. Each test creates a Game in a
 * using statement, sends it text commands such as put, wait, scene, touch, axis and click through
 * Run, then reads the result through Engine.activeScene, Engine.All, Obj and Get. PlayerPrefs
 * values are set before the scene command, so they are already in place when the scene loads. Run
 * returns a log string that a test can search for messages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ThePlayerEntersTheNestAndLeavesItForTheTerrainAreaWithAnAd()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("put player 800 0 45", "wait 0.05");
		Assert.Equal("antnest", Engine.activeScene);
		g.Run("wait 0.05");
		// Only the log from this Run call is searched, so the ad message must come out during this
		// move and wait.
		string log = g.Run("put player 10 0 10", "wait 0.05");
		Assert.Equal("terrainarea", Engine.activeScene);
		Assert.Contains("Ad shown", log);
	}

	[Fact]
	public void NestGroupsFollowTheMultiPreferenceAndKeepTheirChambers()
	{
		using Game g = new Game();
		// With multi at 0.05 the nest must hold 23 clones (5 + 4 + 2 + 2 + 5 + 5). Only 13 of them
		// are checked by type below.
		PlayerPrefs.SetFloat("multi", 0.05f);
		g.Run("scene antnest", "wait 0.1");
		InnerAntBrain[] ants = Engine.All.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.GetComponent<InnerAntBrain>()).ToArray();
		Assert.Equal(5 + 4 + 2 + 2 + 5 + 5, ants.Length);
		Assert.Equal(2, ants.Count(a => a.anttype == "nurse"));
		Assert.Equal(2, ants.Count(a => a.anttype == "nurse2"));
		Assert.Equal(5, ants.Count(a => a.anttype == "nurse4"));
		Assert.Equal(4, ants.Count(a => a.anttype == "queener"));
		InnerAntBrain nurse = ants.First(a => a.anttype == "nurse");
		Assert.True(Vector3.Distance(nurse.transform.position, new Vector3(224, 10, 458)) <= 43);
		// After 20 seconds the nurse must keep its type, and its destination must stay within 57
		// of its chamber point.
		g.Run("wait 20");
		Assert.Equal("nurse", nurse.anttype);
		Assert.True(Vector3.Distance(nurse.GetComponent<UnityEngine.AI.NavMeshAgent>().destination, new Vector3(223, 10, 459)) <= 57);
	}

	[Fact]
	public void NestAntsRestAndCarryEggsAndTheQueenRests()
	{
		using Game g = new Game();
		g.Run("scene antnest", "wait 0.1");
		InnerAntBrain ant = g.Get<InnerAntBrain>("nurse");
		Transform egg = g.Obj("egg").transform;
		Vector3 laid = egg.position;
		// Moves the nurse back and forth between z 131 and z 100, at most 40 times, and stops as
		// soon as the egg leaves the spot where it was laid.
		for (int i = 0; i < 40 && egg.position == laid; i++)
			g.Run("put nurse 146 0 " + (i % 2 == 0 ? 131 : 100), "wait 0.05");
		g.Run("put nurse 300 0 300", "wait 0.05");
		Assert.True(Vector3.Distance(g.Obj("egg").transform.position, new Vector3(300, 0, 300)) < 3);
		Assert.Equal("idle1", g.Get<Animation>("queen").clip);
		Assert.Equal(new Vector3(146, 5, 96), g.Obj("queen").transform.position);
		UnityEngine.AI.NavMeshAgent agent = g.Get<UnityEngine.AI.NavMeshAgent>("nurse 1");
		// Puts nurse 1 on its destination each step, at most 20 times, until its agent stops.
		// After that it must be invoking wait.
		for (int i = 0; i < 20 && !agent.isStopped; i++)
		{
			g.Obj("nurse 1").transform.position = agent.destination;
			g.Run("wait 0.05");
		}
		Assert.True(g.Get<InnerAntBrain>("nurse 1").IsInvoking("wait"));
		g.Run("wait 0.1");
		Assert.Equal("idle2", g.Get<Animation>("nurse 1").clip);
		// After 15 seconds the agent must be moving again. The queen must have left 146 5 96 but
		// stay within 15 of 146 10 96.
		g.Run("wait 15");
		Assert.False(agent.isStopped);
		Vector3 queen = g.Obj("queen").transform.position;
		Assert.True(Vector3.Distance(queen, new Vector3(146, 5, 96)) > 1);
		Assert.True(Vector3.Distance(queen, new Vector3(146, 10, 96)) < 15);

		// When nurse 2 lands exactly on its destination it must not turn: the dot product of its
		// old and new forward vectors must stay above 0.999.
		Transform still = g.Obj("nurse 2").transform;
		Vector3 heading = still.forward;
		still.position = still.GetComponent<UnityEngine.AI.NavMeshAgent>().destination;
		g.Run("wait 0.05");
		Assert.True(Vector3.Dot(heading, still.forward) > 0.999f);
	}

	[Fact]
	public void AntWavesAreAddedEveryTenSecondsUpToMaxAndWalkAwayFromTheEdge()
	{
		using Game g = new Game();
		// With max at 0.05 there are 5 ants at the start and 10 after 10 seconds. After 60 seconds
		// there are 25, not the 35 that a wave of 5 every 10 seconds would give.
		PlayerPrefs.SetFloat("max", 0.05f);
		g.Run("scene terrainarea", "wait 0.05");
		Assert.Equal(5, Engine.All.Count(o => o.name == "ant prefab(Clone)"));
		g.Run("wait 10");
		Assert.Equal(10, Engine.All.Count(o => o.name == "ant prefab(Clone)"));
		g.Run("wait 50");
		Assert.Equal(25, Engine.All.Count(o => o.name == "ant prefab(Clone)"));

		using Game h = new Game();
		// A second Game puts one ant near the edge. With identity rotation it must move more than
		// 4 units toward negative z in one second, and after it is moved to z 1 its forward.z must
		// drop below 0.9.
		h.Run("scene terrainarea", "put ant_prefab 23 6 23", "wait 0.05");
		Transform ant = h.Obj("ant prefab").transform;
		ant.rotation = Quaternion.identity;
		Vector3 start = ant.position;
		h.Run("wait 1");
		Assert.True(ant.position.z < start.z - 4);
		h.Run("put ant_prefab 23 6 1", "wait 3");
		Assert.True(ant.forward.z < 0.9f);
	}

	[Fact]
	public void SmallPartsDriveOrbitStopAndHint()
	{
		using Game g = new Game();
		g.Run("scene terrainarea", "touch moveJoystick 0 1", "touch steeringWheel 2 0", "wait 1");
		Transform car = g.Obj("Car").transform;
		Assert.True(car.position.x > 20 && car.position.z > 20);
		Assert.True(car.forward.x > 0.3f);
		Vector3 before = car.position;
		// Holding Vertical at -1 and Horizontal at 1 for one second must move the car more than 4
		// units backwards along its own forward axis.
		g.Run("touch moveJoystick 0 0", "touch steeringWheel 0 0", "axis Vertical -1", "axis Horizontal 1", "wait 1", "axis Vertical 0");
		Assert.True(Vector3.Dot(car.position - before, car.forward) < -4);
		Assert.True(car.forward.x > 0.8f);
		Transform camera = g.Obj("DemoCamera").transform;
		Assert.Equal(g.Obj("Pivot").transform, camera.parent);
		Assert.True(Vector3.Distance(camera.position, new Vector3(20, 10, 0)) > 0.5f);
		// The camera must leave 20 10 0 but keep its start distance to the pivot, the square root
		// of 500, about 22.36, to 3 decimal places.
		Assert.Equal(Vector3.Distance(new Vector3(20, 10, 0), new Vector3(20, 0, 20)), Vector3.Distance(camera.position, g.Obj("Pivot").transform.position), 3);

		// IntroAnt must be playing at 0.7 seconds and stopped by 0.9.
		g.Run("scene antterrain", "wait 0.7");
		Assert.True(g.Get<Animation>("IntroAnt").isPlaying);
		g.Run("wait 0.2");
		Assert.False(g.Get<Animation>("IntroAnt").isPlaying);
		g.Run("click HintText showText Hello");
		Assert.Equal("Hello", g.Get<Text>("HintText").text);
	}

	[Fact]
	public void MinimapPartsGiveTheRadiusTurnTheArrowAndHoldTheMarkerRect()
	{
		using Game g = new Game();
		g.Colony();
		g.Get<RectTransform>("InnerMap").sizeDelta = new Vector2(200, 100);
		// A 200 by 100 rect must give a radius of 50, which is half of 100.
		Assert.Equal(50, g.Get<InnerMap>("InnerMap").getMapRadius());
		Quaternion turn = Quaternion.AngleAxis(90, Vector3.forward);
		g.Get<MapArrow>("MapArrow").rotate(turn);
		Assert.Equal(turn, g.Obj("MapArrow").transform.rotation);
		Assert.Equal(g.Get<RectTransform>("MarkerGroup"), g.Get<MarkerGroup>("MarkerGroup").MarkerGroupRect);
		Assert.NotNull(g.Get<MarkerGroup>("MarkerGroup").MarkerGroupRect);
	}
}
