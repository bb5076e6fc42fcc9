/*
 * Each frame, keeps one target from the list that is within vision range and passes its position
 * to every child Gun, which fires when in range and reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class Targeting : MonoBehaviour {
	private GameObject target;
	public List<GameObject> targets = new List<GameObject>();
	private List<Gun> guns = new List<Gun>();
	private int vision = 2000;

	public void Start () {
		Gun[] g = gameObject.GetComponentsInChildren<Gun>();
		foreach(Gun gun in g){
			guns.Add(gun);
		}
	}

	public void Update () {
		if(target == null){
			foreach (GameObject candidate in targets) {
				Vector3 distance = candidate.transform.position - transform.position;
				if (distance.magnitude <= vision && candidate != gameObject) {
					// Later qualifying candidates overwrite earlier ones, so the last one in list
					// order wins.
					target = candidate;
				}
			}
		}
		if(target != null) {
			foreach(Gun gun in guns){
				gun.target = target.transform.position;
				gun.origin = transform.position;
				if(!gun.shoot()){
					// The reload delay counts down only on frames when the gun doesn't fire.
					gun.delay = gun.delay - Time.deltaTime;
				}
			}
			Vector3 distance = target.transform.position - transform.position;
			
			//removes out of vision
			if (distance.magnitude > vision) {
				// The next frame then rescans the list for a new target.
				target = null;
			}
		}
	}
    
}
