/*
 * Loads Scene2 when 1 is released and Scene1 when 2 is released, from the number row or keypad.
 */
using UnityEngine;

public class SelectGameType : MonoBehaviour 
{
	void Update () 
	{
	    if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Keypad1))
	    {
	        Application.LoadLevel("Scene2");
	    }
	
	    if (Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Keypad2))
	    {
	        Application.LoadLevel("Scene1");
	    }
	}
}
