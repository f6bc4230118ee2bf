/*
 * Shows the city saved under currentCity on this object's TextMesh at start.
 */
using UnityEngine;

public class Destination : MonoBehaviour {

	string destination;

	// Use this for initialization
	void Start () {
		destination = PlayerPrefs.GetString ("currentCity");

		GetComponent<TextMesh>().text = destination;
	}

}
