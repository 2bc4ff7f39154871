/*
 * On OnClick, executes the onClick delegate list if EventDelegate.IsValid accepts it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyButton : MonoBehaviour 
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	
	void OnClick()
	{
		if (EventDelegate.IsValid(onClick))
		{
			EventDelegate.Execute(onClick);
		}
	}
}
