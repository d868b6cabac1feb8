// The jobs of shared/JOBS.md, through example/'s scenes and the engine stand-in's frame step.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the scripts keep static state

public class JobTests
{
	/// <summary>
	/// A test frame is 0.25 s, so four frames make one second of game time at timeScale 1.
	/// </summary>
	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(0.25f); }
	/// <summary>
	/// The loader is set on every load, as Main doesn't run under tests. The frame after it runs
	/// the new scripts' Start and first Update.
	/// </summary>
	static void Load(int level) { Application.sceneLoader = Program.Build; Application.LoadLevel(level); Frames(1); }
	/// <summary>
	/// Level 4, then OK, leaves a mission running, which the tests using it build on.
	/// </summary>
	static UIScript Mission() { Load(4); Program.ui.BtnOk(); return Program.ui; }

	[Fact]
	public void LevelSelectionUnlocksStoredProgressCappedAtTotalLevels()
	{
		var log = new StringWriter();
		// Output is captured because the selection script is expected to print the stored
		// unlockedLevels, 2, and nothing else.
		Console.SetOut(log);
		PlayerPrefs.SetInt("Level", 0);
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Load(2);
		var s = Program.selection;
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("2", log.ToString().Trim());
		// With 2 stored, three buttons, indexes 0 to 2, are expected on.
		Assert.Equal(new[] { true, true, true, false, false }, s.levels.Select(b => b.enabled));
		Assert.Equal(new[] { true, true, true, false, false }, s.levels.Select(b => b.GetComponent<Image>().sprite == s.newImage));
		PlayerPrefs.SetInt("unlockedLevels", 3);
		// LoadLevel is called without a frame, so totalLevels can be set to 1 before Start reads
		// it. With 3 stored, two buttons on are expected rather than four.
		Application.LoadLevel(2);
		Program.selection.totalLevels = 1;
		Frames(1);
		Assert.Equal(new[] { true, true, false, false, false }, Program.selection.levels.Select(b => b.enabled));
	}

	[Fact]
	public void LevelSelectionButtonsTurnPagesAndLoadLevels()
	{
		Load(2);
		var s = Program.selection;
		s.RightButton();
		Assert.True(s.Levelpage2.activeSelf && !s.Levelpage1.activeSelf);
		s.LeftButton();
		Assert.True(s.Levelpage1.activeSelf && !s.Levelpage2.activeSelf);
		s.OpenLevel(4);
		Assert.True(s.loading.activeSelf);
		Assert.Equal(4, Application.loadedLevel);
		Assert.NotNull(Program.ui);
		// The old s stays readable after loading level 1, though Program.selection is then null.
		Load(2);
		s = Program.selection;
		s.ButtonBack();
		Assert.True(s.loading.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MissionStartsFrozenUntilOk()
	{
		// The static flags are set first, so the check below shows that loading a mission is
		// expected to clear them.
		UIScript.isGameOver = UIScript.isGamePuased = UIScript.isBulletHit = true;
		Load(3);
		var ui = Program.ui;
		Assert.Equal(0, Time.timeScale);
		Assert.True(ui.objective.activeSelf);
		Assert.False(UIScript.isGameOver || UIScript.isGamePuased || UIScript.isGameStart || UIScript.isBulletHit);
		ui.BtnOk();
		Assert.False(ui.objective.activeSelf);
		Assert.All(ui.hideAll, o => Assert.True(o.activeSelf));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsHealthAndWholeSecondsLeft()
	{
		var ui = Mission();
		ui.deZoom.GetComponent<PlayerHeathScript>().health = 42;
		// Eight frames are 2 s of game time, and only whole seconds are expected in the texts, so
		// 18.5 s shows as 18.
		Frames(8); // the texts lag a frame: 18.5 s were left
		Assert.Equal(42, ui.slider.value);
		Assert.All(new[] { ui.mainTimeText, ui.timeText, ui.timeText2 }, t => Assert.Equal("18", t.text));
		Assert.Equal("0", ui.ScoreText.text);
	}

	[Fact]
	public void FailureComesFromHealthBelowOneOrTheCountdownBelowZero()
	{
		Load(3);
		var ui = Program.ui;
		var player = ui.deZoom.gameObject;
		// Health 0.5 is below 1, yet before OK no failure is expected.
		player.GetComponent<PlayerHeathScript>().health = 0.5f;
		Frames(1);
		Assert.False(ui.dia_failed.activeSelf); // not before OK
		ui.BtnOk();
		// The scope is turned on so the test can see failure hide it.
		ui.deZoom.scope.SetActive(true);
		Frames(1);
		Assert.True(ui.dia_failed.activeSelf && UIScript.isGameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.All(new[] { ui.timebar, ui.btn_pause, ui.sliderobj, ui.death1, ui.death2, ui.deZoom.scope }, o => Assert.False(o.activeSelf));
		Assert.False(player.GetComponent<FPSInputController>().enabled || player.GetComponent<CharacterMotor>().enabled);

		ui = Mission();
		// A countdown at exactly 0 isn't below zero. Failure is expected only on the second frame,
		// once it has gone under.
		ui.gametime = 0;
		Frames(1);
		Assert.False(ui.dia_failed.activeSelf);
		Frames(1);
		Assert.True(ui.dia_failed.activeSelf);
	}

	/// <summary>
	/// Stores the unlocked count and a total score of 10, then wins with 5 points by hiding every
	/// enemy. Success is expected after 6 frames (1.5 s) but not after 3 (0.75 s).
	/// </summary>
	static UIScript Win(int unlocked)
	{
		PlayerPrefs.SetInt("unlockedLevels", unlocked);
		PlayerPrefs.SetInt("totalScore", 10);
		var ui = Mission();
		GameObject.FindWithTag("GameManager").GetComponent<ScoreManager>().scorePlus = 5;
		foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) enemy.SetActive(false);
		Frames(3);
		Assert.False(ui.dia_success.activeSelf);
		Frames(3);
		return ui;
	}

	[Fact]
	public void SuccessComesOnceASecondAfterTheLastEnemy()
	{
		var ui = Win(0);
		var player = ui.deZoom.gameObject;
		Assert.True(ui.dia_success.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Winning level 4 from 0 is expected to store 2; from 4, below, the value is expected to
		// stay 4.
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		// 10 stored plus 5 earned.
		Assert.Equal(15, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("5", ui.ScoreText.text);
		Assert.False(ui.timebar.activeSelf || ui.sliderobj.activeSelf || ui.deZoom.scope.activeSelf);
		Assert.False(player.GetComponent<FPSInputController>().enabled || player.GetComponent<CharacterMotor>().enabled);
		// After success, a later failure, a second Dia_Success and a pause are all expected to
		// change nothing, leaving the total at 15.
		player.GetComponent<PlayerHeathScript>().health = 0;
		ui.Dia_Success();
		ui.Btn_Paused();
		Frames(2);
		Assert.Equal(15, PlayerPrefs.GetInt("totalScore"));
		Assert.False(ui.dia_failed.activeSelf || ui.dia_pause.activeSelf);

		Win(4);
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void PauseIsRefusedBeforeOkAndResumeUndoesIt()
	{
		Load(3);
		var ui = Program.ui;
		var controller = ui.deZoom.GetComponent<FPSInputController>();
		ui.Btn_Paused();
		Assert.False(ui.dia_pause.activeSelf);
		ui.BtnOk();
		ui.deZoom.scope.SetActive(true);
		ui.Btn_Paused();
		Assert.True(ui.dia_pause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(controller.enabled || ui.timebar.activeSelf || ui.deZoom.scope.activeSelf);
		ui.Btn_Resume();
		Assert.False(ui.dia_pause.activeSelf || UIScript.isGamePuased);
		Assert.Equal(1, Time.timeScale);
		Assert.True(controller.enabled && ui.timebar.activeSelf);
	}

	[Fact]
	public void MissionButtonsLoadTheirLevels()
	{
		// Each button with the level it is expected to load; restart gives 4, the mission's own
		// index.
		foreach (var (click, level) in new (Action<UIScript>, int)[] { (u => u.Btn_MainMenu(), 1), (u => u.BtnLevels(), 2), (u => u.Btn_Restart(), 4), (u => u.Btn_Next(), 5) })
		{
			// Dia_Failed sets timeScale to 0, so each button is expected to put it back to 1.
			Mission().Dia_Failed();
			Assert.Equal(0, Time.timeScale);
			// Taken before the click, because the click rebuilds the scene and replaces
			// Program.ui.
			var loading = Program.ui.loading;
			click(Program.ui);
			Assert.True(loading.activeSelf);
			Assert.Equal(level, Application.loadedLevel);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void BackgroundFollowsTheScreenSize()
	{
		// Screen sizes are static and outlive each test, so they are set first.
		Screen.width = 800;
		Screen.height = 480;
		Load(3);
		Assert.Equal(new Rect(400, 240, 400, 240), GUI.lastDrawn);
		Screen.width = 1600;
		Screen.height = 960;
		Frames(1);
		// Doubling both sizes is expected to make each value four times larger, 400 to 1600 and
		// 240 to 960. The one frame redraws because OnGUI runs every frame.
		Assert.Equal(new Rect(1600, 960, 1600, 960), GUI.lastDrawn);
	}
}
