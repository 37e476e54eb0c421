// Replacement for iTween (outside code), written from the game's calls: points on a smooth path
// through transforms, and punches that shake an object's position or rotation and die out.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 amount, startPosition;
	Quaternion startRotation;
	float time, elapsed;
	bool rotation;

	// A Catmull-Rom curve through the path's positions: 0 is the first and 1 the last.
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		int n = path.Length - 1;
		float s = Mathf.Clamp(percent, 0, 1) * n;
		int i = Math.Min((int)s, n - 1);
		float t = s - i;
		Vector3 p0 = path[Math.Max(i - 1, 0)].position, p1 = path[i].position, p2 = path[i + 1].position, p3 = path[Math.Min(i + 2, n)].position;
		return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
	}

	public static void DrawPath(Transform[] path)
	{
		int steps = 20 * (path.Length - 1);
		for (int k = 1; k <= steps; k++)
			Gizmos.DrawLine(PointOnPath(path, (k - 1f) / steps), PointOnPath(path, (float)k / steps));
	}

	public static void PunchPosition(GameObject target, Vector3 amount, float time) { Punch(target, amount, time, false); }
	public static void PunchRotation(GameObject target, Vector3 amount, float time) { Punch(target, amount, time, true); }

	static void Punch(GameObject target, Vector3 amount, float time, bool rotation)
	{
		var punch = target.AddComponent<iTween>();
		punch.amount = amount;
		punch.time = time;
		punch.rotation = rotation;
		punch.startPosition = target.transform.position;
		punch.startRotation = target.transform.rotation;
	}

	// Shakes by amount, dying out over time seconds, and ends where it began.
	void Update()
	{
		elapsed += Time.deltaTime;
		float k = elapsed >= time ? 0 : MathF.Sin(elapsed / time * 6 * MathF.PI) * (1 - elapsed / time);
		if (rotation)
			transform.rotation = startRotation * Quaternion.Euler(amount.x * k, amount.y * k, amount.z * k);
		else
			transform.position = startPosition + amount * k;
		if (elapsed >= time)
			Destroy(this);
	}
}
