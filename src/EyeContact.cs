/*
 * Turns an object toward or away from the main camera, depending on the chosen behaviour. Activate
 * and Look set _triggered and hasRun, and Update then rotates the object each frame.
 * ViewCheck.IsInCamView decides when the turning stops. Reset restores the local rotation saved in
 * Start.
 */
using UnityEngine;

public class Eyecontact : MonoBehaviour 
{
	private bool _triggered;
	private Quaternion _baseRot;
	/// <summary>
	/// This is set together with _triggered and is never cleared here, so each behaviour triggers
	/// at most once.
	/// </summary>
	public bool hasRun;

	public Behaviours behaviour;

	public Vector3 awayRotation;
	public float exitAngle = 90;

	public enum Behaviours
	{
		LookWhenEyeContact,
		LookAwayWhenEyeContact,
		LookWhenNotEyeContact,
	}

	private void Start()
	{
		_baseRot = transform.localRotation;
	}

	private void Update()
	{
		switch (behaviour)
		{
			case Behaviours.LookAwayWhenEyeContact:
				if (_triggered)
				{
					// Eases toward the saved rotation plus awayRotation, in Euler degrees. The
					// Lerp factor is deltaTime, so the turn slows as it nears the target.
					transform.localRotation =
						Quaternion.Lerp(transform.localRotation,
						                Quaternion.Euler(_baseRot.eulerAngles.x + awayRotation.x,
						                                 _baseRot.eulerAngles.y + awayRotation.y,
						                                 _baseRot.eulerAngles.z + awayRotation.z), Time.deltaTime);

					// Once the object leaves the camera view, it snaps back and stops turning,
					// while hasRun stays true.
					if (!ViewCheck.IsInCamView(Camera.main, this.gameObject))
					{
						Reset();
						_triggered = false;
					}
				}
				break;
			case Behaviours.LookWhenEyeContact:
				if (_triggered)
				{
					transform.rotation = Quaternion.Lerp(transform.rotation,
					                                     Quaternion.LookRotation(
						                                     Camera.main.transform.position - transform.position,
						                                     Vector3.up), Time.deltaTime*0.3f);

					if (!ViewCheck.IsInCamView(Camera.main, this.gameObject))
					{
						Reset();
						_triggered = false;
					}
				}
				break;
			case Behaviours.LookWhenNotEyeContact:
				// Turns toward the camera only before Look fires and only while the object is in
				// view. After Look, Reset leaves it at the saved rotation.
				if (!_triggered && ViewCheck.IsInCamView(Camera.main, this.gameObject))
				{
					transform.rotation = Quaternion.Lerp(transform.rotation,
					                                     Quaternion.LookRotation(
						                                     Camera.main.transform.position - transform.position,
						                                     Vector3.up), Time.deltaTime*0.3f);
				}
				break;
		}
	}

	private void Reset()
	{
		transform.localRotation = _baseRot;
	}

	private void Activate()
	{
		switch (behaviour)
		{
			case Behaviours.LookAwayWhenEyeContact:
				if (!hasRun && !_triggered)
				{
					_triggered = true;
					hasRun = true;
				}
				break;
			case Behaviours.LookWhenEyeContact:
				if (!hasRun && !_triggered)
				{
					_triggered = true;
					hasRun = true;
				}
				break;
		}
	}

	private void Look()
	{
		if (behaviour == Behaviours.LookWhenNotEyeContact && !hasRun && !_triggered)
		{
			_triggered = true;
			hasRun = true;
			Reset();
		}
	}
}
