/*
 * Aims and fires the active unit with an on-screen handle. SetTarget shows the handle over the
 * unit's screen point, and Update keeps it there until it is pressed. OnBtnDown turns the pointer
 * offset into an aim, and OnBtnUp shoots and clears the target, so the next Update hides the
 * handle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AngryBatton : MonoBehaviour {
	public static AngryBatton inst;
	private Transform target;
	private Vector3 target_pos;
	public Vector3 volue;
	private bool pressed;
	private float radius = 200;

	void Start () {
		inst = this;
		radius = Screen.height / 4;
		gameObject.SetActive(false);
		
	}
	
	void Update () {
		if(target	==	null){
			gameObject.SetActive(false);
			return;
		}
		
		target_pos = Camera.main.WorldToScreenPoint(target.position);
		target_pos.z = 0;
		
		if(pressed)	return;
		
		target_pos = Camera.main.WorldToScreenPoint(target.position);
		target_pos.z = 0;
		
		GetComponent<RectTransform>().position = target_pos;
				
	}
	
	
	public void SetTarget(Transform t){
		if(!t)	return;
		gameObject.SetActive(true);
		target = t;
		target_pos = Camera.main.WorldToScreenPoint(target.position);
		target_pos.z = 0;
		
		GetComponent<RectTransform>().position = target_pos;
	}
	public void OnBtnDown(){

		Vector3 pos = Input.mousePosition;

		float mag = (pos - target_pos).magnitude;
		if(mag > radius){
			pos = target_pos + (pos-target_pos).normalized * radius;
		}
		
		GetComponent<RectTransform>().position = pos;
		// The offset is scaled by radius, so its length runs from 0 to 1. On a 1080-pixel-high
		// screen radius is 270, and a pointer 135 pixels to the right gives (0.5,0,0) and shot
		// power 0.5.
		volue = (pos - target_pos)/radius;
		
		
		target.GetComponent<TransControl>().SetAngle(volue);
		pressed = true;
	}
	
	public void OnBtnUp(){
		target.GetComponent<TransControl>().Shoot(volue.magnitude);
		GetComponent<RectTransform>().position = target_pos;
		volue = Vector3.zero;
		pressed = false;
		
		target = null;
	
	}
	
	
}
