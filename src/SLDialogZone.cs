/*
 * Holds dialog lines for a spot in the scene. Without a set dialogID it builds one from its x and
 * y position, and a collider tagged Player entering it calls Trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class SLDialogZone : MonoBehaviour {

	public List<SLSceneDialog_Dialog> dialogs = new List<SLSceneDialog_Dialog>();
	public bool skippable = true;
	public string dialogID = string.Empty;


	public void Start()
	{
		if (dialogID.Length <= 0)
		{
			dialogID = GetID();
		}
	}
	
	public string GetID()
	{
		Vector3 s = transform.position;
		
		string dID =  "dialog_" + s.x + "_" + s.y;
		return dID;

	}

	public void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			Trigger();
		}
	}

	public void Trigger()
	{


	}

}
