/*
 * Collects every Health object at wake and takes the Player-tagged one as player. Every spawnTime
 * seconds it spawns enemy_1 near that player.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitMapper : MonoBehaviour {
	public GameObject player;
	public GameObject enemy_1;
	public float timer;
	public List<Health> all = new List<Health>();
	public float spawnTime = 10f;
	
	private void Awake() {
		Health[] healths = FindObjectsOfType<Health>();
		foreach(Health health in healths) {
			this.all.Add(health);
			if(health.gameObject.tag == "Player") {
				player = health.gameObject;
			}
		}
	}
	
	public void spawn(Vector3 pos) {
		// Offsets are whole numbers from 100 to 999 on x and z, so enemies always appear on the
		// positive x and z side of the player, at the player's height.
		Instantiate(this.enemy_1, new Vector3(pos.x + Random.Range(100, 1000), pos.y, pos.z + Random.Range(100, 1000)), Quaternion.identity);
	}
	
	private void Update() {
		timer += Time.deltaTime;
		if(timer >= spawnTime) {
			spawn(player.transform.position);
			timer = 0;
		}
	}
}
