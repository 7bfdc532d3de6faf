/*
 * Checks the start menu: the stored colony size and its one-second delay, the load canvas,
 * graphics settings, error output for unreadable commands, quitting, store links and ads. Commands
 * go through Game.Run, whose return value is the log text each check searches.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ColonySizeIsSavedAndTheColonyOpensASecondLater()
	{
		using Game g = new Game();
		// At 0.9 seconds the menu scene is still open, and by 1.1 the colony scene is. Reload
		// reads the preferences back, showing that 200 was stored, unlike the 100 stored by the
		// colony's own large button.
		g.Run("click Loader colonylarge", "wait 0.9");
		Assert.Equal("uiscene", Engine.activeScene);
		g.Run("wait 0.2");
		Assert.Equal("antterrain", Engine.activeScene);
		PlayerPrefs.Reload();
		Assert.Equal(200, PlayerPrefs.GetInt("colonysize"));
	}

	[Fact]
	public void CheckPathShowsTheLoadCanvasAndOpensTheColony()
	{
		using Game g = new Game();
		g.Run("click Loader checkPAth");
		Assert.True(g.Get<Canvas>("CanvasLoad").enabled);
		Assert.False(g.Get<Canvas>("CanvasSize").enabled);
		g.Run("wait 1.1");
		Assert.Equal("antterrain", Engine.activeScene);
	}

	[Fact]
	public void GraphicsSettingIsSavedAndAppliedWhenTheColonyMenuCloses()
	{
		using Game g = new Game();
		// 200.7 is kept as 200, cut rather than rounded, and the colony then opens with a far clip
		// plane of 400.
		g.Run("slider Slider 200.7", "click Loader loadwithsetting");
		Assert.Equal(200, PlayerPrefs.GetInt("grafik"));
		g.Colony();
		Assert.Equal(400, g.Get<Camera>("Main Camera").farClipPlane);
		// The first change only opens CanvasMenu and leaves 400 in place. The second applies the
		// slider's 100: far clip 150, tree billboards 50 and basemap 100.
		g.Run("slider Slider 100", "click Colony change");
		Assert.True(g.Get<Canvas>("CanvasMenu").enabled);
		Assert.Equal(400, g.Get<Camera>("Main Camera").farClipPlane);
		g.Run("click Colony change");
		Terrain terrain = g.Get<Terrain>("antterain");
		Assert.Equal(150, g.Get<Camera>("Main Camera").farClipPlane);
		Assert.Equal(50, terrain.treeBillboardDistance);
		Assert.Equal(100, terrain.basemapDistance);
	}

	[Fact]
	public void ACommandNamingNoObjectOrMethodPrintsAnErrorAndTheRunGoesOn()
	{
		using Game g = new Game();
		// Each bad command prints its error and the run continues; the last command, checkPAth,
		// proves this by enabling CanvasLoad.
		string log = g.Run("click Nothing load", "click Loader fly", "show Nothing", "wait x", "click Loader checkPAth");
		Assert.Contains("error: no object Nothing", log);
		Assert.Contains("error: no method fly on Loader", log);
		Assert.Contains("error: cannot read 'wait x'", log);
		Assert.True(g.Get<Canvas>("CanvasLoad").enabled);
		Assert.Contains("error: cannot read 'click MapArrow rotate 0,90'", g.Run("scene antterrain", "click MapArrow rotate 0,90"));
	}

	[Fact]
	public void CloseQuitsTheGame()
	{
		using Game g = new Game();
		g.Run("click Loader Close");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StorePagesOpenTheirAddresses()
	{
		using Game g = new Game();
		string log = g.Run("click OtherApps downloadantsim", "click OtherApps downloadspidersim", "click OtherApps downloadmantissim", "click AdManager buyApp");
		// Line endings are normalised so the ant store id can be matched at the end of its line,
		// and four Open URL lines share the store prefix.
		Assert.Contains("id=com.calneria.antsimulation\n", log.Replace("\r", ""));
		Assert.Equal(4, log.Split("Open URL: https://play.google.com/store/apps/details?id=").Length - 1);
	}

	[Fact]
	public void AdsAreShownAndCloseReturnsToTheMenu()
	{
		using Game g = new Game();
		// A loadAd before the first 0.05-second step shows nothing, while later clicks do.
		Assert.DoesNotContain("Ad shown", g.Run("click AdManager loadAd"));
		g.Run("wait 0.05");
		Assert.Contains("Ad shown", g.Run("click AdManager loadAd"));
		Assert.Contains("Ad shown", g.Run("click AdManager loadAdbuddiz"));
		Assert.Contains("Ad shown", g.Run("click AdManager loadspecial"));
		// delaAd shows nothing for 9.9 seconds and shows the ad by 10.1.
		Assert.DoesNotContain("Ad shown", g.Run("click AdManager delaAd", "wait 9.9"));
		Assert.Contains("Ad shown", g.Run("wait 0.2"));
		g.Colony();
		Assert.Contains("Ad shown", g.Run("click Admanager close", "wait 0.05"));
		Assert.Equal("uiscene", Engine.activeScene);
	}

	[Fact]
	public void AnAdAddsANurseOrASoldierAndClosesTheDialog()
	{
		using Game g = new Game();
		g.Colony();
		g.Run("click Admanager loadAddforaNewAnt", "click Admanager loadAddforaNewSoldierAnts", "wait 0.1");
		Assert.Equal(2, g.Get<Colony>("Colony").NummberofAnts);
		Assert.Single(g.Ants("nurse"));
		Assert.False(g.Get<Canvas>("Canvas_Dialog").enabled);
		Assert.True(g.Obj("Button_newant").activeSelf);
	}
}
