/*
 * Sets up a walking passenger at a random spot and pace, then moves it sideways every frame.
 */
using UnityEngine;

public class PassengersInMenu : MonoBehaviour {
	
	public float speed;
	public float xPos;
	
	void Start () {
		this.GetComponent<Animator>().SetTrigger("walk");
		speed = Random.Range(0.3f,0.7f);
		xPos = Random.Range(-1.1f,1.1f);
		
		this.transform.position = new Vector3(xPos,1.975f,0);
		
		if (this.name == "passenger_4_in" || this.name == "passenger_10_in" || this.name == "passenger_9_in" ) {
			this.transform.position = new Vector3(xPos,1.983f,0);
		}
		
		if (this.name == "passenger_5_in" || this.name == "passenger_8_in") {
			this.transform.position = new Vector3(xPos,1.99f,0);
		}
		
		if (this.name == "passenger_6_in") {
			this.transform.position = new Vector3(xPos,2.028f,0);
		}
		
		
		// Random.Range with int arguments excludes 2, giving a one-in-two chance to flip. Update
		// divides localScale.x by 1.5, so flipped passengers walk left at the same speed.
		if (Random.Range(0,2) == 0)
		    this.transform.localScale=new Vector3(-1.5f,1.5f,0);
	}
	
	void Update () {
		this.transform.Translate(Vector3.right*speed*Time.deltaTime*this.transform.localScale.x/1.5f);
	}
}
