using UnityEngine;
using System.Collections;

public class FountianElevator : MonoBehaviour 
{
	public AnimationClip down;
	public AnimationClip up;
	
	public bool state = false;
	
	public Player p;
	public EvilFountain ef;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.F))
		{
			// Holding F runs the whole game at triple speed, including the elevator waits.
			Time.timeScale = 3;
		}
		
		if(Input.GetKeyUp(KeyCode.F))
		{
			Time.timeScale = 1;
		}
	}
	
	void Activate()
	{
		// Requests during a playing clip are ignored; state false selects Down, true selects Up.
		if(animation.isPlaying == false)
		{
			if(state == false)
				StartCoroutine(Down());
			else
				StartCoroutine(Up());
		}
	}
	
	IEnumerator Down()
	{
		animation.Stop();
		p.SendMessage("Freeze");
		yield return new WaitForSeconds(2);
		animation.clip = down;
		animation.Play();
	}
	
	void DownFinished()
	{
		// Only the downward trip advances the fountain to Stage1.
		state = true;
		p.SendMessage("Unfreeze");
		ef.Stage1();
	}
	
	IEnumerator Up()
	{
		animation.Stop();
		p.SendMessage("Freeze");
		yield return new WaitForSeconds(2);
		animation.clip = up;
		animation.Play();
	}
	
	void UpFinished()
	{
		state = false;
		p.SendMessage("Unfreeze");
	}
}
