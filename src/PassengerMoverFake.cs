/*
 * Moves passengers for the train named FakeMetro in the same door-to-inside and door-to-escalator
 * flow as PassengerMover, but without fares or train speed checks. Update polls each frame until a
 * FakeMetro object exists, then caches its MetroFake script and the "Fake" door and inside points.
 * From then on, boarding follows MetroFake.DoorIsOpen. Outgoing passengers rank the Escalator_out
 * objects in Start and are destroyed on touching Escalator_end.
 */
using UnityEngine;

public class PassengerMoverFake : MonoBehaviour {

	private Transform di1, di2, di3, ii1, ii2, ii3;
	private float dist1, dist2, dist3, minDist;
	private float speed;
	public int randomEscalator;
	public bool closeToDoor;
	public bool closeToEscalator;
	private string escalatorName;
	private GameObject[] escalatorsOut;
	private GameObject firstClosest, secondClosest, thirdClosest, fourthClosest;
	private float firstDistance, secondDistance, thirdDistance;
	private GameObject fakeMetro;
	private MetroFake metroFakeScript;
	private bool fakeMetroSpawned;
	public bool meziStanice;

	void Start () {
		
		// The speed is a whole number from 5 to 8, since the upper bound is excluded.
		speed = Random.Range(5,9);
		// Here slot 1 means the nearest escalator. meziStanice picks 1 or 2. Otherwise 0 to 3 is
		// drawn, and 0 falls to the last branch of GoToEscalator, so all four slots are equally
		// likely.
		if( gameObject.tag == "passenger_out") {
			if ( meziStanice == true ) {
				randomEscalator = Random.Range(1,3);
			}
			else
			{
				randomEscalator = Random.Range(0,4);
			}
			FindNearestEscalators();
		}
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Renderer>().sortingOrder = -Mathf.CeilToInt(transform.position.y*10);
		// The door points stay null until the else-if below has cached them, so the movement
		// branches wait for that.
		if(fakeMetroSpawned == true) {
			if ((metroFakeScript.DoorIsOpen == true) && gameObject.tag == "passenger_in" && closeToDoor == false ) {
				GoToDoor();
				GetComponent<Animator>().SetTrigger("walk");
			} 
			else if (metroFakeScript && gameObject.tag == "passenger_in" && closeToDoor == true) {
				GoInside();
				GetComponent<Animator>().SetTrigger("walk");
			} else if (gameObject.tag == "passenger_out" && closeToDoor == false && closeToEscalator == false) {
				GoToDoor();
				GetComponent<Animator>().SetTrigger("walk");
			} else if (gameObject.tag == "passenger_out" && closeToDoor == true && closeToEscalator == false) {
				GoToEscalator();
				GetComponent<Animator>().SetTrigger("walk");
			} else if (gameObject.tag == "passenger_out" && closeToEscalator == true && closeToDoor == false) {
				GoOutside();
				GetComponent<Animator>().SetTrigger("idle");
			} else {
				GetComponent<Animator>().SetTrigger("idle");
			}
		}
		else if(GameObject.Find("FakeMetro") != null){
			fakeMetro = GameObject.Find("FakeMetro");
			metroFakeScript = fakeMetro.GetComponent<MetroFake>();
			fakeMetroSpawned = true;
			di1 = GameObject.Find("di1Fake").transform;
			di2 = GameObject.Find("di2Fake").transform;
			di3 = GameObject.Find("di3Fake").transform;
			ii1 = GameObject.Find("ii1Fake").transform;
			ii2 = GameObject.Find("ii2Fake").transform;
			ii3 = GameObject.Find("ii3Fake").transform;
		}
	}

	/// <summary>
	/// This chooses the nearest door point again each frame, with earlier points winning ties.
	/// closeToDoor is set one frame after landing, because dist is measured before the step.
	/// </summary>
	void GoToDoor() {
		dist1 = Vector3.Distance(transform.position, di1.position);
		dist2 = Vector3.Distance(transform.position, di2.position);
		dist3 = Vector3.Distance(transform.position, di3.position);
		minDist = Mathf.Min(dist1, dist2, dist3);
		if (minDist == dist1) {
			transform.position = Vector3.MoveTowards(transform.position, di1.position, speed * Time.deltaTime);
			if (dist1 == 0) {
				closeToDoor = true;
				closeToEscalator = false;
			}
		} else if (minDist == dist2) {
			transform.position = Vector3.MoveTowards(transform.position, di2.position, speed * Time.deltaTime);
			if (dist2 == 0) {
				closeToDoor = true;
				closeToEscalator = false;
			}
		} else if (minDist == dist3) {
			transform.position = Vector3.MoveTowards(transform.position, di3.position, speed * Time.deltaTime);
			if (dist3 == 0) {
				closeToDoor = true;
				closeToEscalator = false;
			}
		}
	}

	/// <summary>
	/// Pairs the inside point with the door through the dist and minDist values left by the last
	/// GoToDoor call. Boarding passengers here are destroyed without any money message.
	/// </summary>
	void GoInside () {
		if (minDist == dist1) {
			transform.position = Vector3.MoveTowards(transform.position, ii1.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii1.position) == 0){
				Debug.Log("FakePassenger in train!");
				Destroy(gameObject, 0f);
			}
		} else if (minDist == dist2) {
			transform.position = Vector3.MoveTowards(transform.position, ii2.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii2.position) == 0){
				Debug.Log("FakePassenger in train!");
				Destroy(gameObject, 0f);
			}
		} else if (minDist == dist3) {
			transform.position = Vector3.MoveTowards(transform.position, ii3.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii3.position) == 0){
				Debug.Log("FakePassenger in train!");
				Destroy(gameObject, 0f);
			}
		}
		
	}

	/// <summary>
	/// Slots map as 1 to first, 2 to second and 3 to third, with anything else going to fourth.
	/// This method leaves closeToDoor alone, so the passenger must already have reached a door.
	/// </summary>
	void GoToEscalator (){
		if (randomEscalator == 1) {
			if (Vector3.Distance(transform.position, firstClosest.transform.position) == 0){
				Debug.Log("FakePassenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = firstClosest.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,firstClosest.transform.position, speed * Time.deltaTime);
		}
		
		else if (randomEscalator == 2) {
			if (Vector3.Distance(transform.position, secondClosest.transform.position) == 0){
				Debug.Log("FakePassenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = secondClosest.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,secondClosest.transform.position, speed * Time.deltaTime);
		}

		else if (randomEscalator == 3) {
			if (Vector3.Distance(transform.position, thirdClosest.transform.position) == 0){
				Debug.Log("FakePassenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = thirdClosest.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,thirdClosest.transform.position, speed * Time.deltaTime);
		}
		
		else {
			if (Vector3.Distance(transform.position, fourthClosest.transform.position) == 0){
				Debug.Log("FakePassenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = fourthClosest.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,fourthClosest.transform.position, speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Direction comes from escalatorName, with the same 6.17 units per second in local space. An
	/// unknown name leaves the passenger in place.
	/// </summary>
	void GoOutside () {
		if (escalatorName == "ei_top_out"){
			transform.Translate(Vector3.up*Time.deltaTime*6.17f);
		}
		else if (escalatorName == "ei_bot_out"){
			transform.Translate(Vector3.down*Time.deltaTime*6.17f);
		}
	}

	/// <summary>
	/// Any passenger that touches Escalator_end is destroyed, whatever its tag.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.name == "Escalator_end") {
			Destroy(gameObject, 0f);
		}
	}

	/// <summary>
	/// Ranks by strictly increasing distance. Escalators at the same distance as an earlier pick
	/// are skipped, and unfilled slots stay null.
	/// </summary>
	void FindNearestEscalators (){
		
		escalatorsOut = GameObject.FindGameObjectsWithTag("Escalator_out");
		float curDistance = float.PositiveInfinity;
		
		foreach(GameObject go in escalatorsOut)
		{
			float dist = Vector3.Distance(transform.position, go.transform.position);
			
			if (dist < curDistance)
			{
				firstClosest = go;
				curDistance = dist;
				firstDistance = dist;
			}
		}
		curDistance = float.PositiveInfinity;
		
		foreach(GameObject go in escalatorsOut)
		{
			float dist = Vector3.Distance(transform.position, go.transform.position);
			
			if (dist < curDistance && firstDistance < dist)
			{
				secondClosest = go;
				curDistance = dist;
				secondDistance = dist;
			}
		}
		curDistance = float.PositiveInfinity;
		
		foreach(GameObject go in escalatorsOut)
		{
			float dist = Vector3.Distance(transform.position, go.transform.position);
			
			if (dist < curDistance && firstDistance < dist && secondDistance < dist)
			{
				thirdClosest = go;
				curDistance = dist;
				thirdDistance = dist;
			}
		}
		curDistance = float.PositiveInfinity;
		
		foreach(GameObject go in escalatorsOut)
		{
			float dist = Vector3.Distance(transform.position, go.transform.position);
			
			if (dist < curDistance && firstDistance < dist && secondDistance < dist && thirdDistance < dist)
			{
				fourthClosest = go;
				curDistance = dist;
			}
		}
	}
}
