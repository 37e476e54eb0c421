/*
 * On releasing Fire1 within 2.5 units of the camera, with the _orb child's collider bounds in its
 * frustum, gives the player the object, opens door and removes this pickup.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour 
{
	public Player 		player;
	public GameObject 	door;
	
	void Start () 
	{}
	
	void Update () 
	{
		if (Input.GetButtonUp("Fire1"))
		{
			float d = Vector3.Distance(transform.position, Camera.main.transform.position);
			
			if(d < 2.5f)
			{
				if(ViewCheck.IsInCamView(Camera.main, transform.FindChild("_orb").gameObject))
				{
					player.GetTheObject();
					door.SendMessage("Open");
					DestroyObject(gameObject);
				}
			}
		}
	}
}
