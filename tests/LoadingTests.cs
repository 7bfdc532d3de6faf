/*
 * Checks the scene-loading helpers by their timing: the load screen and its progress bar, waiting
 * for a key, loading a scene next to the menu, and a delayed load by a stored name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LoadlevelShowsTheLoadScreenThenOpensTheSceneWhenLoaded()
	{
		using Game g = new Game();
		g.Run("click Example Loadlevel", "wait 0.05");
		Assert.Equal("LoadScreen", Engine.activeScene);
		g.Run("wait 0.15");
		float progress = g.Get<Slider>("ProgressBar").value;
		// At 0.2 seconds the bar is part way, between 0.01 and 0.89, and the target scene is open
		// by 1.2 seconds.
		Assert.InRange(progress, 0.01f, 0.89f);
		g.Run("wait 1");
		Assert.Equal("BigScene", Engine.activeScene);
	}

	[Fact]
	public void Loadlevel2WaitsForAKeyBeforeOpeningTheScene()
	{
		using Game g = new Game();
		// The Space press right after the click does not count: 2 seconds later the screen still
		// waits with the bar full, and only the second press opens BigScene.
		g.Run("click Example Loadlevel2", "key Space down", "wait 2");
		Assert.Equal("LoadScreenPressToContinue", Engine.activeScene);
		Assert.True(g.Get<Text>("PressAnyKey").enabled);
		Assert.Equal(1f, g.Get<Slider>("ProgressBar").value);
		g.Run("key Space down", "wait 0.1");
		Assert.Equal("BigScene", Engine.activeScene);
	}

	[Fact]
	public void LoadAsyncAddsTheSceneBesideTheMenuShowingTheSliderOnlyWhileLoading()
	{
		using Game g = new Game();
		g.Run("wait 0.05");
		Assert.False(g.Obj("AddictiveSlider").activeSelf);
		g.Run("click AddictiveSlider LoadAsync", "wait 0.1");
		Assert.True(g.Obj("AddictiveSlider").activeSelf);
		g.Run("wait 1");
		Assert.False(g.Obj("AddictiveSlider").activeSelf);
		Assert.NotNull(GameObject.Find("AddictiveSceneRoot"));
		Assert.NotNull(GameObject.Find("Loader"));
	}

	[Fact]
	public void Scene2LoadsTheSceneNamedByLevelNameAfterThreeSeconds()
	{
		using Game g = new Game();
		PlayerPrefs.SetString("LevelName", "BigScene");
		g.Run("scene scene2", "wait 2.9");
		Assert.Equal("scene2", Engine.activeScene);
		// The scene is unchanged at 2.9 seconds and has switched by 3.4.
		g.Run("wait 0.5");
		Assert.Equal("BigScene", Engine.activeScene);
	}
}
