using UnityEngine;

/// <summary>
/// Application state: pause is true while time stands still.
/// </summary>
public class MApplication {
	public static MApplication instance = new MApplication();
	
	public bool pause {
		get { return Time.timeScale == 0; }
		set { Time.timeScale = value ? 0 : 1; }
	}
}
