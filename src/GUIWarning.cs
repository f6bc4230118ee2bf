/*
 * Shows a centred warning for bomb events: each message handler calls Display, which freezes time,
 * hides the pause button and lays out the square texture and text, and then sets the text. Hide
 * undoes these steps and runs from Awake, so the scene starts with timeScale 1 and the warning
 * collapsed.
 */
using UnityEngine;

public class GUIWarning : MonoBehaviour {

	float textureXSize;
	float textureYSize;
	float xPosition;
	float yPosition;
	
	GUITexture warningTexture;
	GUIText warningText;
	GameObject pauseButton;
	
	public bool exploded = false;
	
	string bombInTrain = "Bomb in the train!\n\n\nDon't go slower\nthan 50 kph.\nOtherwise the\ntrain will explode!\n\n\n\n-tap to continue-";
	
	string bombDefused = "Congratulations!\n\n\n\nThe bomb\nhas been defused!\n\n\n\n+200$\n-tap to continue-";
	
	string bombExploded = "Oh no!\n\n\n\nThe bomb\nhas exploded!\n\n\n\n-500$\n-tap to continue-";
	
	void Awake () {
		warningTexture = gameObject.GetComponent<GUITexture>();
		warningText = GameObject.Find("WarningText").GetComponent<GUIText>();
		pauseButton = GameObject.Find("GUI_pauseButton");
		textureXSize = Screen.width * 0.7F;
		textureYSize = textureXSize;
		xPosition = Screen.width * 0.15F;
		// Square 0.7 screen widths across and centred: 1080x1920 gives 756 px at (162, 582).
		yPosition = (Screen.height - textureYSize) / 2;
		warningText.fontSize = Screen.width / 28;
		
		Hide ();
	}
	
	void BombInTrain(){
		Display ();
		warningText.text = bombInTrain;
	}
	
	void BombDefused(){
		Display ();
		warningText.text = bombDefused;
	}
	
	void BombExploded(){
		// Public flag that is set only here; no method in this class clears it.
		exploded = true;
		Display ();
		warningText.text = bombExploded;
	}
	
	void Hide() {
		Time.timeScale = 1;
		pauseButton.SetActive(true);
		warningTexture.pixelInset = new Rect (0,0,0,0);
		warningText.pixelOffset = new Vector2(2000,0);
	}
	
	void Display() {
		Time.timeScale = 0;
		pauseButton.SetActive(false);
		warningTexture.pixelInset = new Rect (xPosition,yPosition, textureXSize, textureYSize);
		warningText.pixelOffset = new Vector2(Screen.width / 2,Screen.height / 2);
	}
}
