/*
 * Fills a station with passengers each time MetroCollider enters this trigger. Arrival snapshots
 * the passenger_in objects for removal, destroys FakeMetro objects, resets the counters and turns
 * spawning on. Update then places at most one passenger per frame around the parent's position:
 * first up to maxPCount on the +x side, then up to maxPCountFake mirrored to the −x side, with
 * PassengerMoverFake in place of PassengerMover. Only after spawning ends does Update despawn the
 * snapshot, one per frame. Separately, while trainInThisStation holds, a coroutine drops
 * passengers at the two nearest Escalator_in objects.
 */
using UnityEngine;
using System.Collections;

public class SpawnInPassengers : MonoBehaviour {
	public GameObject[] passengersIn;
	public GameObject[] passengersS;
	GameObject[] passengersInToDestroy;
	GameObject[] fakeMetrosToDestroy;
	private int maxPCount, maxPCountFake;
	GameObject[] escalatorsIn;
	bool readyToSpawnOnEscalator = true;
	GameObject firstClosest, secondClosest;
	float firstDistance;
	int randomPassenger;
	int despawnedPassengersIndex;
	public bool spawnPassengers;
	public bool despawnPassengers;
	public bool trainInThisStation;
	private int PCount, PCountFake;
	public float xUvnitr, xVenku, yVenku, yUvnitr, xUvnitrSchody;
	public bool konecnaStanice, prvniStanice, schodyVeStanici, meziStanice, LondonStanice;
	int i;
	
	// Use this for initialization
	void Start () {
		// Integer ranges give 10–29 real and 5–29 fake passengers. They are drawn once and reused
		// on every arrival, because only the counts reset.
		maxPCount = Random.Range(10, 30);
		maxPCountFake = Random.Range(5, 30);
		FindNearestEscalators();
		System.GC.Collect ();
	}
	
	// Update is called once per frame
	void Update () {
		// readyToSpawnOnEscalator keeps a single SpawnOnEscalator coroutine running at a time; it
		// is cleared at the coroutine's start and set again at its end.
		if(trainInThisStation && readyToSpawnOnEscalator && !konecnaStanice && !meziStanice && !LondonStanice)
		{
			StartCoroutine("SpawnOnEscalator");
		}
		if(spawnPassengers)
		{
			if(schodyVeStanici)
			{
				// The real quota comes first, and konecnaStanice skips it to go straight to fake
				// passengers.
				if(PCount < maxPCount && !konecnaStanice)
				{
					// 0 spawns in the y band [yUvnitr, yVenku], 1 in the same band with both
					// bounds negated, and 2 within ±yUvnitr with x starting at xUvnitrSchody.
					i = Random.Range(0,3);
					if(i == 0)
					{
						randomPassenger = Random.Range(0, passengersIn.Length);
						Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x + Random.Range(xUvnitr,xVenku),
						            			transform.parent.transform.position.y + Random.Range(yUvnitr,yVenku),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0)));
						PCount++;
					}
					else if(i == 1)
					{
						randomPassenger = Random.Range(0, passengersIn.Length);
						Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x + Random.Range(xUvnitr,xVenku),
						            			transform.parent.transform.position.y + Random.Range(-yUvnitr,-yVenku),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0)));
						PCount++;
					}
					else 
					{
						randomPassenger = Random.Range(0, passengersIn.Length);
						// A losing coin flip spawns nothing and leaves PCount unchanged, so the
						// attempt simply repeats next frame and the quota fills more slowly.
						if(Random.Range(0,2) == 1)
						{
							Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x + Random.Range(xUvnitrSchody,xVenku),
						            			transform.parent.transform.position.y + Random.Range(-yUvnitr,yUvnitr),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0)));
							PCount++;
						}
					}
				}
				else if(PCountFake < maxPCountFake && !prvniStanice && !LondonStanice)
				{
					i = Random.Range(0,3);
					if(i == 0)
					{
						randomPassenger = Random.Range(0, passengersIn.Length);
						GameObject passenger = Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x - Random.Range(xUvnitr,xVenku),
						            			transform.parent.transform.position.y + Random.Range(yUvnitr,yVenku),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
						passenger.transform.localScale = new Vector3(passenger.transform.localScale.x * -1, passenger.transform.localScale.y, passenger.transform.localScale.z);
						passenger.AddComponent<PassengerMoverFake>();
						passenger.GetComponent<PassengerMover>().enabled = false;
						PCountFake++;
					}
					else if(i == 1)
					{
						randomPassenger = Random.Range(0, passengersIn.Length);
						GameObject passenger = Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x - Random.Range(xUvnitr,xVenku),
						            			transform.parent.transform.position.y + Random.Range(-yUvnitr,-yVenku),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
						passenger.transform.localScale = new Vector3(passenger.transform.localScale.x * -1, passenger.transform.localScale.y, passenger.transform.localScale.z);
						passenger.AddComponent<PassengerMoverFake>();
						passenger.GetComponent<PassengerMover>().enabled = false;
						PCountFake++;
					}
					else 
					{
						if(Random.Range(0,2) == 1)
						{
							randomPassenger = Random.Range(0, passengersIn.Length);
							GameObject passenger = Instantiate(passengersIn[randomPassenger],
						            new Vector3(transform.parent.transform.position.x - Random.Range(xUvnitrSchody,xVenku),
						            			transform.parent.transform.position.y + Random.Range(-yUvnitr,yUvnitr),
						            			0),
						            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
							passenger.transform.localScale = new Vector3(passenger.transform.localScale.x * -1, passenger.transform.localScale.y, passenger.transform.localScale.z);
							passenger.AddComponent<PassengerMoverFake>();
							passenger.GetComponent<PassengerMover>().enabled = false;
							PCountFake++;
						}
					}
				}
				else 
				{
					// Both quotas are met or skipped by the station flags, so spawning stops and
					// the despawn branch below can run.
					spawnPassengers = false;
				}
			}
			else
			{
				if(PCount < maxPCount && !konecnaStanice)
				{
					randomPassenger = Random.Range(0, passengersIn.Length);
					GameObject passenger = Instantiate(passengersIn[randomPassenger],
					            new Vector3(transform.parent.transform.position.x + Random.Range(xUvnitr,xVenku),
					            			transform.parent.transform.position.y + Random.Range(-yVenku,yVenku),
					            			0),
					            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
					// This flip also sets z scale to 1 instead of keeping it.
					if(meziStanice)
					{
						passenger.transform.localScale = new Vector3(passenger.transform.localScale.x * -1, passenger.transform.localScale.y, 1);
					}
					PCount++;
				}
				else if(PCountFake < maxPCountFake && !prvniStanice && !LondonStanice)
				{
					randomPassenger = Random.Range(0, passengersIn.Length);
					GameObject passenger = Instantiate(passengersIn[randomPassenger],
					            new Vector3(transform.parent.transform.position.x - Random.Range(xUvnitr,xVenku),
					            			transform.parent.transform.position.y + Random.Range(-yVenku,yVenku),
					            			0),
					            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
					// Here the rule is reversed: fakes are flipped except at meziStanice, where
					// the real passengers were flipped instead.
					if(!meziStanice)
					{
						passenger.transform.localScale = new Vector3(passenger.transform.localScale.x * -1, passenger.transform.localScale.y, passenger.transform.localScale.z);
					}
					passenger.AddComponent<PassengerMoverFake>();
					passenger.GetComponent<PassengerMover>().enabled = false;
					PCountFake++;
				}
				else 
				{
					spawnPassengers = false;
				}
			}
		}
		else if(despawnPassengers)
		{
			// Walks the snapshot from its last index down to 0, one Despawn message per frame.
			// With an empty snapshot the index starts at −1 and this ends at once.
			if(despawnedPassengersIndex >= 0)
			{
				passengersInToDestroy[despawnedPassengersIndex].SendMessage("Despawn");
				despawnedPassengersIndex--;
			}
			else
			{
				despawnPassengers = false;
				System.GC.Collect ();
			}
		}		
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "MetroCollider")
		{
			passengersInToDestroy = GameObject.FindGameObjectsWithTag("passenger_in");
			despawnedPassengersIndex = passengersInToDestroy.Length - 1;
			despawnPassengers = true;
			DespawnFakeMetro();
			trainInThisStation = true;
			PCount = 0;
			PCountFake = 0;
			spawnPassengers = true;

			//SPAWN PASSENGERS S
			if(Random.Range(0, 10) == 5 && PlayerPrefs.GetInt("nePrvniHra") == 1)
			{
				randomPassenger = Random.Range(0, passengersS.Length);
				if(meziStanice)
				{
					// x comes from this object's own position rather than the parent's, and y lies
					// within the parent's ±(yVenku − 10), so yVenku 15 gives ±5. This branch flips
					// the x scale, sets z scale to 0 and flags mezistanice on the first child's
					// PassengerS.
					GameObject psx = Instantiate(passengersS[randomPassenger],
					            new Vector3(transform.position.x + xUvnitr - 3,
					            			transform.parent.transform.position.y + Random.Range(-yVenku + 10, yVenku - 10),
					            			0),
					            Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
					psx.transform.localScale = new Vector3(psx.transform.localScale.x * -1, psx.transform.localScale.y, 0);
					psx.transform.GetChild (0).GetComponent<PassengerS>().mezistanice = true;
				}
				else
				{
					Instantiate(passengersS[randomPassenger],
					            new Vector3(transform.position.x + xVenku + 3,
					            			transform.parent.transform.position.y + Random.Range(-yVenku + 10, yVenku - 10),
					            			0),
					            Quaternion.Euler(new Vector3(0,0,0)));
				}
			}
			
			
		}
	}
	
	IEnumerator SpawnOnEscalator()
	{
		readyToSpawnOnEscalator = false;
		// Integer overload, so the wait is 2 to 9 whole seconds.
		yield return new WaitForSeconds(Random.Range(2,10));
		// With schodyVeStanici every passenger goes to the nearest escalator with
		// GoToStationMessage true. Otherwise a coin flip can pick the second nearest, sent with
		// false.
		if(Random.Range(0,2)==0 || schodyVeStanici)
		{
			randomPassenger = Random.Range(0, passengersIn.Length);
			GameObject passengerx = Instantiate(passengersIn[randomPassenger], new Vector3(firstClosest.transform.position.x, firstClosest.transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
			passengerx.SendMessage("GoToStationMessage", true);
			passengerx.GetComponent<PassengerMover>().esCollider = gameObject;
		}
		else
		{
			randomPassenger = Random.Range(0, passengersIn.Length);
			GameObject passengerx = Instantiate(passengersIn[randomPassenger], new Vector3(secondClosest.transform.position.x, secondClosest.transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
			passengerx.SendMessage("GoToStationMessage", false);
			passengerx.GetComponent<PassengerMover>().esCollider = gameObject;
		}
		readyToSpawnOnEscalator = true;
	}
	
	/// <summary>
	/// Works in two passes: the first finds the nearest Escalator_in, the second the nearest one
	/// strictly farther away. Distances 4, 7, 7, 9 give 4 first and the first 7 found second. With
	/// no strictly farther escalator secondClosest stays null, and with none at all both stay null.
	/// </summary>
	void FindNearestEscalators()
	{
		escalatorsIn = GameObject.FindGameObjectsWithTag("Escalator_in");
		
		float min_distance = Mathf.Infinity;
		foreach(GameObject escalatorsInX in escalatorsIn){
			float current_distance = (Vector3.Distance(this.transform.position, escalatorsInX.transform.position));
			if(current_distance < min_distance){
				firstClosest = escalatorsInX;
				min_distance = current_distance;
				firstDistance = current_distance;
			}
		}
		
		min_distance = Mathf.Infinity;
		foreach(GameObject escalatorsInX in escalatorsIn){
			float current_distance = (Vector3.Distance(this.transform.position, escalatorsInX.transform.position));
			if(current_distance < min_distance && firstDistance < current_distance){
				secondClosest = escalatorsInX;
				min_distance = current_distance;
			}
		}
	}

	void DespawnFakeMetro()
	{
		fakeMetrosToDestroy = GameObject.FindGameObjectsWithTag("FakeMetro");
		foreach(GameObject metro in fakeMetrosToDestroy)
		{
			Destroy(metro);
		}
	}

	/// <summary>
	/// Clearing the flag stops new escalator coroutines from starting, but one already waiting
	/// still spawns its passenger.
	/// </summary>
	void StopSpawningOnEscalators()
	{
		trainInThisStation = false;
	}
}
