/*
 * Turns this part about axis by volue degrees, always measured from its rotation at Start.
 */
using UnityEngine;

public class BodyControl : MonoBehaviour {
	Quaternion def;
	public Vector3 axis = new Vector3(1, 0, 0);
	Transform root_;
	public float volue;
	
	void Start () {
		def = transform.localRotation;

		root_ = transform.root;
	}
	
	void Update () {
		transform.localRotation = def	*	Quaternion.AngleAxis(volue, axis);
		
	}
}
