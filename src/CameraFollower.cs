/*
 * Places the camera 64 units above and 64 units behind its target, tilted 25 degrees down. It
 * orbits the target about the world up axis on the arrow keys and restores the start placement on
 * R.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {
	public Transform target;
	public Vector3 rotate;
	
	void Start() {
		this.transform.rotation = Quaternion.identity;
		this.transform.Rotate(new Vector3(25,0,0));
		// The target must be assigned before Start runs; with the target at (10, 0, 5) the camera
		// lands at (10, 64, -59).
		this.transform.position = target.transform.position + new Vector3(0, 64, -64);
	}
	
	public void resetPosition() {
		this.transform.rotation = Quaternion.identity;
		this.transform.Rotate(new Vector3(25,0,0));
		this.transform.position = target.transform.position + new Vector3(0, 64, -64);
	}
	
	void Update () {
		if (Input.GetKey (KeyCode.UpArrow)) {
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			// This runs once per frame, so holding the key turns the camera 1 degree per frame and
			// the orbit speed follows the frame rate.
			this.transform.RotateAround(target.position, Vector3.up, 1f);
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			this.transform.RotateAround(target.position, Vector3.up, -1f);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
		}
		if(Input.GetKeyDown(KeyCode.R)) {
			resetPosition();
		}
	}
}
