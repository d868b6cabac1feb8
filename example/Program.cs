// The start: does the engine's part for the scripts in src/. No scene file is in this code, so it
// builds the scene of each level index, then turns typed lines into frames, clicks and game events.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static Exc_LevelSelection selection; // the level selection's script, or null
	public static UIScript ui; // the mission's script, or null
	const string Help = "commands: click NAME [n] | wait S | health H | score N | kill | load N | screen W H";

	public static void Main()
	{
		// The hook must be set before the first LoadLevel: with no loader, LoadLevel builds
		// nothing, and ui and selection stay null.
		Application.sceneLoader = Build;
		Application.LoadLevel(2);
		// One frame right after the load runs each new script's Start and first Update, so the
		// first State already shows what they set up.
		Engine.Frame(0.1f);
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			int frames;
			// A blank line gives no words, and words[0] then throws; that, a bad number or a
			// missing word all end as 0 frames and the help text. An exception thrown inside a
			// clicked script method comes wrapped in TargetInvocationException and is let through,
			// ending Main.
			try { frames = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) when (e is not TargetInvocationException) { frames = 0; }
			if (frames == 0) { Console.WriteLine(Help); continue; }
			// Each frame is 0.1 s of real time scaled by Time.timeScale, so while timeScale is 0
			// frames still run scripts but game time doesn't move.
			for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
			Console.WriteLine(State());
		}
	}

	// Runs one command; returns how many frames of 0.1 s follow it, 0 when the line can't be read.
	static int Run(string[] words)
	{
		switch (words[0])
		{
			case "click":
				// The mission's script takes clicks when there is one. Below level 2 both are
				// null, GetType throws, and the line shows help.
				MonoBehaviour script = ui != null ? ui : selection;
				// DeclaredOnly keeps clicks to public instance methods written in the script's own
				// class, so inherited ones such as Invoke can't be reached. An overloaded name
				// makes GetMethod throw, which also ends as help.
				var method = script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				// The numbers after the name must match the parameter count, and each is passed as
				// an int. So "click OpenLevel 4" fits a one-parameter method, and "click BtnOk"
				// fits one with none.
				if (method == null || method.GetParameters().Length != words.Length - 2) return 0;
				method.Invoke(script, words.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
				return 1;
			// S seconds give S×10 frames, at least 1: "wait 1.5" gives 15 and "wait 0.02" rounds
			// to 0, then is raised to 1. Math.Round rounds halves to even, so "wait 0.25" gives 2.
			case "wait": return Math.Max(1, (int)Math.Round(float.Parse(words[1]) * 10));
			case "health": GameObject.FindWithTag("Player").GetComponent<PlayerHeathScript>().health = float.Parse(words[1]); return 1;
			case "score": GameObject.FindWithTag("GameManager").GetComponent<ScoreManager>().scorePlus = int.Parse(words[1]); return 1;
			// Only the first active enemy goes. Build makes three, so a fourth kill finds null,
			// throws, and shows help.
			case "kill": GameObject.FindWithTag("Enemy").SetActive(false); return 1;
			// Build runs inside LoadLevel, so selection and ui already belong to the new scene
			// before the frame that follows.
			case "load": Application.LoadLevel(int.Parse(words[1])); return 1;
			case "screen": Screen.width = int.Parse(words[1]); Screen.height = int.Parse(words[2]); return 1;
		}
		return 0;
	}

	static string State()
	{
		var s = $"level {Application.loadedLevel} timeScale {Time.timeScale}";
		if (selection != null)
			return s + $" | buttons on: {string.Join(" ", Enumerable.Range(0, selection.levels.Length).Where(i => selection.levels[i].enabled))} | page {(selection.Levelpage1.activeSelf ? 1 : 2)} | loading {selection.loading.activeSelf}";
		if (ui == null) return s;
		var shown = new[] { ui.objective, ui.dia_pause, ui.dia_success, ui.dia_failed, ui.loading, ui.sliderobj, ui.death1, ui.death2 }.Concat(ui.hideAll).Where(o => o.activeSelf);
		// The player is reached through deZoom, the GunHanddle that Build puts on the player
		// object.
		var player = ui.deZoom.gameObject;
		// GetInt gives 0 for a key never stored.
		return s + $" | time {ui.mainTimeText.text} {ui.timeText.text} {ui.timeText2.text} | score {ui.ScoreText.text} | slider {ui.slider.value}"
			+ $"\n  shown: {string.Join(" ", shown.Select(o => o.name))} | controller {player.GetComponent<FPSInputController>().enabled} motor {player.GetComponent<CharacterMotor>().enabled} scope {ui.deZoom.scope.activeSelf}"
			+ $" | unlockedLevels {PlayerPrefs.GetInt("unlockedLevels")} totalScore {PlayerPrefs.GetInt("totalScore")} | drawn {GUI.lastDrawn}";
	}

	// Builds the scene of a level index, as Unity does from the scene file: 2 the level selection, 3 and on a mission.
	public static void Build(int level)
	{
		// Both are cleared before every build, so after a load at most one is set, and for levels
		// below 2 neither is.
		selection = null;
		ui = null;
		if (level == 2)
		{
			selection = new GameObject("LevelSelection").AddComponent<Exc_LevelSelection>();
			selection.totalLevels = 5;
			// Five buttons, Level1 to Level5 at indexes 0 to 4, each with an Image, all disabled
			// until a script enables them.
			selection.levels = Enumerable.Range(1, 5).Select(i => { var o = new GameObject("Level" + i); o.AddComponent<Image>(); var b = o.AddComponent<Button>(); b.enabled = false; return b; }).ToArray();
			selection.Levelpage1 = new GameObject("Levelpage1");
			selection.Levelpage2 = Hidden("Levelpage2");
			selection.loading = Hidden("loading");
			selection.newImage = new Sprite();
		}
		else if (level >= 3)
		{
			ui = new GameObject("HUD").AddComponent<UIScript>();
			ui.timeText = NewText("timeText");
			ui.ScoreText = NewText("ScoreText");
			ui.mainTimeText = NewText("mainTimeText");
			ui.timeText2 = NewText("timeText2");
			ui.objective = new GameObject("objective");
			ui.dia_pause = Hidden("pause");
			ui.dia_success = Hidden("success");
			ui.dia_failed = Hidden("failed");
			ui.loading = Hidden("loading");
			ui.timebar = Hidden("timebar");
			ui.btn_pause = Hidden("btn_pause");
			// hideAll holds the timebar and pause button, both hidden when built.
			ui.hideAll = new[] { ui.timebar, ui.btn_pause };
			ui.death1 = new GameObject("death1");
			ui.death2 = new GameObject("death2");
			// The second constructor argument is the tag.
			ui.slider = new GameObject("slider", "Slider").AddComponent<Slider>();
			ui.sliderobj = ui.slider.gameObject;
			var player = new GameObject("Player", "Player");
			player.AddComponent<PlayerHeathScript>();
			player.AddComponent<FPSInputController>();
			player.AddComponent<CharacterMotor>();
			ui.deZoom = player.AddComponent<GunHanddle>();
			ui.deZoom.scope = Hidden("scope");
			// These tags are what Run's score and kill commands look up.
			new GameObject("GameManager", "GameManager").AddComponent<ScoreManager>();
			for (int i = 1; i <= 3; i++) new GameObject("Enemy" + i, "Enemy");
			// The background script gets a 1×1 texture to draw.
			new GameObject("Background").AddComponent<rece>().ImgBG = new Texture2D(1, 1);
		}
	}

	static GameObject Hidden(string name) { var o = new GameObject(name); o.SetActive(false); return o; }
	static Text NewText(string name) { return new GameObject(name).AddComponent<Text>(); }
}
