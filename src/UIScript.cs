/*
 * Drives a level's HUD and end-of-level flow. The scene starts frozen with the objective panel
 * shown, and BtnOk starts play. Each frame, Update copies player health into the slider, counts
 * down the level timer and checks for remaining enemies. Zero health, running out of time or
 * clearing all enemies opens the failed or success dialog, which freezes time and hides the
 * gameplay UI. The static flags isGameStart, isGameOver and isGamePuased gate every dialog, so
 * only one outcome fires per run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIScript : MonoBehaviour {

	int score; // Holds current level score
	public Text timeText;   //Holds level time
	public Text ScoreText;  // Holds level score
	public Text mainTimeText;
    public Text timeText2;
    int gameTime; // Holds in game level time
    public  float gametime=20f;
	public GameObject objective;
	public GameObject sliderobj;
    public GameObject sliderobj1;
	public  Slider slider;
	public  Slider slider1;
    public bool chkslide;
    public GunHanddle deZoom;
	public GameObject dia_pause;	// Paused dialog box
	public GameObject dia_success;	// success dialog box
	public GameObject dia_failed;	// Failed dialog box
	public GameObject loading;	// Loading screen
	public GameObject timebar;
	public GameObject btn_pause;
	public GameObject[] hideAll;	// To hide all unnecessary objects
	/// <summary>
	/// These flags are static, so they survive scene loads; Start resets them for each level.
	/// </summary>
	public static bool isGameStart = false;		// game started 
	public static bool isGameOver = false;			// game ended
	public static bool isGamePuased = false;		// game puased
    public static bool isBulletHit = false;
    public  bool checktotalscore = false;

    public GameObject[] enemies;	// to check enemies exist or not

    public Text uiScore;
    public Text uiDistance;
    public GameObject death1;
    public GameObject death2;

	// Use this for initialization
    void Start()
	{
        PlayerPrefs.SetInt("RateUs", 1);
        AdsTest._HideAdMobBanner(true);
		isBulletHit = false;
		// Time stays frozen until BtnOk restores it, so the countdown waits for the player to
		// dismiss the objective.
		Time.timeScale =0;
		sliderobj = GameObject.FindGameObjectWithTag ("Slider");
		slider = GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ();
		isGamePuased = false;
		isGameOver = false;
		isGameStart=false;
		objective.SetActive (true);
        checktotalscore = false;
    }
	
	// Update is called once per frame
	void Update()
	{
	
		slider.value = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeathScript>().health;


        // Health below 1 counts as dead; Dia_Failed ignores repeat calls once isGameOver is set.
        if (slider.value < 1)
        {
            Dia_Failed();
        }
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// While no tagged enemies remain, this schedules Dia_Success every frame; the first call
		// that runs ends the level, and the later ones do nothing because isGameOver is then true.
		if (enemies.Length == 0)
		{
			// open success screen
			Invoke("Dia_Success",1.0f);
			if (GameObject.FindGameObjectWithTag("hostage") != null)
			{
			}
		}


	
		// The labels show last frame's value, because gameTime is refreshed from gametime only
		// afterwards; the cast truncates, so 19.7 seconds shows as 19.
		mainTimeText.text = gameTime.ToString();   // Update time to GUI Text
		timeText.text = gameTime.ToString();	   
		ScoreText.text = score.ToString();
		timeText2.text = gameTime.ToString();
		gameTime =(int) gametime;
        if (isGamePuased == false && isGameOver == false && isGameStart == true)
        {
            // The level fails once gametime drops below zero, for example when a frame takes it
            // from 0.01 to -0.02.
            if (gametime >= 0)
            {
                gametime -= Time.deltaTime;
            }
            else
            {
                Dia_Failed();
            }
        }
    }

	public void Dia_Success() // Success dialog box
	{
        if (isGamePuased == false && isGameOver == false && isGameStart == true)
        {
            // Unlock progress stores the scene index minus two and only grows: finishing scene 5
            // records 3, and replaying scene 4 afterwards leaves it at 3.
            if (PlayerPrefs.GetInt("unlockedLevels") < Application.loadedLevel - 2)
            {
                PlayerPrefs.SetInt("unlockedLevels", Application.loadedLevel - 2);
            }

            AdsTest._HideAdMobBanner(false);
            AdsTest._ShowAdmobIntertitial();
            Time.timeScale = 0;
            dia_success.SetActive(true);
            isGameOver = true;
            // Because the guard blocks repeat calls, this level's score is added to totalScore
            // exactly once.
            score = GameObject.FindWithTag("GameManager").GetComponent<ScoreManager>().scorePlus;
            DeactiveActiveAll(false);
            PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + score);
            deZoom.Zoom(false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled = false;
            sliderobj.SetActive(false);
        }
	}

	public void Dia_Failed() // Failed dialog
	{

        // This uses the same guard as success, so whichever outcome fires first wins and the other
        // becomes a no-op.
        if (isGamePuased == false && isGameOver == false && isGameStart == true)
        {
            Time.timeScale = 0;
            AdsTest._HideAdMobBanner(false);
            AdsTest._ShowAdmobIntertitial();
            isGameOver = true;

            dia_failed.SetActive(true);
            DeactiveActiveAll(false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled = false;
            deZoom.Zoom(false);
            sliderobj.SetActive(false);
            death1.SetActive(false);
            death2.SetActive(false);
        }
    }

	public void Dia_Paused() // Level puased
	{
        if (isGamePuased == false && isGameOver == false && isGameStart == true)
        {
            deZoom.Zoom(false);
            isGamePuased = true;
            Time.timeScale = 0;


            dia_pause.SetActive(true);
            GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled = false;
            DeactiveActiveAll(false);
        }
	}

	public void Btn_MainMenu()
	{
        AdsTest._HideAdMobBanner(true);
        loading.SetActive(true);
		// timeScale is global and survives scene loads, so it is reset to 1 before leaving a
		// frozen level.
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}
	public void Btn_Paused()
	{
		// Dia_Paused does nothing unless play is active, but the ad calls below still run.
		Dia_Paused ();
        AdsTest._HideAdMobBanner(false);
        AdsTest._ShowChartboostIntertitial();    
	}
	public void Btn_Restart()
	{
        Time.timeScale = 1;
        loading.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);

	}
	public void Btn_Resume()
	{
        isGamePuased = false;
        AdsTest._HideAdMobBanner(true);
        Time.timeScale = 1;
		dia_pause.SetActive (false);
		DeactiveActiveAll (true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled=true;
	}
	public void Btn_Next()
	{
        loading.SetActive(true);
		Time.timeScale = 1;
		// Treats levels as consecutive scene indices.
		Application.LoadLevel(Application.loadedLevel+1);
	}
		
	void DeactiveActiveAll(bool active)
	{
		foreach (GameObject obj in hideAll) {
			obj.SetActive (active);
		}
	}
	public void BtnOk()
	{
		objective.SetActive (false);
		// Setting isGameStart is what lets the timer, the dialogs and pausing take effect.
		isGameStart = true;
		DeactiveActiveAll (true);
        Time.timeScale = 1;
    }
	public void BtnLevels()
	{
        loading.SetActive(true);
        Time.timeScale = 1;
        Application.LoadLevel(2);
	}

}
