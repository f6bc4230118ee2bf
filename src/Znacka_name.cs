/*
 * Shows the saved current city's name on this object's TextMesh, defaulting to Prague.
 */
using UnityEngine;

public class Znacka_name : MonoBehaviour {
	
	private string currentCity;
	
	void Start () {
		if (PlayerPrefs.GetString("currentCity") == string.Empty)
			currentCity="Prague";
		else
			currentCity=PlayerPrefs.GetString("currentCity");
		
		this.GetComponent<TextMesh>().text = currentCity;
	}
}
