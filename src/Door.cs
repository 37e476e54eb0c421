using UnityEngine;

public class Door : MonoBehaviour 
{
	// Sent by PickUpObject when the orb is taken; plays the door's opening clip.
	void Open()
	{
		animation.Play();
	}
}
