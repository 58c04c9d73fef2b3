/*
 * Brightens the scene light while the logo is visible, waits about 1.5 seconds, then loads the
 * game screen; a click or Escape skips the fade.
 */
using UnityEngine;

[System.Serializable]
public class SplashScript : MonoBehaviour
{
	public GameObject logo;
	private double splashTimer;
	private bool splashShown;
	private float infoFade;
	private bool infoClick;
	private int flag;
	private bool redirect;
	
	public void Start () {
		flag = 0;
		splashTimer = 0;
		infoFade = 1;
	}
	
	
	public void Update () {
		if(flag == 0)
		{
			if(logo.renderer.isVisible)
			{				
				if(light.intensity < 0.5f) {
					// At 0.002 per frame, reaching 0.5 takes about 250 frames, so the fade speed
					// depends on frame rate.
					light.intensity += 0.002f;
				}
				else {
					if(!splashShown) {
						// The first bright frame only sets the flag, and timing starts on the next
						// frame.
						splashShown = true;
					}
					else {
						if(splashShown) {
							splashTimer += Time.deltaTime;
							if(splashTimer > 1.5f) {
								// Setting flag stops Update from running this branch again, so the
								// level load is requested only once.
								flag = 1;
								Application.LoadLevel("gamescreen");
							}
						}
					}
					
				}
			}
			
			if(Input.GetMouseButtonDown(0) || Input.GetKeyDown( KeyCode.Escape)) light.intensity = 0.5f;
		}
	}
}
