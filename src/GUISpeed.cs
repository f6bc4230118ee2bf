using UnityEngine;

public class GUISpeed : MonoBehaviour {

	public float rV;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		// Looks up Metro every frame rather than caching it.
		rV = GameObject.Find("Metro").GetComponent<Controller>().v;
		GetComponent<GUIText>().text = rV.ToString();
	}
}
