/*
 * True when obj's collider bounds touch the camera frustum; occlusion is not considered.
 */
using UnityEngine;

public class ViewCheck : MonoBehaviour 
{
	public static bool IsInCamView (Camera cam, GameObject obj)
	{
		Plane[] cameraFrustumPlanes = GeometryUtility.CalculateFrustumPlanes(cam);
		return GeometryUtility.TestPlanesAABB(cameraFrustumPlanes, obj.collider.bounds);
	}
	
}
