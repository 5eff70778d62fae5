/*
 * Copies the UI camera's orthographic size onto this object's camera in Update, and writes only
 * when the two differ. thisCamera comes from Awake; uiCamera has to be assigned on the component.
 */
using UnityEngine;
using System;

[Serializable]
// Keeps this camera's orthographic size equal to the UI camera's.
public class OrbCameraSize : MonoBehaviour
{
	
	public Camera uiCamera;
	
	private Camera thisCamera;
	
	
		public virtual void OnDestroy()
		{
			this.uiCamera = null;
			this.thisCamera = null;
		}
		
		public virtual void Awake()
		{
			this.thisCamera = (Camera)this.GetComponent(typeof(Camera));
		}
		
		public virtual void Start()
		{
		}
		
		public virtual void Update()
		{
			// Checked every frame, so zoom changes on the UI camera show up on this camera in the
			// same frame.
			if (this.thisCamera.orthographicSize != this.uiCamera.orthographicSize)
			{
				this.thisCamera.orthographicSize = this.uiCamera.orthographicSize;
			}
		}
		
		public virtual void Main()
		{
		}
}
