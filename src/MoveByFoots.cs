/*
 * Moves the body by planting its feet. Each physics step it finds the feet within 0.08 units of
 * ground below. Among feet grounded on both this step and the previous one, it takes the largest
 * displacement and shifts the body back by it, so a planted foot stays put while the body travels.
 */
using UnityEngine;

public class MoveByFoots : MonoBehaviour {
	public Transform [] foots;
	bool [] on_ground;
	bool [] prev_on_ground;
	Vector3 [] prev_pos;
		
	private float contact_dist = 0.08f;
	// Use this for initialization
	void Start () {
		on_ground = new bool [foots.Length];
		prev_on_ground = new bool [foots.Length];
		prev_pos = new Vector3 [foots.Length];
		for(int i = 0; i < foots.Length; i++){
			prev_pos[i] = foots[i].position;
		}
		
		for(int i = 0; i < foots.Length; i++){
			on_ground[i] = false;
		}
	}
	
	void FixedUpdate () {
		for(int i = 0; i < foots.Length; i++){//check on ground
			if(Physics.Raycast(foots[i].position, -transform.up,contact_dist))	 {
				on_ground[i] = true;
			}
			else {
				on_ground[i] = false;
			}
		}
		Vector3	delta=Vector3.zero;
		
		
		for(int i = 0; i < foots.Length; i++){
			if(on_ground[i] 	&&	prev_on_ground[i]){
				if((foots[i].position	-	prev_pos[i]).sqrMagnitude > delta.sqrMagnitude){				
					delta = foots[i].position - prev_pos[i];	
				}
			}
		}
		transform.position-=delta;
		
		
		for(int i = 0; i < foots.Length; i++){
			prev_pos[i] = foots[i].position;
		}
		// Repeats the raycast after the body has moved, so the next step compares against the new
		// position.
		for(int i = 0; i < foots.Length; i++){//check on ground
			if(Physics.Raycast(foots[i].position, -transform.up,contact_dist))	 {
				prev_on_ground[i] = true;
			}
			else {
				prev_on_ground[i] = false;
			}
		}
		
	}
}
