/*
 * Runs a timed trash pickup sequence driven by static flags that Update polls each frame, starting
 * a coroutine and clearing the flag. Truck's open flag plays the cover-open animation after three
 * seconds; trashChild attaches trashObj to parent, then sets Truck.TrashPick; the close flag plays
 * the cover-close animation and later moves trashObj to parent1, bumps Truck.TrigTrash and
 * disables this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This class instantiates introduces Parent-child relationship among objects
public class setParent : MonoBehaviour {

	public Transform trashObj, parent, parent1;
	public static bool trashChild=false;
	public static bool trashUnChild;
	public static bool CloseLiver;
	public Animator anim;
	public static bool CoverOpenTrig;
	
	
	void Start () {
		CloseLiver = false;
		anim = GetComponent<Animator> ();
	}

	void Update () {
		if (trashChild) {
			StartCoroutine(child());
			// Cleared right after starting so that one set flag starts one coroutine, not one per
			// frame.
			trashChild=false;
		}
		if (Truck.TrashCapOpen) {
			StartCoroutine(trashopen());
			Truck.TrashCapOpen=false;
		}
		if (Truck.TrashCapClose) {
			anim.Play ("CoverClose");
			StartCoroutine (Unchild ());
			Truck.TrashCapClose=false;
		}
	}
	//Make trashObj a child of parent
	IEnumerator child()
	{
		yield return new WaitForSeconds(5f);
		trashObj.transform.SetParent (parent);
		yield return new WaitForSeconds(1f);
		Truck.TrashPick = true;
	}

	IEnumerator trashopen()
	{
		yield return new WaitForSeconds(3f);
		anim.Play ("CoverOpen");
		CoverOpenTrig = true;
	}
	IEnumerator Unchild()
	{
		yield return new WaitForSeconds(5f);
		trashObj.transform.SetParent (parent1);
		CloseLiver = true;
		Truck.TrigTrash++;
		// Disabling stops Update polling, so later flag sets are ignored by this instance.
		transform.GetComponent<setParent> ().enabled = false;
	}
}
