/*
 * Holds a launch speed and aim points, and computes a projectile's range on flat ground.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cannon : MonoBehaviour {

	public float speed = 10f;
	public Vector3 target;
	public Vector3 origin;

	public void aim() {
		Vector3 distance = target - origin;
	}

	public float range(){
		// This is v²·sin(2·45°)/g, so a speed of 10 gives 100/9.81 ≈ 10.19.
		return ((speed * speed * Mathf.Sin(90f * Mathf.Deg2Rad))/9.81f);
	}
}
