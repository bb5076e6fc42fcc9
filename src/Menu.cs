/*
 * At start, builds a simple menu on this object's canvas: a Quit button at the top-left and an
 * instruction text below it. Escape toggles the menu and End quits the application. Visibility is
 * handled through a CanvasGroup, which must sit on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UIExtensions;

public class Menu : MonoBehaviour {
	private Canvas master;
	public Font font;

	private void Start() {
		master = this.gameObject.GetComponent<Canvas>();
		drawMenu();
	}

	private void drawMenu() {
		GameObject quitButton = new GameObject("Quit Button");
		ButtonExtensions.createButton(quitButton, this.gameObject.GetComponent<Canvas>(), this.font).text = "Quit";
		// SetLT takes a top-left corner, so the button's upper-left corner is placed at the parent
		// rect's left edge and top edge.
		RectExtensions.SetLT(quitButton.GetComponent<RectTransform>(), new Vector2( GetComponentInParent<RectTransform>().rect.xMin, GetComponentInParent<RectTransform>().rect.yMax ));
		quitButton.GetComponent<Button>().onClick.AddListener(Quit);
		drawHelp();
	}
	//display the instructions
	private void drawHelp() {
		//create the gameobject to be used as a textbox
		GameObject text = new GameObject("Instructions");
		//add textbox specific stylings
		Text content = text.AddComponent<Text>();
		content.text = " Instructions: \n W - Forward \n S - Reverse \n A - Left Turn \n D - Right Turn \n Use Left and Right Arrow Keys to rotate the camera.\n ESC to bring up or close the menu \n Pause button to pause \n R to reset camera \n Z to disable or enable x and z rotation lock";
		content.horizontalOverflow = HorizontalWrapMode.Overflow;
		content.verticalOverflow = VerticalWrapMode.Overflow;
		content.font = this.font;
		text.transform.SetParent(master.transform);
		//set the textbox to the upper left-hand corner of the menu
		RectExtensions.SetLT(text.GetComponent<RectTransform>(), new Vector2( GetComponentInParent<RectTransform>().rect.xMin, GetComponentInParent<RectTransform>().rect.yMax / 3));
	}
	
	/// <summary>
	/// Any alpha above zero counts as shown, so one call hides the menu and blocks input to its
	/// controls, and the next call shows it again.
	/// </summary>
	public void SetVisible() {
		if(this.gameObject.GetComponent<CanvasGroup>().alpha > 0) {
			this.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
			this.gameObject.GetComponent<CanvasGroup>().interactable = false;
		}
		else {
			this.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
			this.gameObject.GetComponent<CanvasGroup>().interactable = true;
		}
	}

	//check for input
	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			SetVisible();
		}
		if(Input.GetKeyDown(KeyCode.End)) {
			Quit();
		}
	}
	//quit the game
	public void Quit() {
		// Application.Quit has no effect while the game runs inside the Unity editor.
		Application.Quit();
	}
}
