/*
 * Goal zone: when a collider tagged ball enters, it reports the goal to the main camera's
 * cameraScript, with isAway choosing which side scores.
 */
using UnityEngine;
public class triggerScript  : MonoBehaviour{
	
	public bool isAway;
	
	public virtual void Start() {	
		
	}
	
	public virtual void Update() {	
		
	}
	
	public virtual void OnTriggerEnter(Collider coll) {	
		if (coll.gameObject.tag == "ball"){
			( Camera.main.GetComponent(typeof(cameraScript)) as cameraScript).doGoal(isAway);
		}
	}
}
