/*
 * Forwards trigger enter, stay and exit as configurable messages to target, skipping any event
 * whose message is empty. With checkTag empty any collider fires SendMessage on target alone;
 * otherwise only colliders with that tag fire, and the message goes to target and its ancestors.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour 
{
	public string 		messageOnEnter;
	public string 		messageOnStay;
	public string 		messageOnExit;
	
	public GameObject 	target;
	
	public string		checkTag;
	
	public void OnTriggerEnter(Collider other)
	{
		if (messageOnEnter != string.Empty)
		{
			if (checkTag == string.Empty)
			{
				target.SendMessage(messageOnEnter);	
			}
			else if (other.CompareTag(checkTag))
			{
				target.SendMessageUpwards(messageOnEnter);	
			}
		}
	}

	public void OnTriggerStay(Collider other)
	{
		if(messageOnStay != string.Empty)
		{
			if(checkTag == string.Empty)
			{
				target.SendMessage(messageOnStay);
			}
			else if (other.CompareTag(checkTag))
			{
				target.SendMessageUpwards(messageOnStay);	
			}
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if(messageOnExit != string.Empty)
		{
			if(checkTag == string.Empty)
			{
				target.SendMessage(messageOnExit);
			}
			else if (other.CompareTag(checkTag))
			{
				target.SendMessageUpwards(messageOnExit);	
			}
		}
	}	
}
