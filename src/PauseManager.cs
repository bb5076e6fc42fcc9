/*
 * The Pause key toggles the time scale between 0 and 1 and shows this object's Text only while
 * paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour {
    
	void Start () {
	}

	void Update () {
        if(Input.GetKeyDown(KeyCode.Pause)) {
			pause();
        }
	}

	private void pause () {
        Time.timeScale = (Time.timeScale == 0) ? 1 : 0;
        this.GetComponent<UnityEngine.UI.Text>().enabled = Time.timeScale == 0;
	}
}
