/*
 * Lets callers turn this pivot to face backward (180 degrees about y) or forward (zero rotation)
 * by setting its local rotation in one step.
 */
using UnityEngine;

public class Pivotrotate : MonoBehaviour {

	// Use this for initialization
	bool CameraMove,CameraMovefront;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (CameraMove) {
		}
		
		if (CameraMovefront) {	
			CameraMovefront = false;
		}
	}
	public void SetcameraFlag()
	{
		transform.localRotation = Quaternion.Euler(0.0f,180.0f,0.0f);
	}

	public void SetCameraFlagfront(){
		
		transform.localRotation = Quaternion.Euler(0.0f,0.0f,0.0f);
	}
}
