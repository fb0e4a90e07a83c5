using UnityEngine;

public class Gun : MonoBehaviour {
	public Rigidbody snariad;
	float power;
	
	void Start () {
	}
	
	/// <summary>
	/// Fires on the physics step after Shoot; power under 0.3 is zeroed here, so a weak shot's
	/// shell just drops from the gun and still ends the turn.
	/// </summary>
	void FixedUpdate () {
		if(power == 0)return;
		if(power<0.3f){
			power = 0;
		}
		
		Vector3 direction = transform.forward;
		// Shells are kept in the z = 0 play plane.
		direction.z=0;
		direction.Normalize();
		Rigidbody r = Instantiate(snariad, transform.position, transform.rotation) as Rigidbody;
		
		if(transform.root.collider){
			// Keeps the shell from hitting its own unit at spawn.
			Physics.IgnoreCollision(r.collider, transform.root.collider);
		}
		r.velocity = direction*power*30;
		if(FindObjectOfType<CameraFolTarget>())
			FindObjectOfType<CameraFolTarget>().SetTarget(r.transform);
		power = 0;

		
		
	}
	public void Shoot(float power_){
		power = power_;
		
	}
}
