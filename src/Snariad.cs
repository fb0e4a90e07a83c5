using UnityEngine;

public class Snariad : MonoBehaviour {
	public Transform parent;
	public Transform vzriv;
	
	// Use this for initialization
	void Start () {
		// Shells that hit nothing are removed after 5 seconds.
		Destroy(gameObject, 5);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision c){
		Instantiate(vzriv, transform.position, transform.rotation);
		if(c.collider.GetComponent<TransControl>()){
			c.collider.GetComponent<TransControl>().Damage(50);
		}
		Destroy(gameObject);
			// A hit ends the turn.
			if(GAMELogic.inst)	GAMELogic.inst.NextTrans();
	}
}
