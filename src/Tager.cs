using UnityEngine;

/// <summary>
/// Has no behaviour; its empty Start and Update do nothing.
/// </summary>
public class Tager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
