/*
 * Fades this text by the main camera's view angle and distance, showing it in peripheral view
 * unless isVisibleOnLook is set.
 */
using UnityEngine;

public class PeripheralText : MonoBehaviour 
{
	public bool 	isVisibleOnLook = false;
	
	public float 	minAngle = 10;
	public float 	maxAngle = 30;
	
	public float 	minDistance = 3;
	public float 	maxDistance = 8;

	void Start () 
	{}
	
	void Update () 
	{
		float angle = Vector3.Angle(Camera.main.transform.forward, transform.position - Camera.main.transform.position);
		// t runs from 1 at minAngle to 0 at maxAngle; 20 degrees with the defaults gives 0.5.
		float t = 1 - Mathf.Clamp( ( angle - minAngle) / (maxAngle - minAngle) , 0, 1);
		
		if(isVisibleOnLook == false)
			t = 1 - t;
		
	
		float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
		float d = 1 - Mathf.Clamp( ( distance - minDistance) / (maxDistance - minDistance) , 0, 1);

		renderer.material.color = new Color( renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, d * t);
		
	
		// Fires only within minDistance while the angle term hides the text fully; by default that
		// means looking within minAngle.
		if((1-t) * d == 1)
			gameObject.SendMessage("HasBeenSeen", SendMessageOptions.DontRequireReceiver);
		
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1,0,0, 0.2f);
		Gizmos.DrawSphere(transform.position, minDistance);
		Gizmos.color = new Color(0,1,0, 0.2f);
		Gizmos.DrawSphere(transform.position, maxDistance);
		
		if(minDistance > maxDistance)
			maxDistance = minDistance;
	}
}
