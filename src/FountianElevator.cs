/*
 * Runs an animated elevator: Activate freezes the player, waits two seconds and plays the down or
 * up clip chosen by state; DownFinished and UpFinished flip state, clear moving and unfreeze the
 * player, and DownFinished also starts the fountain's first stage. Holding F triples game speed.
 */
using UnityEngine;
using System.Collections;

public class FountianElevator : MonoBehaviour 
{
	public AnimationClip down;
	public AnimationClip up;
	
	public bool state = false;
	bool moving = false;
	
	public Player p;
	public EvilFountain ef;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.F))
		{
			Time.timeScale = 3;
		}
		
		if(Input.GetKeyUp(KeyCode.F))
		{
			Time.timeScale = 1;
		}
	}
	
	void Activate()
	{
		// Requests during the wait or a playing clip are ignored; state false selects Down, true selects Up.
		if(animation.isPlaying == false && moving == false)
		{
			if(state == false)
				StartCoroutine(Down());
			else
				StartCoroutine(Up());
		}
	}
	
	IEnumerator Down()
	{
		moving = true;
		animation.Stop();
		p.SendMessage("Freeze");
		// WaitForSeconds uses scaled time, so holding F shortens this wait.
		yield return new WaitForSeconds(2);
		animation.clip = down;
		animation.Play();
	}
	
	void DownFinished()
	{
		state = true;
		moving = false;
		p.SendMessage("Unfreeze");
		ef.Stage1();
	}
	
	IEnumerator Up()
	{
		moving = true;
		animation.Stop();
		p.SendMessage("Freeze");
		yield return new WaitForSeconds(2);
		animation.clip = up;
		animation.Play();
	}
	
	void UpFinished()
	{
		state = false;
		moving = false;
		p.SendMessage("Unfreeze");
	}
}
