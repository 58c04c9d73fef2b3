/*
 * Drives one player: a rigid body whose jump and right-leg kick are started by doKick, called by
 * the team controller or by the player's own AI. Collision callbacks decide when a jump is
 * allowed, any contact enabling it and leaving a contact disabling it. Start records the limb
 * layout and sets the centre of mass, which Update keeps at comY; resetPos puts the player back at
 * its Awake position with a random tilt.
 */
using UnityEngine;
/// <summary>
/// Chooses whose centre of mass the checker child follows while checkCOM is on: the body or the
/// right leg.
/// </summary>
public  enum  rig_list{
	BODY,
	FOOT
}
public class charaScript  : MonoBehaviour{
	public bool checkCOM;
	public float jump_power = 18f;
	public float kick_power = 25f;
	public float getup_power = 1f;
	
	private AudioClip[] pains;
	
	private bool isAI;
	private bool mayJump;
	private bool isKick;
	
	private float getUpPos;
	/// <summary>
	/// Local y of the body's centre of mass, re-applied on every Update.
	/// </summary>
	private float comY = -1.8f;
	
	private float timerTrigger;
	private float timerAI;
	private bool isTimed;
	
	private Vector3 head_def;
	private Vector3 body_def;
	private Vector3 left_arm_def;
	private Vector3 right_arm_def;
	private Vector3 left_leg_def;
	private Vector3 right_leg_def;
	
	private Transform right_leg;
	private Transform checker;
	private Vector3 defPos;
	
	public rig_list rig_test = rig_list.BODY;
	
	public virtual void Awake() {	
		
		// Captured in Awake, which runs before any Start, as the kickoff spot resetPos restores.
		defPos = transform.localPosition;
		
	}
	
	//main function
	public virtual void Start() {	
		
		head_def = transform.Find("head").position;
		body_def = transform.Find("body").position;
		left_arm_def = transform.Find("left_arm").position;
		right_arm_def = transform.Find("right_arm").position;
		left_leg_def = transform.Find("left_leg").position;
		right_leg_def = transform.Find("right_leg").position;
		
		right_leg = transform.Find("right_leg");
		checker = transform.Find("checker");
		
		pains = new AudioClip[3];
		pains[0] = Resources.Load("Sounds/pain0") as AudioClip;
		pains[1] = Resources.Load("Sounds/pain1") as AudioClip;
		pains[2] = Resources.Load("Sounds/pain2") as AudioClip;
		
		rigidbody.centerOfMass = new Vector3(0f, comY, 0f);
		right_leg.rigidbody.centerOfMass = new Vector3(0f, 0f, 0f);
		
	}
	
	public virtual void Update() {	
		// The impulse is 12 times the mass (mass 1.5 gives 18, mass 3 gives 36), so every player
		// gets the same upward speed change of 12 units per second.
		jump_power = rigidbody.mass/1.5f * 18;
		
		if (rigidbody.centerOfMass.y != comY){
			Vector3 newcom = rigidbody.centerOfMass;
			newcom.y = comY;
			rigidbody.centerOfMass = newcom;
		}
		
		if (checkCOM){
			
			if (!checker.gameObject.active){
				checker.gameObject.SetActive(true);
			}
			
			checker.position = (rig_test == rig_list.BODY ? rigidbody.worldCenterOfMass : right_leg.rigidbody.worldCenterOfMass);
		}else{
			if (checker.active){
				checker.gameObject.SetActive(false);
			}
		}
		
		if (isAI) doAIStyle();
		
		
		if (isKick){
			// eulerAngles.y lies in 0 to 360, so this test holds only at exactly 0; that facing
			// turns the leg about +z, any other about -z.
			float r = (transform.eulerAngles.y <= 0 ? 90 : -90);
			right_leg.RotateAround(right_leg.position, new Vector3(0, 0, r), kick_power);
			
			// Each frame turns the leg by kick_power degrees until its local z angle reads above
			// 70.
			if (right_leg.localEulerAngles.z > 70){
				isKick = false;
			}
		}
	}
	
	/// <summary>
	/// Alternates between arming a random delay of 0 to 2.5 seconds and kicking once it has passed,
	/// so AI players kick at random intervals as well as on ball contact.
	/// </summary>
	public virtual void doAIStyle() {	
		//AI code
		
		if (!isTimed){
			timerAI = Time.time;
			timerTrigger = Random.Range(0, 2.5f);
			isTimed = true;
		}else{
			if (Time.time - timerAI > timerTrigger){
				
				doKick();
				
				isTimed = false;
			}
		}
	}
	
	public virtual void doKick() {	
		// The impulse needs a contact to have set mayJump; clearing it gives one jump per contact,
		// while the leg kick starts either way.
		if (mayJump) {
			mayJump = false;
			rigidbody.AddRelativeForce(new Vector3(0, jump_power, 0), ForceMode.Impulse);
		}
		
		isKick = true;
	}
	
	public virtual bool isMayJump() {	
		return mayJump;
	}
	
	public virtual void youMayJump() {	
		mayJump = true;
	}
	
	public virtual void setAI (bool ai) { isAI = ai; }
	
	public virtual void resetPos() {	
		
		transform.localPosition = defPos;
		
		Vector3 t = transform.eulerAngles;
		// Random.Range with int arguments excludes the maximum, so the tilt is -50 to 49 degrees.
		t.z = Random.Range(-50, 50);
		transform.eulerAngles = t;
		
		transform.Find("head").localEulerAngles = new Vector3(0, 0, 0);
		transform.Find("body").localEulerAngles = new Vector3(0, 0, 0);
		transform.Find("left_arm").localEulerAngles = new Vector3(0, 0, 0);
		transform.Find("right_arm").localEulerAngles = new Vector3(0, 180, 0);
		transform.Find("left_leg").localEulerAngles = new Vector3(0, 0, 0);
		transform.Find("right_leg").localEulerAngles = new Vector3(0, 0, 0);
		
		mayJump = false;
	}
	
	public virtual void setSkin(Texture2D[] skin) {	
		transform.Find("head").renderer.material.mainTexture = skin[0];
		transform.Find("body").renderer.material.mainTexture = skin[1];
		transform.Find("left_arm").renderer.material.mainTexture = skin[2];
		transform.Find("right_arm").renderer.material.mainTexture = skin[2];
		transform.Find("left_leg").renderer.material.mainTexture = skin[3];
		// The right leg's mesh is its child also named right_leg, under the pivot that Update
		// rotates.
		transform.Find("right_leg").Find("right_leg").renderer.material.mainTexture=skin[3];
	}
	
	public virtual void OnCollisionEnter(Collision coll) {	
		// Pain sounds play only when players tagged for opposite sides touch.
		if ((this.gameObject.tag == "player 1" && coll.gameObject.tag == "player 2") ||
		    (this.gameObject.tag == "player 2" && coll.gameObject.tag == "player 1")){
			
			audio.clip = pains[Random.Range(0, 3)];
			audio.Play();
			
		}
	}
	
	public virtual void OnCollisionStay(Collision coll) {	
		if (coll.gameObject.tag == "ball"){
			if (isAI) doKick();
		}
		
		// Any ongoing contact, with ground, ball or another player, allows a jump.
		youMayJump();
	}
	
	/// <summary>
	/// Leaving one contact blocks jumping even if another continues, until OnCollisionStay sets it
	/// again on the next physics step.
	/// </summary>
	public virtual void OnCollisionExit(Collision coll) { mayJump = false; }
	
}
