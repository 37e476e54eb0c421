/*
 * Cross-fades two child text labels by distance to the main camera. Near the camera, the first
 * child's text is opaque. Far from it, the second child's text is opaque.
 */
using UnityEngine;

public class ChangingText : MonoBehaviour
{
	private TextMesh _close;
	private Material _closeMaterial;
	public string closeText;
	private TextMesh _far;
	private Material _farMaterial;
	public string farText;
	public float minDistance = 3;
	public float maxDistance = 8;

	private void Start()
	{
		_close = transform.GetChild(0).GetComponent<TextMesh>();
		// Start needs TextMesh components on children 0 and 1. Update changes only the alpha of
		// these materials and keeps their RGB.
		_closeMaterial = _close.renderer.material;
		_close.text = closeText;
		_far = transform.GetChild(1).GetComponent<TextMesh>();
		_farMaterial = _far.renderer.material;
		_far.text = farText;
	}

	private void Update()
	{
		var distance = Vector3.Distance(transform.position, Camera.main.transform.position);

		// With min 3 and max 8, a distance of 5.5 gives 1 - 0.5 = 0.5. At 3 or closer the value is
		// 1, and at 8 or farther it is 0.
		var curValue = 1 - Mathf.Clamp((distance - minDistance)/(maxDistance - minDistance), 0f, 1f);
		
		_closeMaterial.color = new Color(_closeMaterial.color.r,_closeMaterial.color.g,_closeMaterial.color.b,curValue);
		_farMaterial.color = new Color(_farMaterial.color.r,_farMaterial.color.g,_farMaterial.color.b,1-curValue);
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1,0,0,0.2f);
		Gizmos.DrawSphere(transform.position, minDistance);
		Gizmos.color = new Color(0,1,0,0.2f);
		Gizmos.DrawSphere(transform.position, maxDistance);

		// This runs while the object is selected in the editor. It raises maxDistance to
		// minDistance whenever it is set below it.
		if (minDistance > maxDistance)
		{
			maxDistance = minDistance;
		}
	}
}
