/*
 * Puts the objects named Brake! and TapOnJumper on the Overlay sorting layer at order 1 and leaves
 * all others unchanged.
 */
using UnityEngine;

public class SortingLayerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(name == "Brake!")
		{
			GetComponent<Renderer>().sortingLayerName = "Overlay";
			GetComponent<Renderer>().sortingOrder = 1;
		}
		else if(name == "TapOnJumper")
		{
			GetComponent<Renderer>().sortingLayerName = "Overlay";
			GetComponent<Renderer>().sortingOrder = 1;
		}
	}
}
