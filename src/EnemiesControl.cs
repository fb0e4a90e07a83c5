/*
 * Computer-controlled unit. After 1.5 seconds of its turn it aims at the nearest non-enemy
 * PlayerControl, and after 3 seconds it fires with random power from 0.8 to 1 and ends its
 * activity.
 */
using UnityEngine;

public class EnemiesControl : PlayerControl {
	
	float timer;
	Transform target;
	private float time_limit = 3;
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(!isActive) return;
		timer += Time.fixedDeltaTime;
		if(timer > 1.5f	&&	target==null){
			foreach(PlayerControl p in FindObjectsOfType<PlayerControl>()){
				if(p	is EnemiesControl)	continue;
				if(target==null){
					target = p.transform;
					continue;
				}
				if((target.position - transform.position).sqrMagnitude 	>	 (p.transform.position - transform.position).sqrMagnitude){
					target = p.transform;
				}
			}
			if(target) {
				Vector3 aim =  ( - transform.position + target.position);
				aim.y = -aim.y;
				// Lowers the aim's y by the squared distance over 100, so a target 10 units away
				// shifts it by 1.
				GetComponent<TransControl>().SetAngle(aim - Vector3.up * aim.sqrMagnitude/100);
			}
			
		}
		
			
							
		if(timer > time_limit){
			isActive = false;	
			timer = 0;
			target	=	null;
			GetComponent<TransControl>().Shoot(Random.Range(0.8f, 1));
		}
		
	}
	public override void SetActive (){
		isActive = true;
		target = null;
		foreach(PlayerControl p in FindObjectsOfType<PlayerControl>()){
			if(p.transform.GetInstanceID()!=transform.GetInstanceID()){
				p.isActive = false;				
			}
		}

		// SetTarget returns at once on null, so this call does not move the handle.
		AngryBatton.inst.SetTarget(null);
		timer = 0;
	}
}
