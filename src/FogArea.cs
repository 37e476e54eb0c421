/*
 * Eases scene fog toward targetFog while the player stays in this trigger.
 */
using UnityEngine;

public class FogArea : MonoBehaviour 
{
	
	
	public float 	targetFog;
	public float	speed;
	
	void OnTriggerStay(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			// Each step closes deltaTime*speed of the remaining gap, so fog approaches targetFog
			// gradually.
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity , targetFog, Time.deltaTime * speed );
		}
	}

	public Color color = Color.blue;
	void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawCube(transform.position + GetComponent<BoxCollider>().center, GetComponent<BoxCollider>().size);
	}
}
