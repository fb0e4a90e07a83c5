using UnityEngine;

public class Water : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision c){
		// Damage far above the 100 life destroys any unit that reaches water.
		if(c.collider.GetComponent<TransControl>()){
			c.collider.GetComponent<TransControl>().Damage(10000);
		}
	}
}
