/*
 * Eases the camera toward its target each frame, keeping the starting depth and a height of at
 * least 5. When the target is gone, it asks GAMELogic for the next turn.
 */
using UnityEngine;

public class CameraFolTarget : MonoBehaviour {
	Transform target;
	float def_z;

	
	void Start () {
		def_z= transform.position.z;
	}
	
	void Update () {
		if(target==null){
			GAMELogic.inst.NextTrans();
			return;
		}
		Vector3 pos = target.position;
		// Leads a moving target by a third of its velocity.
		if(target.rigidbody)	pos += target.rigidbody.velocity/3;
		
		if((transform.position-new Vector3(pos.x, pos.y, def_z)).magnitude < 1){
			return;}
		transform.position+= (pos	-	transform.position)*Time.deltaTime*2;
		transform.position =new Vector3(transform.position.x, transform.position.y, def_z);
		
		if(transform.position.y < 5){
			transform.position = new Vector3(transform.position.x, 5, transform.position.z);
		}
	}
	
	
	public void SetTarget(Transform t){
		if(t.GetComponentInChildren<TransCamTarget>()){
			target	=	t.GetComponentInChildren<TransCamTarget>().transform;
		}
		else
			target = t;
	}
}
