using UnityEngine;

/// <summary>
/// Marker: the camera follows the child that carries it in place of the unit root.
/// </summary>
public class TransCamTarget : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
