/*
 * Controls one unit. SetAngle faces it left or right and tilts its BodyControl. Shoot defers
 * firing to the next physics step through the child Gun. Damage removes the unit once life reaches
 * 0, leaving a trup copy if one is set.
 */
using UnityEngine;

public class TransControl : MonoBehaviour {
	Quaternion def_ang;
	bool shoot;
	float power;
	public float life=	100;
	public Transform trup;
	
	void Start () {
		shoot = false;
		def_ang = transform.rotation;
		
	}
	
	void FixedUpdate () {
		GetComponent<Animator>().speed = Mathf.Abs(rigidbody.velocity.x/2);
		if(shoot){
			transform.GetComponentInChildren<Gun>().Shoot(power);
			shoot = false;
		}
		
	}
	public void SetAngle(float angle){
		
		transform.GetComponentInChildren<BodyControl>().volue = angle;
	}
	
	public void SetAngle(Vector3 aim){
		
		aim.Normalize();
		print(aim);
		if(aim.x < 0){
			transform.rotation = def_ang;
			
		}
		else {
			transform.rotation = def_ang*Quaternion.AngleAxis(180, Vector3.up); 
			
		}
		// Elevation in degrees: straight up gives 90, horizontal 0, and straight down -90.
		SetAngle(-Vector3.Angle(aim, Vector3.up)+90);
		
	}
	
	public void Shoot(float power_){
		shoot = true;
		power = power_;
	}
	
	public float Damage(float damage){
		life -= damage;
		if(life<=0){
			if(trup)	Instantiate(trup, transform.position, transform.rotation);
		
			Destroy(gameObject);
		}
		return life;
	}
}
