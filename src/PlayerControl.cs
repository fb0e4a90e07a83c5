using UnityEngine;

/// <summary>
/// Base for any unit that can take a turn; SetActive makes this unit the only active one.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public bool isActive;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public virtual void SetActive (){
		isActive = true;
		foreach(PlayerControl p in FindObjectsOfType<PlayerControl>()){
			if(p.transform.GetInstanceID()!=transform.GetInstanceID()){
				p.isActive = false;
			}
		}
		// Puts the aim button on this unit.
		AngryBatton.inst.SetTarget(transform);
	}
}
