/*
 * Drops groups of objects as the player rises inside this trigger: climbing past trigger1 or
 * trigger2 gives each object in first or second a Rigidbody and destroys it four seconds later,
 * and ReachedEnd drops third only after both have fired.
 */
using UnityEngine;

public class FountainText : MonoBehaviour {
	
	public GameObject[] 	first;
	public GameObject[] 	second;
	public GameObject[] 	third;
	
	public float 			trigger1 = 0.2f;
	public float 			trigger2 = 0.5f;
	public bool 			trigger3 = false;
	
	void OnTriggerStay(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			float height = other.transform.position.y;
			
			if(trigger1 != -1)
				if(height > trigger1)
				{
					foreach(GameObject g in first)
					{
						g.AddComponent<Rigidbody>();
						Destroy(g, 4);
					}
					// -1 marks the threshold as spent, so this group drops only once and
					// ReachedEnd can see it has fired.
					trigger1 = -1;
				}
			
			if(trigger2 != -1)
				if(height > trigger2)
				{
					foreach(GameObject g in second)
					{
						g.AddComponent<Rigidbody>();
						Destroy(g, 4);
					}
					trigger2 = -1;
				}
			
		}
	}
	
	void ReachedEnd()
	{
		if(trigger3 == false)
			if(trigger1 == -1)
				if(trigger2 == -1)
				{
					foreach(GameObject g in third)
					{
						g.AddComponent<Rigidbody>();
						Destroy(g, 4);
					}
					// Scale reads trigger3 before its balance can react.
					trigger3 = true;
				}
	}
	
	void OnDrawGizmosSelected()
	{
	}
}
