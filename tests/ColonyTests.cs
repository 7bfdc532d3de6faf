/*
 * Drives the colony scene through the Game helper's typed commands and checks its menu, the
 * species choice, colony sizes, the save file and its reload, deleting a save, the HUD and trail
 * visibility. Each test starts a fresh Game with its own data folder, so a save file exists only
 * when a test writes one to g.Save or presses Save. Tests that reload build a second Game and copy
 * the first one's save into it, so the load runs in a start that has never saved.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColonyTests
{
	[Fact]
	public void WithNoSaveTheMenuOffersANewGameAndNoDelete()
	{
		using Game g = new Game();
		g.Colony();
		Assert.Equal("New Game", g.Get<Text>("TextBtn").text);
		Assert.False(g.Get<Image>("ButtonDelte").enabled);
		Assert.False(g.Get<Text>("TextD").enabled);
		Assert.True(g.Obj("Selector").activeSelf);
	}

	[Fact]
	public void WithASaveTheSelectorIsHidden()
	{
		using Game g = new Game();
		// A single colony_satus line is enough for the menu to treat a save as present; its
		// numbers are not checked here.
		File.WriteAllText(g.Save, "colony_satus,0,0,__,__\n");
		g.Colony();
		Assert.Equal("Continue", g.Get<Text>("TextBtn").text);
		Assert.False(g.Obj("Selector").activeSelf);
		Assert.False(g.Get<Canvas>("Canvas_Select").enabled);
	}

	[Fact]
	public void SelectSwitchesTheSpeciesAndSettingOneStartsTheColony()
	{
		using Game g = new Game();
		g.Colony();
		// The 0.05-second wait comes before the first select. Each select then swaps which species
		// models and which label are shown, as the two halves below check.
		g.Run("wait 0.05", "click Selector select");
		Assert.True(g.Obj("fireant").activeSelf);
		Assert.False(g.Obj("camponotus").activeSelf);
		Assert.Equal("Bulldog ant (Myrmecia spec.)", g.Get<Text>("ant_kind").text);
		g.Run("click Selector select");
		Assert.False(g.Obj("ant_f_f").activeSelf);
		Assert.True(g.Obj("ant_c_cam").activeSelf);
		Assert.Equal("Carpenter Ant (Camponotus spec.)", g.Get<Text>("ant_kind").text);
		g.Run("click Selector setfireant", "wait 0.1");
		// setfireant stores ant_kind 1 and setcamponotusant stores 2. With the small size set by
		// Colony(), the new colony holds 6 ants, and the last soldier shows its AntWarrior child.
		Assert.Equal(1, PlayerPrefs.GetInt("ant_kind"));
		Assert.Equal(6, g.Get<Colony>("Colony").NummberofAnts);
		AntBrain soldier = g.Ants("soldier").Last();
		Assert.True(Game.Child(soldier.gameObject, "AntWarrior").gameObject.activeSelf);
		g.Run("click Selector setcamponotusant");
		Assert.Equal(2, PlayerPrefs.GetInt("ant_kind"));
	}

	[Fact]
	public void NewGameCreatesColonySizeAntsOfBothCastesAndTheBerries()
	{
		using Game g = new Game();
		// Starting from the Loader menu with colonymedium instead of Colony() sets size 40, and
		// loadsaved with no save file then builds a new colony.
		g.Run("click Loader colonymedium", "wait 1.1", "click Colony loadsaved", "wait 0.1");
		Assert.Equal(40, g.Get<Colony>("Colony").NummberofAnts);
		// 20 nurses plus 21 soldiers make 41 ant-tagged objects against a NummberofAnts of 40;
		// both figures are pinned as they stand.
		Assert.Equal(20, g.Ants("nurse").Length);
		Assert.Equal(21, g.Ants("soldier").Length);
		Assert.Equal(201, GameObject.FindGameObjectsWithTag("berry").Length);
		Assert.True(g.Get<Canvas>("Canvas").enabled);
		Assert.False(g.Obj("Selector").activeSelf);
	}

	[Fact]
	public void TheColonyMenuSizesAreSixFortyHundredAndFourHundred()
	{
		using Game g = new Game();
		g.Colony();
		int[] sizes = new[] { "colonysmall", "colonymedium", "colonylarge", "colonyextralarge" }
			.Select(m => { g.Run("click Colony " + m); return PlayerPrefs.GetInt("colonysize"); }).ToArray();
		Assert.Equal(new[] { 6, 40, 100, 400 }, sizes);
	}

	[Fact]
	public void SaveWritesEveryKindOfLineAndLoadReadsThemBack()
	{
		using Game g = new Game();
		g.NewColony();
		Colony colony = g.Get<Colony>("Colony");
		colony.carbon = 30;
		colony.protien = 20;
		colony.kammer[3] = true;
		g.Get<queen_KI>("queen").food = 70;
		// Copies of the egg and larva templates are placed at known spots so that their save lines
		// can be matched exactly.
		Object.Instantiate(g.Obj("egg"), new Vector3(710, 0, 110), Quaternion.identity);
		Object.Instantiate(g.Obj("larva"), new Vector3(720, 0, 110), Quaternion.identity).GetComponent<larvae>().protein = 50;
		// Rock1 and the player are moved just before saving, and their saved coordinates must
		// equal these positions.
		g.Run("put Rock1 670 0 40", "put player 600 0 90", "wait 0.05", "click Colony Save");
		string[] lines = File.ReadAllLines(g.Save);
		// Object lines read name, x, y, z, kind and then the object's values: 70 is the queen food
		// set above and 50 the larva protein.
		Assert.Contains("queen,740,0,160,queen,70,100", lines);
		Assert.Contains("larva(Clone),720,0,110,larva,50,0", lines);
		Assert.Contains("egg(Clone),710,0,110,egg,0", lines);
		Assert.Contains("Rock1,670,0,40,rock,0", lines);
		Assert.Contains("zucarcube,-400,0,-500,zuckercube,0", lines);
		Assert.Contains("spiderobj,-350,0,-500,spidercube,0", lines);
		// The eight kammer flags are saved as one line, True only at index 3. The colony line
		// holds carbon 30 and protien 20, and the player line holds its position.
		Assert.Contains("False,True,False,False,False,False,False,False", lines);
		Assert.Contains("colony_satus,30,20,__,__", lines);
		Assert.Contains("player_pos,600,0,90,__,__", lines);
		// Field 4 is the kind, so this counts the saved ants: 6 for the small colony.
		Assert.Equal(6, lines.Count(l => l.Split(',')[4] == "ant"));

		using Game h = new Game();
		File.Copy(g.Save, h.Save);
		h.Colony();
		h.Run("wait 0.05", "click Colony loadsaved");
		// Loading is visible at once and still visible at 0.35 seconds, when the values are
		// already restored. The 12-second wait at the end shows that it goes away by itself.
		Assert.True(h.Obj("Loading").activeSelf);
		h.Run("wait 0.35");
		Colony loaded = h.Get<Colony>("Colony");
		Assert.Equal(6, loaded.NummberofAnts);
		Assert.Equal(30, loaded.carbon);
		Assert.Equal(20, loaded.protien);
		Assert.True(loaded.kammer[3]);
		Assert.False(loaded.kammer[2]);
		Assert.Equal(70, h.Get<queen_KI>("queen").food);
		Assert.Equal(new Vector3(600, 0, 90), h.Obj("player").transform.position);
		Assert.Equal(new Vector3(670, 0, 40), h.Obj("Rock1").transform.position);
		Assert.Contains(50, GameObject.FindGameObjectsWithTag("larva").Select(l => l.GetComponent<larvae>().protein));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("egg").Length);
		Assert.Equal(3, h.Ants("nurse").Length);
		h.Run("wait 12");
		Assert.False(h.Obj("Loading").activeSelf);
	}

	[Fact]
	public void SaveAndLoadKeepTheDecimalsUnderACommaCulture()
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		// InvariantCulture is read-only, so a clone is changed to use a comma as its decimal
		// separator, the same character that separates fields in the save file.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		try
		{
			using Game g = new Game();
			g.NewColony();
			g.Get<Colony>("Colony").carbon = 2.5f;
			// 600.5, 90.25 and 2.5 have fractional parts, so a culture-dependent number format
			// would put extra commas into a line and shift its fields. The asserts below check
			// that they come back exact.
			g.Run("put player 600.5 0 90.25", "click Colony Save");
			using Game h = new Game();
			File.Copy(g.Save, h.Save);
			h.Colony();
			h.Run("wait 0.05", "click Colony loadsaved", "wait 0.35");
			Assert.Equal(new Vector3(600.5f, 0, 90.25f), h.Obj("player").transform.position);
			Assert.Equal(2.5f, h.Get<Colony>("Colony").carbon);
			Assert.Equal(6, h.Get<Colony>("Colony").NummberofAnts);
		}
		finally
		{
			// The culture is process-wide and later tests expect the previous one, so it is
			// restored even when an assert fails.
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void DeleteRemovesTheSaveSoTheNextLoadStartsANewColony()
	{
		using Game g = new Game();
		// The save carries carbon 30, so a carbon of 0 after delete and loadsaved shows that the
		// file's values were not used.
		File.WriteAllText(g.Save, "colony_satus,30,20,__,__\n");
		g.Colony();
		g.Run("click Colony delete");
		Assert.False(File.Exists(g.Save));
		Assert.Equal("New Game", g.Get<Text>("TextBtn").text);
		Assert.False(g.Get<Text>("TextD").enabled);
		g.Run("click Colony loadsaved", "wait 0.5");
		Assert.Equal(0, g.Get<Colony>("Colony").carbon);
		Assert.Equal(6, g.Get<Colony>("Colony").NummberofAnts);
	}

	[Fact]
	public void TheHudShowsTheCountsAndTheSoundtrackIsMutedBelowZero()
	{
		using Game g = new Game();
		g.NewColony();
		g.Get<Colony>("Colony").carbon = 12;
		g.Run("wait 0.05");
		// The count reads 6 for the 6 ants of the small colony, and the carbon text shows the 12
		// set above after one short wait.
		Assert.Equal("6 Spiders", g.Get<Text>("nrText").text);
		Assert.Equal("Protein: 0", g.Get<Text>("Text_prot").text);
		Assert.Equal("Carbonhydrates: 12", g.Get<Text>("Text_carbon").text);
		Assert.False(g.Get<AudioSource>("soundtrack").mute);
		// At z = -5 the soundtrack is muted; at the starting z of 100 it plays.
		g.Run("put player 700 0 -5", "wait 0.05");
		Assert.True(g.Get<AudioSource>("soundtrack").mute);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheirPanels()
	{
		using Game g = new Game();
		g.NewColony();
		g.Run("click Colony showdialog");
		Assert.True(g.Obj("ExitDialog").activeSelf);
		// no closes the exit dialog. The first setCanavasAddaAnt opens Canvas_Addants and hides
		// the touch controls, and the second reverses both.
		g.Run("click Colony no", "click Colony setCanavasAddaAnt");
		Assert.False(g.Obj("ExitDialog").activeSelf);
		Assert.True(g.Get<Canvas>("Canvas_Addants").enabled);
		Assert.False(g.Obj("_TouchManagerGuiTexture").activeSelf);
		g.Run("click Colony setCanavasAddaAnt", "click Colony showSelector");
		Assert.False(g.Get<Canvas>("Canvas_Addants").enabled);
		Assert.True(g.Obj("_TouchManagerGuiTexture").activeSelf);
		Assert.True(g.Obj("Selector").activeSelf);
		Assert.False(g.Get<Canvas>("CanvasSize").enabled);
		// loadAddforaNewAnt shows the new-ant button and image, as MenuTests checks, and
		// closenewaNT hides them.
		g.Run("click Admanager loadAddforaNewAnt", "click Colony closenewaNT");
		Assert.False(g.Obj("Button_newant").activeSelf);
		Assert.False(g.Obj("Image_newant").activeSelf);
	}

	[Fact]
	public void TrailVisibilitySwitchesAndNewMarksFollowIt()
	{
		using Game g = new Game();
		g.NewColony();
		// Two presses without moving leave a mark, and the label then reads unvisible trails while
		// that mark is still rendered.
		g.Run("click player setPheromonTo", "click player setPheromonTo", "wait 0.05");
		Assert.Equal("unvisible trails", g.Get<Text>("phinfoText").text);
		Assert.True(g.Get<MeshRenderer>("Pheromon(Clone)").enabled);
		// After changepheromonvisibile the label flips, and the mark laid next (the last
		// pheromon-tagged object) is not rendered.
		g.Run("click Colony changepheromonvisibile", "click player setPheromonTo", "wait 0.05");
		Assert.Equal("visible trails", g.Get<Text>("phinfoText").text);
		Assert.False(GameObject.FindGameObjectsWithTag("pheromon").Last().GetComponent<MeshRenderer>().enabled);
	}
}
