/*
 * Writes PlayerPrefs unlock flags for every city up to the one saved as currentCity, then marks
 * this city-select tile. A locked tile is tinted darkColor, and an unlocked one has its first
 * child deactivated. Cities unlock in the order Prague, Paris, London, New York, Moscow, and an
 * unknown or empty currentCity unlocks only Prague. Flags are only ever set to 1 here, and
 * Scrollable reads them to decide which tile can be picked.
 */
using UnityEngine;

public class CitiesUnlocker : MonoBehaviour {

	public Color darkColor;
	public Sprite zamek;

	// Use this for initialization
	void Start () {
		string city = PlayerPrefs.GetString ("currentCity");

		PlayerPrefs.SetInt ("PragueUnlocked", 1);

		if (city == "Paris") {
			PlayerPrefs.SetInt ("PragueUnlocked", 1);
			PlayerPrefs.SetInt ("ParisUnlocked", 1);
		} else if (city == "London") {
			PlayerPrefs.SetInt ("PragueUnlocked", 1);
			PlayerPrefs.SetInt ("ParisUnlocked", 1);
			PlayerPrefs.SetInt ("LondonUnlocked", 1);
		} else if (city == "New York") {
			PlayerPrefs.SetInt ("PragueUnlocked", 1);
			PlayerPrefs.SetInt ("ParisUnlocked", 1);
			PlayerPrefs.SetInt ("LondonUnlocked", 1);
			PlayerPrefs.SetInt ("NewYorkUnlocked", 1);
		} else if (city == "Moscow") {
			PlayerPrefs.SetInt ("PragueUnlocked", 1);
			PlayerPrefs.SetInt ("ParisUnlocked", 1);
			PlayerPrefs.SetInt ("LondonUnlocked", 1);
			PlayerPrefs.SetInt ("NewYorkUnlocked", 1);
			PlayerPrefs.SetInt ("MoscowUnlocked", 1);
		}

		// The tile is identified by its GameObject name, and GetInt returns 0 for a key never set.
		// A name outside this list takes the final branch and loses its first child.
		if (gameObject.name == "prague_cities" && PlayerPrefs.GetInt ("PragueUnlocked") == 0) {
			ShowLock ();
		} else if (gameObject.name == "paris_cities" && PlayerPrefs.GetInt ("ParisUnlocked") == 0) {
			ShowLock ();
		} else if (gameObject.name == "london_cities" && PlayerPrefs.GetInt ("LondonUnlocked") == 0) {
			ShowLock ();
		} else if (gameObject.name == "newyork_cities" && PlayerPrefs.GetInt ("NewYorkUnlocked") == 0) {
			ShowLock ();
		} else if (gameObject.name == "moscow_cities" && PlayerPrefs.GetInt ("MoscowUnlocked") == 0) {
			ShowLock ();
		} else {
			transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	void ShowLock(){
		gameObject.GetComponent<SpriteRenderer>().color = darkColor;
	}
}
