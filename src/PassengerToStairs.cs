/*
 * Moves this object through a fixed route as a small state machine in currentCheckpoint, which
 * trigger hits advance. At 0 it heads for the nearest Schody_main object. The Schody_main trigger
 * picks a slanted direction for stage 1, and a Schody_1 trigger switches to vertical travel for
 * stage 2. The schody_2 trigger flips the sprite and heads for schody_3 for stage 3, and touching
 * schody_3 destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassengerToStairs : MonoBehaviour {

	private List <GameObject> stairsCheckpoints;
	public int currentCheckpoint;
	private float speed;
	public Vector3 angleToStairs;

	// Use this for initialization
	void Start () {
		// Integer overload, so speed is one of 2 to 8 units per second.
		speed = Random.Range(2, 9);

		stairsCheckpoints = new List <GameObject>();
		stairsCheckpoints.Add(nearestGameObjectWithTag("Schody_main"));
		stairsCheckpoints.Add(nearestGameObjectWithTag("Schody_1"));
		stairsCheckpoints.Add(GameObject.Find("schody_3"));
		// Update reads only slots 0, 1 and 3, and slot 1 only for its name.
		stairsCheckpoints.Add(GameObject.Find("schody_3"));

		GetComponent<Animator>().SetTrigger("walk");
	}
	
	// Update is called once per frame
	void Update () {


		if(currentCheckpoint == 0 || currentCheckpoint == 3)
		{
			transform.position = Vector3.MoveTowards(transform.position, stairsCheckpoints[currentCheckpoint].transform.position, speed * Time.deltaTime);
		}
		else if(currentCheckpoint == 2)
		{
			// Direction depends on which Schody_1 object was nearest at start; speed 6 gives 3
			// units per second.
			if(stairsCheckpoints[1].name == "schody_1_b")
			{
				transform.Translate(Vector3.up * Time.deltaTime * speed/2);
			}
			else 
			{
				transform.Translate(Vector3.up * Time.deltaTime * speed/2 * -1);
			}
		}
		else if(currentCheckpoint == 1)
		{
			transform.Translate(angleToStairs * Time.deltaTime * speed);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Schody_main")
		{
			float stairsAngle = 0;
			if(col.name == "schody_main_b")
			{
				// 135–144 degrees points up-left: 140 gives about (−0.77, 0.64), while 215–224
				// points down-left. Any other name leaves 0, which is straight right.
				stairsAngle = Random.Range(135,145);
			}
			else if(col.name == "schody_main_t")
			{
				stairsAngle = Random.Range(215,225);
			}
			float x = Mathf.Cos (stairsAngle * Mathf.Deg2Rad);
			float y = Mathf.Sin (stairsAngle * Mathf.Deg2Rad);
			
			angleToStairs = new Vector3(x,y,0);
			currentCheckpoint = 1;
			GetComponent<Renderer>().sortingLayerName = "Metro_top";
			GetComponent<Renderer>().sortingOrder = 4;
		}
		else if(col.tag == "Schody_1")
		{
			currentCheckpoint = 2;
		}
		else if(col.name == "schody_2")
		{
			currentCheckpoint = 3;
			transform.localScale = new Vector3(transform.localScale.x*-1,transform.localScale.y,transform.localScale.z);
		}
		else if(col.name == "schody_3")
		{
			Destroy(gameObject, 0.0f);
		}
	}
	
	public GameObject nearestGameObjectWithTag(string tag){
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag(tag);
		
		// Needs at least one tagged object, because an empty array makes this index throw; on ties
		// the first one found is kept.
		GameObject result = gameObjectsWithTag[0];

		float min_distance = Mathf.Infinity;
		foreach(GameObject gameObjectWithTag in gameObjectsWithTag){
			float current_distance = (Vector3.Distance(this.transform.position, gameObjectWithTag.transform.position));
			if(current_distance < min_distance){
				result = gameObjectWithTag;
				min_distance = current_distance;
			}
		}
		return result;
	}
	
}
