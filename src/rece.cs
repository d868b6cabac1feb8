using UnityEngine;

public class rece : MonoBehaviour {

    // Use this for initialization
    public Texture2D ImgBG;
    public Rect sizes;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Recomputed every frame, so the rectangle follows screen resizes.
        sizes = new Rect(Utils.getX(Screen.width / 2), Utils.getY(Screen.height / 2), Utils.getX(ImgBG.width * Screen.width * 0.5f), Utils.getY(ImgBG.height * Screen.height * 0.5f));
	}

    void OnGUI()
    {
        GUI.DrawTexture(sizes, ImgBG);
    }
}
