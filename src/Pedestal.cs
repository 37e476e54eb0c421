using UnityEngine;
using System.Collections;

public class Pedestal : MonoBehaviour
{

	public Player player;
	public GameObject[] tokens;
	public GlowEffect ge;

	public GlowEffect[] ges;

	public bool forRift = true;

	bool playerInside = false;

	void OnTriggerStay (Collider other)
	{
		// Only the player counts as inside the trigger, not other colliders.
		if (other.CompareTag ("Player"))
			playerInside = true;
	}

	void OnTriggerExit (Collider other)
	{
		if (other.CompareTag ("Player"))
			playerInside = false;
	}

	void Update ()
	{
		// The press is read on each rendered frame, and counts while the player is inside the trigger.
		if (Input.GetButtonDown ("Fire1")) {
			if (playerInside) {

				// Both idols and the object must all be held, or the press does nothing.
				if (player.aquiredIdol1 && player.aquiredIdol2 && player.aquiredObject) {

					// The ending runs once: Update stops here, the coroutine goes on.
					enabled = false;
					StartCoroutine (End ());
				}
			}
		}
	}

	IEnumerator End ()
	{
		player.SendMessage ("Freeze");
		player.theObject.SetActive (false);
		player.theIdol1.SetActive (false);
		player.theIdol2.SetActive (false);

		// Enable Tokens
		foreach (GameObject go in tokens) {
			go.SetActive (true);
		}

		yield return new WaitForSeconds (0.7f);

		// With forRift, both glow effects in ges flicker together, so ges needs at least two
		// entries; otherwise only ge flickers.
		if (!forRift) {
				ge.enabled = true;
				yield return new WaitForSeconds (0.01f);
				ge.enabled = false;
				yield return new WaitForSeconds (0.03f);
				ge.enabled = true; 
				yield return new WaitForSeconds (0.05f);
				ge.enabled = false; 
				yield return new WaitForSeconds (0.02f);
				ge.enabled = true; 
		} else {
			ges[0].enabled = true;
			ges[1].enabled = true;

			yield return new WaitForSeconds (0.01f);
			ges[0].enabled = false;
			ges[1].enabled = false;

			yield return new WaitForSeconds (0.03f);

			ges[0].enabled = true;
			ges[1].enabled = true;

			yield return new WaitForSeconds (0.05f);

			ges[0].enabled = false;
			ges[1].enabled = false;

			yield return new WaitForSeconds (0.02f);

			ges[0].enabled = true;
			ges[1].enabled = true;
		}


		player.End ();

		// This delay lets the player's end sequence play before the "Dead" scene loads.
		yield return new WaitForSeconds (2.0f);

		Application.LoadLevel ("Dead");
	}
}
