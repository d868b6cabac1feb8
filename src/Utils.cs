using UnityEngine;

public class Utils {

	// Scale a position or length laid out on an 800x480 screen to the current screen
	public static float getX(float x)
	{
		return x * Screen.width / 800f;
	}
	public static float getY(float y)
	{
		return y * Screen.height / 480f;
	}
}
