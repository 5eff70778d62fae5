using UnityEngine;

/// <summary>
/// The map camera. CamZoomIn and CamZoomOut are called as a panel opens and closes; Focus moves
/// the camera to a stage button that is being revealed.
/// </summary>
[System.Serializable]
public class DragCam : MonoBehaviour
{
	public bool zoomIn;

	public virtual void CamZoomIn()
	{
		zoomIn = true;
	}

	public virtual void CamZoomOut()
	{
		zoomIn = false;
	}

	/// <summary>
	/// The camera keeps its own depth and moves on x and y to the given point.
	/// </summary>
	public virtual void Focus(Vector3 pos)
	{
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}
}
