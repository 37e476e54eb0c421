/*
 * Tips a balance while the player is in its trigger, FountainText's third group has dropped, obj
 * is in the camera frustum and this object sits at least angleThreshold degrees off the view
 * center. Meanwhile renderers fade in and state fills; at full state it sends Activate to the
 * elevator, shakes the GameController object and plays a sound. Otherwise renderers fade out and
 * state returns to zero.
 */
using UnityEngine;

public class Scale : MonoBehaviour 
{
	public float 			state 		= 0;
	private bool			_hasSent 	= false;
	
	public Transform 		scale;
	public Transform[]		buckets;
	
	public bool				isVisible;
	public float			angleThreshold = 30;
	
	public FountianElevator fountain;
	public GameObject		obj;
	
	private bool			_playerInRange;

	Renderer[] renderers;
	
	public FountainText		ft;
	
	public AudioSource 		sound;
	
	void Start () 
	{
		renderers = GetComponentsInChildren<Renderer>();
	}
	
	void Update () 
	{
		float angle = Vector3.Angle(Camera.main.transform.forward, transform.position - Camera.main.transform.position);
		
		if(ViewCheck.IsInCamView(Camera.main, obj) && ft.trigger3)
		{
			if(angle < angleThreshold)
				isVisible = false;
			else
				isVisible = true;
		}
		else
			isVisible = false;
		
		if(isVisible && _playerInRange)
		{
			foreach(Renderer r in renderers)
			{
				Color c = r.material.color;
				r.material.color = Color.Lerp(c, new Color(c.r, c.g, c.b, 1), Time.deltaTime * 7);
			}
			
			state += Time.deltaTime*0.25f;
			// 0.25 per second fills state in four seconds, and the clamp lets state reach exactly
			// 1.
			state = Mathf.Clamp(state, 0, 1);
			
			if(state == 1 && !_hasSent)
			{
				fountain.SendMessage("Activate");
				_hasSent = true;
				iTween.PunchPosition(GameObject.FindGameObjectWithTag("GameController"), Random.insideUnitSphere * 0.4f, 1.0f);
				iTween.PunchRotation(GameObject.FindGameObjectWithTag("GameController"), Random.insideUnitSphere * 0.4f, 1.0f);
				
				sound.Play();
			}
		}
		else
		{
			if(state != 0)
			{
				state = 0;
				// Clearing _hasSent lets a later full fill activate the elevator again.
				_hasSent = false;
			}
			
			foreach(Renderer r in renderers)
			{
				Color c = r.material.color;
				r.material.color = Color.Lerp(c, new Color(c.r, c.g, c.b, 0), Time.deltaTime * 7);
			}
		}
		
		scale.localRotation = Quaternion.Euler(90,0,-20 + 40*state);
		
		foreach(Transform t in buckets)
		{
			t.localRotation = Quaternion.Euler(0,0,20 - 40*state);
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
			_playerInRange = true;
	}
	
	void OnTriggerExit(Collider other) 
	{
		if(other.CompareTag("Player"))
			_playerInRange = false;
	}
}
