/*
 * Forwards one jump input to both players of a team, so back and striker kick together.
 */
using UnityEngine;
public class teamController  : MonoBehaviour{
	
	public GameObject back;
	public GameObject striker;
	
	public virtual void doJump() {	
		( back.GetComponent(typeof(charaScript)) as charaScript).doKick();
		( striker.GetComponent(typeof(charaScript)) as charaScript).doKick();
	}
}
