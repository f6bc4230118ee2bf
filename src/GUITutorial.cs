/*
 * Shows a tutorial image with time frozen: Start sets timeScale to 0, shifts five GUI objects 50
 * units right, sizes the image and increments numberOfPlays. A tap released on the image restores
 * time, shifts them back and collapses the image to a zero rect.
 */
using UnityEngine;

public class GUITutorial : MonoBehaviour {

	GUITexture guitexture;
	public GameObject header;
	public GameObject line;
	public GameObject stats;
	public GameObject pausebutton;
	public GameObject guitexts;
	
	// Use this for initialization
	void Start () {
		guitexture = GetComponent<GUITexture>();
		Time.timeScale = 0;
		HideAwayGUI(header);
		HideAwayGUI(line);
		HideAwayGUI(stats);
		HideAwayGUI(pausebutton);
		HideAwayGUI(guitexts);
		
		// Full screen height at a 116:174 ratio, centred: height 1920 and width 1080 give width
		// 1280 and x = -100.
		guitexture.pixelInset = new Rect((Screen.width - (Screen.height*116/174))/2, 0, Screen.height*116/174, Screen.height);
		PlayerPrefs.SetInt("numberOfPlays", PlayerPrefs.GetInt("numberOfPlays")+1);
	}
	void HideAwayGUI (GameObject gui) {
		gui.transform.position = new Vector3(gui.transform.position.x + 50, gui.transform.position.y, gui.transform.position.z);
	}
	
	void ShowAgainGUI (GameObject gui) {
		gui.transform.position = new Vector3(gui.transform.position.x - 50, gui.transform.position.y, gui.transform.position.z);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (guitexture.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0)){
			
			Time.timeScale = 1;
			
			ShowAgainGUI(header);
			ShowAgainGUI(line);
			ShowAgainGUI(stats);
			ShowAgainGUI(pausebutton);
			ShowAgainGUI(guitexts);
			
			guitexture.pixelInset = new Rect (0,0,0,0);
		}
	}
}
