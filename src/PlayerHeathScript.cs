using UnityEngine;

public class PlayerHeathScript : MonoBehaviour {

	public float health = 100f;	// Player's health, shown by the HUD slider
}
