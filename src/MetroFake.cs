/*
 * Controls a decoy train. Every frame it destroys its parent once it is more than 500 units from
 * the object named Metro. While DoorIsOpen is true it runs Spawn, which releases passengers in
 * batches of three at the ii1Fake, ii2Fake and ii3Fake points. While the doors are closed, it
 * destroys the parent if readyToDestroy is set, or else moves up when this object is tagged
 * FakeMetroTunnel. DoorIsOpen and readyToDestroy are public and this class never sets them.
 */
using UnityEngine;
using System.Collections;

public class MetroFake : MonoBehaviour
{
    public bool DoorIsOpen;

    public bool readyToDestroy;

    /// <summary>
    /// Guards Spawn so a new coroutine starts only after the previous one has finished.
    /// </summary>
    bool readyToSpawn = true;

    public int spawnOutPassengers;

    public GameObject[] passengersOut;

    int randomPassenger;

    GameObject ii1;

    GameObject ii2;

    GameObject ii3;

    /// <summary>
    /// The int Random.Range gives spawnOutPassengers a value from 2 to 9.
    /// </summary>
    void Start()
    {
        ii1 = GameObject.Find("ii1Fake");
        ii2 = GameObject.Find("ii2Fake");
        ii3 = GameObject.Find("ii3Fake");
        spawnOutPassengers = Random.Range(2, 10);
    }

    void Update()
    {
        if(Vector3.Distance(GameObject.Find("Metro").transform.position, transform.position) > 500)
        {
            // Destroys the parent, not just this object, so the component must sit under a parent.
            Destroy(transform.parent.gameObject);
        }
        if (DoorIsOpen)
        {
            if (readyToSpawn)
            {
                // readyToSpawn is cleared so only one Spawn coroutine runs at a time; Spawn sets
                // it again once all its batches are done.
                StartCoroutine(Spawn());
                readyToSpawn = false;
            }
        }
        else
        {
            if (readyToDestroy)
            {
                Destroy(transform.parent.gameObject);
            }
            else
            {
                if (tag == "FakeMetroTunnel")
                {
                    // Vector2.up * 60 / 100 * 40 gives 24 units per second along local up, scaled
                    // by frame time; the Vector2 becomes a Vector3 with z set to 0.
                    transform.Translate(Vector2.up * 60 / 100 * Time.deltaTime * 40);
                }
            }
        }
    }

    /// <summary>
    /// The loop runs while spawnOutPassengers &gt; 1, so a start value n gives n-1 batches: 2 gives
    /// one batch of 3, and 9 gives 8 batches, 24 passengers. Each passenger is followed by a
    /// 0.1–0.3 s float wait.
    /// </summary>
    IEnumerator Spawn()
    {
        while (spawnOutPassengers > 1)
        {
            randomPassenger = Random.Range(0, passengersOut.Length);
            GameObject passengerxFake1 = Instantiate(passengersOut[randomPassenger], ii1.transform.position, Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
            // PassengerMoverFake is added and PassengerMover disabled, so every prefab in
            // passengersOut must carry a PassengerMover.
            passengerxFake1.AddComponent<PassengerMoverFake>();
            passengerxFake1.GetComponent<PassengerMover>().enabled = false;
            // The parent name decides: the Praha, NewYork and Moscow clones mirror the passenger
            // by negating x scale, the Paris clone sets meziStanice on the fake mover, and any
            // other name gets neither.
            if (transform.parent.name == "MetroFakePraha(Clone)" || transform.parent.name == "MetroFakeNewYork(Clone)" || transform.parent.name == "MetroFakeMoscow(Clone)")
            {
                passengerxFake1.transform.localScale = new Vector3(passengerxFake1.transform.localScale.x * -1, passengerxFake1.transform.localScale.y, passengerxFake1.transform.localScale.z);
            }
            else if (transform.parent.name == "MetroFakeParis(Clone)")
            {
                passengerxFake1.GetComponent<PassengerMoverFake>().meziStanice = true;
            }
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            randomPassenger = Random.Range(0, passengersOut.Length);
            GameObject passengerxFake2 = Instantiate(passengersOut[randomPassenger], ii2.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            passengerxFake2.AddComponent<PassengerMoverFake>();
            passengerxFake2.GetComponent<PassengerMover>().enabled = false;
            if (transform.parent.name == "MetroFakePraha(Clone)" || transform.parent.name == "MetroFakeNewYork(Clone)" || transform.parent.name == "MetroFakeMoscow(Clone)")
            {
                passengerxFake2.transform.localScale = new Vector3(passengerxFake2.transform.localScale.x * -1, passengerxFake2.transform.localScale.y, passengerxFake2.transform.localScale.z);
            }
            else if (transform.parent.name == "MetroFakeParis(Clone)")
            {
                passengerxFake2.GetComponent<PassengerMoverFake>().meziStanice = true;
            }
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            randomPassenger = Random.Range(0, passengersOut.Length);
            GameObject passengerxFake3 = Instantiate(passengersOut[randomPassenger], ii3.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            passengerxFake3.AddComponent<PassengerMoverFake>();
            passengerxFake3.GetComponent<PassengerMover>().enabled = false;
            if (transform.parent.name == "MetroFakePraha(Clone)" || transform.parent.name == "MetroFakeNewYork(Clone)" || transform.parent.name == "MetroFakeMoscow(Clone)")
            {
                passengerxFake3.transform.localScale = new Vector3(passengerxFake3.transform.localScale.x * -1, passengerxFake3.transform.localScale.y, passengerxFake3.transform.localScale.z);
            }
            else if (transform.parent.name == "MetroFakeParis(Clone)")
            {
                passengerxFake3.GetComponent<PassengerMoverFake>().meziStanice = true;
            }
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            spawnOutPassengers--;
        }
        // Once the count is down to 1, a later door opening starts Spawn again, but it creates no
        // passengers.
        readyToSpawn = true;
    }
}
