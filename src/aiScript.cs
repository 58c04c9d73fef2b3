/*
 * Kicks on Space and later rotates the player back upright. doKick frees Z rotation and cancels
 * any recovery. gettingUp locks rotation and starts recovery, and Update eases the Z angle toward
 * 0 or 360 until it is close enough, when stopGettingUp frees it again.
 */
using UnityEngine;

[System.Serializable]
public class aiScript : MonoBehaviour
{
	public Transform head;
	
	public Transform left_foot;
	public Transform right_foot;
	
	public int jump_power = 50;
	public int kick_power = 10;
	
	public float getup_power = 1;
	
	private Vector3 def_pos;
	
	private bool timeToGetUp;
	private float getUpPos;
	
	public void Start () {
		print(transform.localRotation);
		def_pos = transform.eulerAngles;
	}
	
	public void Update () {
		user_input();

		if(timeToGetUp){
			// Lerp moves a fixed fraction of the remaining angle each frame, so the motion slows
			// as it nears the target.
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, getUpPos), getup_power * Time.deltaTime);
			
			if(getUpPos == 0){
				if(transform.eulerAngles.z < 1)
					stopGettingUp();
			}else{
				// eulerAngles.z wraps within 0 to 360, so an upright player near 360 is caught by
				// the test above 358.
				if(transform.eulerAngles.z > 358)
					stopGettingUp();
			}
			
		}
	}
	
	public void user_input(){
		if(Input.GetKeyDown(KeyCode.Space))
			doKick();
	
	}
	
	public void doKick() {
		// Clearing only this bit keeps the other constraints in place.
		rigidbody.constraints = rigidbody.constraints &~ RigidbodyConstraints.FreezeRotationZ;
		
		timeToGetUp = false;
		
		head.rigidbody.AddRelativeForce(new Vector3(0, jump_power, 0),ForceMode.Impulse);
		
		right_foot.Rotate(new Vector3(0, 0, kick_power));
	}
	
	public bool isGettingUp(){
		return timeToGetUp;
	}
	
	public void gettingUp(){
		// Picks the nearer upright angle: a player tilted to 30 degrees goes back to 0, and one
		// tilted to 300 goes to 360.
		if(transform.eulerAngles.z <= 180)
			getUpPos = 0;
		else
			getUpPos = 360;
		
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		timeToGetUp = true;
		
	}
	
	private void stopGettingUp(){
		timeToGetUp = false;
		rigidbody.constraints = rigidbody.constraints &~ RigidbodyConstraints.FreezeRotationZ;
	}
}
