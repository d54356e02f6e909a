/*
 * Shows and hides entries of PuzzPlats as the puzzle moves forward, and keeps the indices it last
 * enabled in activePlats. Each activation hides that remembered set, except the platform passed as
 * index, then enables and records the new set. Index 28 completes the puzzle and re-enables every
 * platform, and -1 restores the first four. After completion, all further calls are ignored.
 */
using UnityEngine;
using System.Collections;

public class LandPuzzle : MonoBehaviour {
	
	
	/// <summary>
	/// Holds 28 platforms at indices 0 to 27, so 28 is one past the end and works only as the
	/// completion signal.
	/// </summary>
	public GameObject[] PuzzPlats = new GameObject[28];
	
	private ArrayList activePlats = new ArrayList();
	private bool complete;
	
	public void Start(){
		complete = false;
	}
	
	public void ActivatePlatforms(int[] platNums, int index){
		if (!complete){
			DeActivateActivePlats(index);
			ActivatePlats(platNums, index);
		}
	}
	
	public void ActivatePlatforms(int index){
		if (complete) return;
		if (index == 28){
			complete = true;
			ReactivateAll();
			
			
		}else if(index == -1){
			ReactivateStart();
			
		}else{
			DeActivateActivePlats(index);
			SetPlatActive(index);
			activePlats.Add(index);
			activePlats.TrimToSize();
		}
		
	}
	
	void ReactivateAll(){
		for (int  i = 0; i < PuzzPlats.Length; i++){
			if (!PuzzPlats[i].activeInHierarchy){
				SetPlatActive(i);
			}
		}
	}
	
	void ReactivateStart(){
		for (int  i = 0; i < 4; i++){
			if (!PuzzPlats[i].activeInHierarchy){
				SetPlatActive(i);
			}
			// Indices are recorded even when the platform was already active, so the next
			// activation hides all four.
			activePlats.Add(i);
		}
		activePlats.TrimToSize();
	}
	
	void DeActivateActivePlats(int index){
		print ("in deac plats");
		while(activePlats.Count != 0){
			print("CAP: " + activePlats.Capacity);
			// The passed index is skipped, so the platform just reached stays visible.
			if ((int) activePlats[0] != index)
				PuzzPlats[(int) activePlats[0]].SetActive(false);
			activePlats.RemoveAt(0);
			activePlats.TrimToSize();
		}
		print ("leaving deac plats");
	}
	
	void ActivatePlats(int[] platNums, int index){
		ArrayList newPlats = new ArrayList();
		for (int i = 0; i < platNums.Length; i++){
			SetPlatActive(platNums[i]); 
			newPlats.Add(platNums[i]);
		}
		// The reached platform is recorded as well, so the next call can hide it.
		newPlats.Add(index);
		newPlats.TrimToSize(); 
		activePlats = newPlats;
	}
	
	void SetPlatActive(int index){
		PuzzPlats[index].SetActive(true);
	}
	
	void SetPlatInactive(int index){
		PuzzPlats[index].SetActive(false);
	}
}
