using UnityEngine;

/// <summary>
/// End of the battle: records the result, shows it and pauses play.
/// </summary>
public class GameMenu : MonoBehaviour {
	public static GameMenu Instance { get; set; }
	public bool win;
	public int score;
	public int stars;
	
	void Awake () {
		Instance = this;
	}
	
	public void OnEnd(bool win_){
		win = win_;
		print(win ? "WIN score=" + score + " stars=" + stars : "LOSE");
		MApplication.instance.pause = true;
	}
	
	public void OnEnd(int score_, int stars_){
		score = score_;
		stars = stars_;
		OnEnd(true);
	}
}
