/*
 * Menu scene animation: resets time scale, plays its audio, and fires the child gun at full power
 * once after one second.
 */
using UnityEngine;

public class MenuCatScene : MonoBehaviour {
	private bool fired;
	private float timer;
	
	void Start () {
		Time.timeScale = 1;
		timer = 0;
		print("MENU   "+Random.value);
		fired = false;
		audio.Play();
		
	}
	
	void FixedUpdate () {
		
		timer+=Time.fixedDeltaTime;
		
		
		if(!fired && timer > 1)
		{
			fired = true;
			GetComponentInChildren<Gun>().Shoot(1);
		}
		
	}
}
