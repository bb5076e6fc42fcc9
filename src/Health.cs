/*
 * Tracks hit points, and once damage brings health to zero or below, marks the parent
 * PropelledShip invalid and releases its constraints.
 */
using UnityEngine;
using UnityEngine.UI;
public class Health : MonoBehaviour {
	public float maxHealth = 100f;
	public float health = 100f;
	
	public virtual void takeDamage(float damage){
		health -= damage;
		// Reaching exactly zero counts as defeat, and every later hit calls defeated() again.
		if(health <= 0f){
			defeated();
		}
	}
	
	public virtual bool isValid() {
		if(health > 0f){
			return true;
		}
		return false;
	}
	
	//Destroys phsyics on ship parts
	public virtual void defeated() {
		gameObject.GetComponentInParent<PropelledShip>().isValid = false;
		gameObject.GetComponentInParent<PropelledShip>().disableConstraints();
	}
}
