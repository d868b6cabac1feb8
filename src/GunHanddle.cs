using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public GameObject scope;	// Scope view shown while zoomed

	public void Zoom(bool zoomed)	// Shows or leaves the scope view
	{
		scope.SetActive (zoomed);
	}
}
