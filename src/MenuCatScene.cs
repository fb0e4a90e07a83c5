using UnityEngine;

public class MenuCatScene : MonoBehaviour {
	private bool vist;
	private float timer;
	
	void Start () {
		Time.timeScale = 1;
		timer = 0;
		print("MENU   "+Random.value);
		vist = false;
		audio.Play();
		
	}
	
	void FixedUpdate () {
		
		timer+=Time.fixedDeltaTime;
		
		
		// Fires one full-power shot a second after the menu opens.
		if(!vist && timer > 1)
		{
			vist = true;
			GetComponentInChildren<Gun>().Shoot(1);
		}
		
	}
}
