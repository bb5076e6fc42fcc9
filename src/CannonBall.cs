/*
 * On any collision, destroys both the object it hit and itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CannonBall : MonoBehaviour {
	
	private void OnCollisionEnter(Collision col)
	{
		Destroy(col.gameObject);
		Destroy(gameObject);
	}
	
	public void contact() {
	}
}
