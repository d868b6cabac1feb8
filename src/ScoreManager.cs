using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public int scorePlus;	// Score earned in this level
}
