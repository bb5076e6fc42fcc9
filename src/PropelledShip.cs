/*
 * Drives a rigidbody ship in every physics step. It pushes back against roll or pitch beyond 15
 * degrees and applies WASD thrust and turning to the Player-tagged ship. While lockXZ is set, it
 * forces the rotation to yaw only. Z toggles that lock, turning the rigidbody constraints off or
 * back on.
 */
using UnityEngine;
public class PropelledShip : MonoBehaviour
{
	private Rigidbody rb;
	private bool isPlayer;
	public bool lockXZ = true;
	public bool isValid = true;
	
	private float power = 2, torque = 2;
	private float maxRotX = 145, maxRotY = 360, maxRotZ = 145;
		
	void Start() {
		if(this.gameObject.GetComponent<Rigidbody>() == null) {
			rb = this.gameObject.GetComponentInParent<Rigidbody>();
		}
		else {
			rb = this.gameObject.GetComponent<Rigidbody>();
		}
		// Caps spin at 1 radian per second, which limits how fast turning and stabilizing torques
		// can rotate the ship.
		rb.maxAngularVelocity = 1;
		if(this.gameObject.tag == "Player") {
			isPlayer = true;
		}
	}
	
	void FixedUpdate() {
		
		if(isValid) {
			//stabilize unit if x or z rotation exceeds 15 degree
			if(this.transform.eulerAngles.x > 15 && this.transform.eulerAngles.x < 345)
				stabilizeX(this.transform.eulerAngles.x);
			// Euler angles run from 0 to 360, so the range 15 to 345 means a tilt of more than 15
			// degrees either way; for example, -20 degrees reads as 340.
			if(this.transform.eulerAngles.z > 15 && this.transform.eulerAngles.z < 345)
				stabilizeZ(this.transform.eulerAngles.z);
		}
		//control ship with wasd, z locks ship rotation in place.
		if(isPlayer == true) {
			if(Input.GetKey(KeyCode.W)) {
				// Acceleration mode ignores mass, so power squared gives 4 units per second
				// squared along the ship's own forward axis.
				rb.AddRelativeForce(new Vector3(0, 0, 1) * power * power, ForceMode.Acceleration);
			}
			if(Input.GetKey(KeyCode.D)) {
				rb.AddRelativeTorque(new Vector3(0, 1, 0) * torque, ForceMode.Acceleration);
			}
			if(Input.GetKey(KeyCode.A)) {
				rb.AddRelativeTorque(new Vector3(0, -1, 0) * torque, ForceMode.Acceleration);
			}
			if(Input.GetKey(KeyCode.S)) {
				rb.AddRelativeForce(new Vector3(0, 0, -1) * power * power, ForceMode.Acceleration);
			}
			if(Input.GetKeyDown(KeyCode.Z)) {
				if(lockXZ == true) {
					disableConstraints();
				}
				else {
					lockXZ = true;
					// Relocking freezes height and x/z rotation, then antiTipping stands the ship
					// upright and stops its spin.
					rb.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
					antiTipping();
				}
			}
		}
		//lock unit y rotation
		if(lockXZ == true) {
			// Overwrites any roll or pitch on every step and keeps only the heading.
			this.transform.eulerAngles = new Vector3(0,this.transform.rotation.eulerAngles.y, 0);
		}
	}
	
	//methods for ship control
	public void disableConstraints() {
		lockXZ = false;
		rb.constraints = RigidbodyConstraints.None;
	}
	
	private void antiTipping() {
		this.transform.rotation = Quaternion.AngleAxis(this.transform.rotation.eulerAngles.y, new Vector3(0, 1, 0));
		rb.angularVelocity = Vector3.zero;
	}
	
	private void stabilizeX(float angle) {
		if(angle < 180)
			rb.AddRelativeTorque(new Vector3(-rb.mass * ((angle * angle)/maxRotX), 0, 0), ForceMode.Acceleration);
		else {
			// Angles past 180 are mirrored so the torque grows with the size of the tilt; 30 gives
			// -mass*900/145, about -6.2*mass, and 330 becomes 30 with the opposite sign.
			angle = 360 - angle;
			rb.AddRelativeTorque(new Vector3(rb.mass * ((angle * angle)/maxRotX), 0, 0), ForceMode.Acceleration);
		}
	}
	private void stabilizeZ(float angle) {
		if(angle < 180)
			rb.AddRelativeTorque(new Vector3(0,0,-rb.mass * ((angle * angle)/maxRotZ)), ForceMode.Acceleration);
		else {
			angle = 360 - angle;
			rb.AddRelativeTorque(new Vector3(0,0,rb.mass * ((angle * angle)/maxRotZ)), ForceMode.Acceleration);
		}
	}
}
