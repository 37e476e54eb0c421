/*
 * Scores how directly and closely the main camera views this word, shows it only when it is the
 * last word seen or the next one expected, and reports to Poem through TextSeen when the score
 * passes 0.8.
 */
using UnityEngine;

public class PoemSegment : MonoBehaviour 
{
	public Poem 	poem;
	public int 		ID;
	public bool 	hasBeenLooked = false;
	public float	i;
	
	public float 	minAngle = 10;
	public float 	maxAngle = 30;
	
	public float 	minDistance = 3;
	public float 	maxDistance = 8;
	
	void Start () 
	{

	}
	
	void Update () 
	{
		float angle = Vector3.Angle(Camera.main.transform.forward, transform.position - Camera.main.transform.position);
		// t falls from 1 at minAngle to 0 at maxAngle and d likewise over the distances; 20
		// degrees at 5 units gives 0.5 times 0.6, so 0.3.
		float t = 1 - Mathf.Clamp( ( angle - minAngle) / (maxAngle - minAngle) , 0, 1);
	
		float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
		float d = 1 - Mathf.Clamp( ( distance - minDistance) / (maxDistance - minDistance) , 0, 1);
		
		i = t * d;
		
		if(poem.lastViewedID == ID || poem.lastViewedID == (ID - 1))
			renderer.material.color = new Color( renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, d * t);
		else
			renderer.material.color = new Color( renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0);
		
		// Sent every frame above 0.8; repeats do not advance Poem, since only lastViewedID plus
		// one counts.
		if(t * d > 0.8f)
			HasBeenSeen();
		
		if(poem.lastViewedID == ID && ID != poem.texts.Count -1)
		{
			if(t * d < 0.6f)
			{
				
			}
		}
	}
	
	public void Reset()
	{
		hasBeenLooked = false;
	}
	
	public void HasBeenSeen()
	{
		hasBeenLooked = true;
		gameObject.SendMessageUpwards("TextSeen", ID);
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
