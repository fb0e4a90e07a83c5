/*
 * Runs the turn order over every TransControl found at Start. NextTrans waits 3 seconds and
 * ignores repeat calls in the meantime. NextTransFoInv then counts surviving players and enemies,
 * reports a loss or a win to GameMenu, and hands camera and control to the next surviving unit in
 * list order, wrapping at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class GAMELogic : MonoBehaviour {
	public static GAMELogic inst;
	
	
	bool wait_next;
	List<Transform> my_transes = new List<Transform>();
	int trans_index;
	// Use this for initialization
	void Start () {
		inst = this;
		foreach(TransControl t in FindObjectsOfType<TransControl>()){
			my_transes.Add(t.transform);
			
		}
		NextTrans();
	}
	
	
	public void NextTrans(){
		if(wait_next)	return;
		wait_next = true;
		Invoke("NextTransFoInv", 3);
	}
	void NextTransFoInv(){
		//следующий трансформ
		wait_next = false;
		
		
		int skipped = 0;
		int enemies=0;
		int player=0;
		
		
		foreach(Transform t	in my_transes){
			if(t){
				if(t.GetComponent<EnemiesControl>()){
					enemies++;
				}else
				if(t.GetComponent<PlayerControl>()){
					player++;
				}
			}
		}
		
		
		if(player == 0){
			GameMenu.Instance.OnEnd(false);
		}
		if(enemies == 0){
			
		
			// The score is 1000 per surviving player unit, so two survivors give 2000.
			GameMenu.Instance.OnEnd(player * 1000, player);
			
			GameObject.Find("Success 1").GetComponent<AudioSource>().Play();
		}
		// Skips destroyed units; skipped stops the search after one full pass when none are left.
		while(!my_transes[trans_index]){
			skipped++;
			trans_index++;
			if(trans_index >=	my_transes.Count)	trans_index = 0;	
			if(skipped > my_transes.Count)	{
				return;
			}
		}
		FindObjectOfType<CameraFolTarget>().SetTarget( my_transes[trans_index]);
		if(my_transes[trans_index].GetComponent<PlayerControl>()){
			my_transes[trans_index].GetComponent<PlayerControl>().SetActive();
		}
		
		print("id="+trans_index);
		
		// Moves past the unit just chosen, so the next turn starts after it.
		trans_index ++;
		if(trans_index >=	my_transes.Count)	trans_index = 0;
		
	}
	
}
