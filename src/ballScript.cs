/*
 * Moves the ball back to x 0 and y 5 after 15 seconds without a touch, and pushes it away from any
 * leg or layer 8 object it hits.
 */
using UnityEngine;

[System.Serializable]
public class ballScript : MonoBehaviour
{
	public float last_hit = 0;
	
	public void draw(){
		last_hit = Time.time;
	
		Vector3 pos = transform.position;
		pos.x = 0;
		pos.y = 5;
		transform.position = pos;
	}
	
	public void Update () {
		if(Time.time - last_hit > 15) draw();
	}
	
    public void OnCollisionEnter(Collision coll)
    {
		if(coll.gameObject.tag == "leg" || coll.gameObject.layer == 8) {
			last_hit = Time.time;
			// Normalising the direction from the hitter gives an impulse of size 10 whatever the
			// distance.
			Vector3 force = transform.position - coll.transform.position;
			force.Normalize();
			rigidbody.AddForce(force * 10 , ForceMode.Impulse);
		}
    }
}
