/*
 * Holds shared screen and play-mode codes and a goal limit as static fields, and on start shows
 * ads only outside the editor.
 */
using UnityEngine;

[System.Serializable]
public class MainScript : MonoBehaviour
{
	public static int SCREEN_HOME = 0;
	public static int SCREEN_GAME = 1;
	public static int SCREEN_QUIT = 2;
	public static int SCREEN_REMATCH = 3;
	public static int SCREEN_CUP = 4;
	
	public static int MODE_SINGLE = 0;
	public static int MODE_MULTI = 1;
	
	public static int play_mode = MODE_SINGLE;
	public static int screen_mode = SCREEN_HOME;
	public static int max_goal = 5;
	
	public void Start() {
		// Skipped when running in the editor.
		if(!Application.isEditor) AdvertisementHandler.ShowAds();
	}
}
