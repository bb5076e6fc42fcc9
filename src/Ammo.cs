/*
 * Projectile that deals 10 damage to whatever it hits, through that object's Health, then destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ammo : MonoBehaviour {
	
	private float damage = 10f;
    public void doDamage(GameObject obj) {
        obj.GetComponent<Health>().takeDamage(damage);
    }

    private void OnCollisionEnter(Collision col) {
        doDamage(col.gameObject);
        Destroy(gameObject);
    }
	
}
