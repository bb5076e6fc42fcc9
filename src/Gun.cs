using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour {

	public Vector3 target;
	public Vector3 origin;

	public Ammo ammo;
	public GameObject obj;

	public float delay;

	public float speed = 10f;
	public float launchAngle = 45f;
	public float range = 10f;
	public float reload = 5f;

	//grants possibility of multifire guns
	public virtual bool shoot(){
		Vector3 distance = target - origin;
		aim ();
		// Needs the target strictly inside range and reload counted down to zero or below.
		if(distance.magnitude < getRange() && delay <= 0f){
			fire();
			// Targeting counts delay back down on frames without a shot.
			delay = reload;
			return true;
		}
		return false;
	}

	public virtual void fire(){
		// The shot leaves launchAngle degrees above the line of aim; a negative angle about the right axis tips up.
		Ammo shot = Instantiate(ammo, transform.position, transform.rotation);
		shot.GetComponent<Rigidbody>().velocity = Quaternion.AngleAxis(-launchAngle, transform.right) * transform.forward * speed;
	}
	
	public virtual float getRange(){
		return range;
	}

	public virtual void aim(){
		transform.LookAt(target);
	}

}
