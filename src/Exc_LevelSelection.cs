using UnityEngine;
using UnityEngine.UI;

public class Exc_LevelSelection : MonoBehaviour {


    public GameObject Levelpage1;
    public GameObject Levelpage2;
	public int totalLevels; // change it according the Total Levels
    private int unlockedLevels;
	public GameObject loading;
	public Sprite newImage;   // Unlocked image display
	public Button[] levels;     // Levels Buttons

    // Use this for initialization
    void Start () {
		PlayerPrefs.SetInt ("Level", 1);
		// Stored progress is capped at totalLevels; a missing key reads as 0, which still unlocks
		// the first button.
		if (PlayerPrefs.GetInt("unlockedLevels") <= totalLevels) { unlockedLevels=PlayerPrefs.GetInt("unlockedLevels");} else {unlockedLevels=totalLevels;}
		Debug.Log (unlockedLevels);
		// Set unlocked images to levels 
       for (int i = 0; i < levels.Length; i++)
        {
			
			// The comparison is inclusive, so unlockedLevels = 2 enables buttons 0 to 2.
			if (i <= unlockedLevels)
            {
				levels[i].GetComponent<Image>().sprite = newImage;
                levels[i].GetComponent<Button>().enabled = true;
               
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
        

    }

	public void OpenLevel(int level)   // Opens Levels
	{
		loading.SetActive (true);
		Application.LoadLevel (level);
	}

	public void ButtonBack()  // Back Button
	{
        loading.SetActive(true);
		// Relies on the selection scene following the menu scene in build order.
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	public void RightButton()
	{
		Levelpage2.SetActive (true);
		Levelpage1.SetActive (false);
	}
	public void LeftButton()
	{
		Levelpage1.SetActive (true);
		Levelpage2.SetActive (false);
	}
}
