using UnityEngine;

public class GUISpeed : MonoBehaviour {

	public float rV;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		// Looks up Metro every frame rather than caching it.
		GameObject metro;
		Controller controller;
		metro = GameObject.Find("Metro");
		controller = metro.GetComponent<Controller>();
		rV = controller.v;
		GetComponent<GUIText>().text = rV.ToString();
	}
}
