/*
 * Walks one passenger sprite through a station, one step per frame, driven by its tag and the
 * closeToDoor, closeToEscalator, onWayToEscalator, goToWaitingPosition and goToStation flags.
 * Start picks a speed and an escalator slot, caches the door points, GUIMoney and the Metro
 * Controller, and ranks the Escalator_out objects by distance from the spawn point. Update reads
 * the train state (mcScript.inStation, controller.v, controller.doorOpened) and the flags, and
 * calls one movement method each frame. A "passenger_in" goes to the nearest door point and then
 * to its paired inside point, where it is destroyed and reported with AddPassenger. A
 * "passenger_out" goes from a door to an escalator and rides it until a trigger destroys it.
 */
using UnityEngine;

public class PassengerMover : MonoBehaviour {

	/// <summary>
	/// The di points are doors and the ii points are inside points, paired by index. GoInside picks
	/// its pair from the dist1..3 and minDist values that GoToDoor last left behind.
	/// </summary>
	private Transform di1, di2, di3, ii1, ii2, ii3;
	private float dist1, dist2, dist3, minDist;
	private float speed;
	private GameObject metro, metroCollider, guimoney;
	private GameObject[] escalatorsOut;
	private GameObject[] stairs;
	private Controller controller;
	private MetroCollider mcScript;
	public float curDistance;
	public bool closeToDoor;
	public bool closeToEscalator;
	public bool goToWaitingPosition;
	public bool goToStation;
	private float step;
	/// <summary>
	/// FindNearestEscalators fills the four escalator slots in order of rising distance, and
	/// randomEscalator selects one of them.
	/// </summary>
	public GameObject firstClosestEs, secondClosestEs, thirdClosestEs, fourthClosestEs, firstClosestSt;
	private float firstDistance, secondDistance, thirdDistance;
	public int randomEscalator;
	private string escalatorName;
	private bool goUpwards;
	private Vector3 waitingPosition;
	public GameObject esCollider;
	public bool schodyVeStanici;
	public bool goesToStairs;
	public bool onWayToEscalator;
	public bool meziStanice;
	public bool LondonStanice;
	private GameObject wayToEscalator;


	void Start () {
		// With int arguments, Random.Range excludes the upper bound, so speed is a whole number
		// from 2 to 8 units per second.
		speed = Random.Range(2,9);
		// Each of the three flagged layouts chooses between the two nearest escalators (slot 0 or
		// 1). The default layout chooses any of four and sets onWayToEscalator, so the passenger
		// skips the wayToEscalator detour.
		if (schodyVeStanici == true){
			randomEscalator = Random.Range(0,2);
		}
		else
		if (meziStanice == true) {
			// Negating the x scale mirrors the sprite.
			this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x * -1, this.gameObject.transform.localScale.y, 1);
			randomEscalator = Random.Range(0,2);
		}
		else
		if (LondonStanice == true){
			randomEscalator = Random.Range(0,2);
		}
		else
		{
			randomEscalator = Random.Range(0,4);
			onWayToEscalator = true;
		}
		// Find returns null when no active object has the name, so these objects must exist when
		// Start runs.
		di1 = GameObject.Find("di1").transform;
		di2 = GameObject.Find("di2").transform;
		di3 = GameObject.Find("di3").transform;
		ii1 = GameObject.Find("ii1").transform;
		ii2 = GameObject.Find("ii2").transform;
		ii3 = GameObject.Find("ii3").transform;
		guimoney = GameObject.Find("GUIMoney");
		metroCollider = GameObject.Find("MetroCollider");
		mcScript = metroCollider.GetComponent<MetroCollider>();
		metro = GameObject.Find("Metro");
		controller = metro.GetComponent<Controller>();
		// Both calls measure from the spawn position, so the waiting spot and the escalator
		// ranking are fixed at spawn time.
		SetWaitingPosition();
		FindNearestEscalators();
		// For outgoing passengers in a schodyVeStanici station, a coin flip hands half of them to
		// PassengerToStairs. onWayToEscalator stays false here, so whichever passengers remain
		// take the GoToWayToEscalator leg first.
		if( gameObject.tag == "passenger_out" && schodyVeStanici == true ){
			if(Random.value < 0.50f){
				gameObject.GetComponent<PassengerMover>().enabled = false;
				gameObject.GetComponent<PassengerToStairs>().enabled = true;
			}
			wayToEscalator = GameObject.Find("wayToEscalator");
		}
		else {
			onWayToEscalator = true;
		}
	}

	void Update () {
		// Lower y sorts in front; the factor of 10 keeps tenths of a unit apart and the order within
		// its 16-bit range up to y 3276.
		GetComponent<Renderer>().sortingOrder = -Mathf.CeilToInt(transform.position.y*10);
		// The first matching branch wins, so the order of the branches is part of the state
		// machine. Boarding starts only while the train is in the station, stopped and open.
		if ((mcScript.inStation == true) && (controller.v == 0) && controller.doorOpened == true && gameObject.tag == "passenger_in" && closeToDoor == false && goToStation == false) {
			GoToDoor();
			GetComponent<Animator>().SetTrigger("walk");
		} else if (gameObject.tag == "passenger_in" && closeToDoor == true) {
			GoInside();
			GetComponent<Animator>().SetTrigger("walk");
		} else if (gameObject.tag == "passenger_out" && closeToDoor == false && closeToEscalator == false && controller.v == 0) {
			GoToDoor();
			GetComponent<Animator>().SetTrigger("walk");
		} else
		if (gameObject.tag == "passenger_out" && onWayToEscalator == false && closeToEscalator == false){
			if( closeToDoor == true || controller.v != 0){
				GoToWayToEscalator();
				GetComponent<Animator>().SetTrigger("walk");
			}
			else {
				GetComponent<Animator>().SetTrigger("idle");
			}
		} else
		if (gameObject.tag == "passenger_out" && onWayToEscalator == true && closeToEscalator == false){
			if( closeToDoor == true || controller.v != 0){
				GoToEscalator();
				GetComponent<Animator>().SetTrigger("walk");
			}
			else {
				GetComponent<Animator>().SetTrigger("idle");
			}
		}else if (gameObject.tag == "passenger_out" && closeToEscalator == true && closeToDoor == false) {
			GoOutside();
			GetComponent<Animator>().SetTrigger("idle");
		} else if (gameObject.tag == "passenger_in" && goToWaitingPosition == true) {
			GoToWaitingPosition();
			GetComponent<Animator>().SetTrigger("walk");
		} else if (gameObject.tag == "passenger_in" && goToStation == true) {
			GoToStation();
			GetComponent<Animator>().SetTrigger("idle");
		} else {
			GetComponent<Animator>().SetTrigger("idle");
		}
	}

	/// <summary>
	/// Each frame this picks the nearest of the three door points again and steps toward it. On a
	/// tie, the earlier point wins. Arrival is tested on the distance measured before the step. For
	/// example, at 0.05 from di1 with a step of 0.1, MoveTowards lands exactly on di1, and
	/// closeToDoor is set on the following frame when dist1 is 0.
	/// </summary>
	void GoToDoor() {
		goToWaitingPosition = false;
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
	/// If the train is already moving, the passenger counts as boarded at once through AddPassenger
	/// on GUIMoney.
	/// </summary>
	void GoInside () {
		if (controller.v != 0) {
			Destroy(gameObject);
			guimoney.SendMessage("AddPassenger");
			Debug.Log("Passenger in train!");
		}
		// The exact == 0 test works because MoveTowards lands exactly on its target when the
		// remaining distance is no more than one step.
		if (minDist == dist1) {
			transform.position = Vector3.MoveTowards(transform.position, ii1.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii1.position) == 0){
				Debug.Log("Passenger in train!");
				Destroy(gameObject, 0f);
				guimoney.SendMessage("AddPassenger");
			}
		} else if (minDist == dist2) {
			transform.position = Vector3.MoveTowards(transform.position, ii2.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii2.position) == 0){
				Debug.Log("Passenger in train!");
				Destroy(gameObject, 0f);
				guimoney.SendMessage("AddPassenger");
			}
		} else if (minDist == dist3) {
			transform.position = Vector3.MoveTowards(transform.position, ii3.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position,ii3.position) == 0){
				Debug.Log("Passenger in train!");
				Destroy(gameObject, 0f);
				guimoney.SendMessage("AddPassenger");
			}
		}

	}

	/// <summary>
	/// Rides at a fixed 6.17 units per second along the local axis chosen by the escalator name.
	/// With any other name the passenger stays still.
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
	/// This is the 3D trigger callback, so it needs a 3D collider set as a trigger. An incoming
	/// passenger stops riding and starts walking to its waiting position.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.name == "Escalator_out_end" && gameObject.tag == "passenger_out") {
			Destroy(gameObject, 0f);
		} else if (col.name == "Escalator_in_end" && gameObject.tag == "passenger_in") {
			goToWaitingPosition = true;
			goToStation = false;
		}
	}

	/// <summary>
	/// A slot value other than 0 to 2 uses the fourth slot. Arrival is checked before the step, so
	/// escalatorName, which later sets GoOutside's direction, is stored one frame after landing.
	/// </summary>
	void GoToEscalator (){
		if( closeToDoor == false ) {
			closeToDoor = true;
		}
		if (randomEscalator == 0){
			if (Vector3.Distance(transform.position, firstClosestEs.transform.position) == 0){
				Debug.Log("Passenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = firstClosestEs.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,firstClosestEs.transform.position, speed * Time.deltaTime);
		}

		else if (randomEscalator == 1){
			if (Vector3.Distance(transform.position, secondClosestEs.transform.position) == 0){
				Debug.Log("Passenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = secondClosestEs.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,secondClosestEs.transform.position, speed * Time.deltaTime);
		}

		else if (randomEscalator == 2){
			if (Vector3.Distance(transform.position, thirdClosestEs.transform.position) == 0){
				Debug.Log("Passenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = thirdClosestEs.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,thirdClosestEs.transform.position, speed * Time.deltaTime);
		}

		else {
			if (Vector3.Distance(transform.position, fourthClosestEs.transform.position) == 0){
				Debug.Log("Passenger on Escalator!");
				closeToEscalator = true;
				closeToDoor = false;
				escalatorName = fourthClosestEs.name;
			}
			transform.position = Vector3.MoveTowards(transform.position,fourthClosestEs.transform.position, speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Each pass takes the smallest distance strictly greater than the ones already picked. With
	/// distances 3, 5, 5 and 9, the slots become 3, the first 5 in array order, and 9, and the
	/// fourth slot stays null. The local curDistance hides the public field, which this method
	/// leaves unchanged.
	/// </summary>
	void FindNearestEscalators (){

		escalatorsOut = GameObject.FindGameObjectsWithTag("Escalator_out");
		float curDistance = float.PositiveInfinity;

		foreach(GameObject go in escalatorsOut)
		{
			float dist = Vector3.Distance(transform.position, go.transform.position);

			if (dist < curDistance)
			{
				firstClosestEs = go;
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
				secondClosestEs = go;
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
				thirdClosestEs = go;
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
				fourthClosestEs = go;
				curDistance = dist;
			}
		}
	}
	private void Despawn (){
		Destroy(gameObject, 0f);
	}

	/// <summary>
	/// The direction comes from GoToStationMessage, and the speed is the same 6.17 units per second
	/// used by GoOutside.
	/// </summary>
	void GoToStation () {
		if (goUpwards == true) {
			transform.Translate(Vector3.up*Time.deltaTime*6.17f);
		}
		else {
			transform.Translate(Vector3.down*Time.deltaTime*6.17f);
		}

	}

	/// <summary>
	/// The arrival check runs before the step, so the flag clears on the frame after landing.
	/// </summary>
	void GoToWaitingPosition (){
		if (Vector3.Distance(transform.position,waitingPosition) == 0) {
			Debug.Log("Passenger on Waiting Position!");
			goToWaitingPosition = false;
		}
		transform.position = Vector3.MoveTowards(transform.position,waitingPosition, speed * Time.deltaTime);
	}

	/// <summary>
	/// With no esCollider, waitingPosition stays at the origin. For an esCollider at (10, 20), x
	/// falls in 18..21 and y in 85..136, because Random.Range excludes the upper bounds of 12 and
	/// 117.
	/// </summary>
	void SetWaitingPosition () {
		if (esCollider != null) {
			waitingPosition = new Vector3(esCollider.transform.position.x + Random.Range(8,12), esCollider.transform.position.y + Random.Range(65,117), 0);
		}
	}

	/// <summary>
	/// Sets the ride direction and switches on the goToStation branch of Update.
	/// </summary>
	void GoToStationMessage(bool GoUp) {
		goUpwards = GoUp;
		goToStation = true;
	}

	/// <summary>
	/// Unlike the other targets, a point within 2 units counts as reached. Only the schodyVeStanici
	/// branch of Start leaves onWayToEscalator false, and that same branch assigns wayToEscalator.
	/// </summary>
	void GoToWayToEscalator() {
		if( Vector3.Distance(transform.position,wayToEscalator.transform.position) <= 2f){
			onWayToEscalator = true;
		}
		transform.position = Vector3.MoveTowards(transform.position,wayToEscalator.transform.position, speed * Time.deltaTime);
	}

}
