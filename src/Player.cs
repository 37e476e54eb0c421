/*
 * Drives the player: feeds movement axes to the child Animator, zero while frozen, sends Activate
 * to colliders tagged Eyes within 6 units and Look to Enemy within 10 along the camera's view, and
 * fades renderer m to black after End. Picking up either idol enables a twirl effect and moves the
 * fountain to stage two, or to stage three when the other idol is already held. Freeze and
 * Unfreeze arrive by message from the elevator.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour 
{
	private Animator 	_animator;
	
	public bool 		aquiredObject 	= false;
	
	public GameObject 	theObject;
	public bool 		aquiredIdol1 	= false;
	public GameObject 	theIdol1;
	public bool 		aquiredIdol2 	= false;
	public GameObject 	theIdol2;
	
	public EvilFountain ef;
	
	public TwirlEffect[] twirls;
	

	public float f = 0;
	public bool impair2 = false;
	
	public Renderer m;
	public bool end = false;
	public bool frozen = false;
	
	void Start () 
	{
		Screen.lockCursor = true;
		
		_animator = GetComponentInChildren<Animator>();
		transform.Translate(Vector3.forward* 0.1f, Space.Self);
		StartCoroutine(RandomBlur());
	}
	
	IEnumerator RandomBlur()
	{
		// f gets a new random value in 0 to 1.5 every 0.5 to 2 seconds; each run starts its
		// successor and ends, so one chain runs.
		f = Random.Range(0.0f, 1.5f);
		yield return new WaitForSeconds(Random.Range(0.5f, 2.0f));
		StartCoroutine(RandomBlur());
	}
	
	void Update () 
	{
		Screen.lockCursor = true;
		
		_animator.SetFloat("Speed", frozen ? 0 : Input.GetAxis("Vertical"));			
		_animator.SetFloat("Strafe", frozen ? 0 : Input.GetAxis("Horizontal"));	
	
		Ray r = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
		
		RaycastHit hit;

	    if (Physics.Raycast (r, out hit, 6))
			if(hit.collider.CompareTag("Eyes"))
				hit.collider.SendMessageUpwards("Activate");

		if (Physics.Raycast (r, out hit, 10))
			if(hit.collider.CompareTag("Enemy"))
				hit.collider.SendMessageUpwards("Look");
		
		if(end)
		{
			m.material.color = Color.Lerp(m.material.color, Color.black, Time.deltaTime);
		}
	}
	
	public void GetTheObject()
	{
		aquiredObject = true;
		theObject.SetActive(true);
	}

	public void GetTheIdol1()
	{
		aquiredIdol1 = true;
		theIdol1.SetActive(true);
		
		Impair1();
		
		if(!aquiredIdol2)
			ef.Stage2();
		else
			ef.Stage3();
	}
	
	public void GetTheIdol2()
	{
		aquiredIdol2 = true;
		theIdol2.SetActive(true);
		Impair2();
		
		if(!aquiredIdol1)
			ef.Stage2();
		else
			ef.Stage3();
	}
	
	void Impair1()
	{
		if(twirls.Length > 0)
			twirls[0].enabled = true;
	}
	
	void Impair2()
	{
		if(twirls.Length > 1)
			twirls[1].enabled = true;
	}
	
	public void End()
	{
		end = true;
	}
	
	void Freeze()
	{
		frozen = true;
	}
	
	void Unfreeze()
	{
		frozen = false;
	}
}
