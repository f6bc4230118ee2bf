/*
 * Spawns passengersOut objects at this position while inside a station-tagged trigger. Entering
 * sets a quota of 4 to 9. While controller.doorOpened is true, controller.v is 0 and prvniStanice
 * is off, a coroutine spawns them one at a time, 0.2–0.4 s apart, and passes one station flag to
 * each PassengerMover.
 */
using UnityEngine;
using System.Collections;

public class SpawnOutPassengers : MonoBehaviour {
	public GameObject[] passengersOut;
	Controller controller;
	GameObject doorL, metro;
	int randomPassenger;
	bool inStation;
	public int spawnOutPassengers;
	public bool schodyVeStanici;
	public bool  readyToSpawn = true, meziStanice;
	public bool prvniStanice, LondonStanice;
	
	
	// Use this for initialization
	void Start () {
		metro = GameObject.Find("Metro");
		controller = metro.GetComponent<Controller>();
	}
	
	// Update is called once per frame
	void Update () {
		if(inStation && controller.doorOpened && controller.v == 0 && readyToSpawn && !prvniStanice)
		{
			readyToSpawn = false;
			StartCoroutine("Spawn");
			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "station")
		{
			inStation = true;
			spawnOutPassengers = Random.Range(4, 10);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "station")
		{
			inStation = false;
			spawnOutPassengers = 0;
		}
	}
	
	IEnumerator Spawn()
	{
		// At quota 0 this falls through and re-arms readyToSpawn at once, so Update keeps
		// restarting the coroutine without spawning anything.
		if(spawnOutPassengers > 0)
		{
			spawnOutPassengers--;
			randomPassenger = Random.Range(0, passengersOut.Length);
			GameObject passengerX = Instantiate(passengersOut[randomPassenger], transform.position, Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
			// Only the first set flag among schodyVeStanici, meziStanice and LondonStanice is
			// passed on.
			if(schodyVeStanici)
			{
				passengerX.GetComponent<PassengerMover>().schodyVeStanici = true;
			}
			else if(meziStanice)
			{
				passengerX.GetComponent<PassengerMover>().meziStanice = true;
			}
			else if(LondonStanice)
			{
				passengerX.GetComponent<PassengerMover>().LondonStanice = true;
			}
			yield return new WaitForSeconds (Random.Range(0.2f, 0.4f));
		}
		readyToSpawn = true;
	}
} 
