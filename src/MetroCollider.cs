/*
 * Handles the player train's trigger contacts along the track. Reaching the object named MapEnd
 * ends the run: it flips the saved travel direction, pauses the sounds and hides the in-game GUI.
 * Entering a "station" trigger puts the camera, the GUI line and the animators into station mode,
 * and leaving it switches them back. Crossing an "es" trigger copies the coming station's
 * passenger flags onto the three ii spawners and shows the station name. Decoy trains come from
 * two coroutines that wait a random time while a half-second InvokeRepeating poll records any
 * station entry or exit; the decoy is created only if none was seen.
 */
using UnityEngine;
using System.Collections;

public class MetroCollider : MonoBehaviour
{
    GameObject[] escalators;

    /// <summary>
    /// Found by name in Start; receives the SetCameraToStation and SetCameraToMetro messages.
    /// </summary>
    GameObject cam;

    /// <summary>
    /// True from entering a "station" trigger until leaving it; read by both decoy coroutines and
    /// by the half-second checks.
    /// </summary>
    public bool inStation;

    public bool despawn;

    /// <summary>
    /// Holds the name chosen by the last matching "es" trigger and is sent to the station-name
    /// banner.
    /// </summary>
    public string stationName;

    /// <summary>
    /// The station trigger entered most recently, handed to the camera.
    /// </summary>
    GameObject currentStation;

    GameObject[] passengersIn;

    /// <summary>
    /// Prefab placed at the nearest FakeMetroSpawn during a station stop.
    /// </summary>
    public GameObject fakeMetro;

    /// <summary>
    /// Prefab placed at a fixed offset from this object after a station exit.
    /// </summary>
    public GameObject fakeMetroTunnel;

    /// <summary>
    /// Written only by FindNearestFakeMetroSpawn; keeps its previous value when no spawn object is
    /// found.
    /// </summary>
    GameObject nearestFakeMetroSpawn;

    /// <summary>
    /// Set by InStationCheck if the train leaves the station during the wait, and reset at the end
    /// of SpawnFakeMetro; inTunnelInterrupted does the same for the tunnel coroutine.
    /// </summary>
    public bool inStationInterrupted;
    public bool inTunnelInterrupted;

    /// <summary>
    /// Cached in Start while the object is still active, because GameObject.Find skips inactive
    /// objects.
    /// </summary>
    GameObject GUILine;

    /// <summary>
    /// Both flags are copied from the last "es" trigger; when either is true, entering the next
    /// station starts no decoy.
    /// </summary>
    bool schodyVeStanici = false;
    public bool konecnaStanice = false;

    /// <summary>
    /// Refilled on every DespawnFakeMetro call.
    /// </summary>
    GameObject[] fakeMetrosToDestroy;

    public static int i = 0;

    void Start()
    {
        // Each lookup runs once; the references are reused by every later trigger.
        cam = GameObject.Find("MainCamera");
        GUILine = GameObject.Find("GUI_line");
    }

    void OnTriggerEnter(Collider col)
    {
        // The branches exclude each other and are tested in order: the name MapEnd wins over any
        // tag, then "station", then "es".
        if (col.gameObject.name == "MapEnd")
        {
            PlayerPrefs.SetInt("RozehranaHra", 1);
            // Toggles reversedWay: 0 (also the value of a missing key) becomes 1, and any other
            // value becomes 0.
            if (PlayerPrefs.GetInt("reversedWay") == 0)
            {
                PlayerPrefs.SetInt("reversedWay" , 1);
            }
            else
            {
                PlayerPrefs.SetInt("reversedWay", 0);
            }
            // nePrvniHra is only raised from 0 to 1 here and never lowered.
            if(PlayerPrefs.GetInt("nePrvniHra") == 0)
            {
                PlayerPrefs.SetInt("nePrvniHra" , 1);
            }
            // The two sound objects are paused through their gamePaused field, and Metro gets
            // SwitchSound(true).
            GameObject.Find("Hukot").GetComponent<SFXScript>().gamePaused = true;
            GameObject.Find("Tudum").GetComponent<SFXScript>().gamePaused = true;
            GameObject.Find("Metro").SendMessage("SwitchSound", true);
            GameObject.Find("GUI_stats_bck").SendMessage("MapEnd");
            // GameObject.Find returns only active objects, so each of these must still be active
            // when MapEnd is reached; after this, Finds by these names return null.
            GameObject.Find("TouchControls").SetActive(false);
            GameObject.Find("GUIWarning").SetActive(false);
            GameObject.Find("GUITexts").SetActive(false);
            GameObject.Find("GUI_header").SetActive(false);
            GameObject.Find("GUI_line").SetActive(false);
            GameObject.Find("GUI_pauseButton").SetActive(false);
        }
        else if (col.gameObject.tag == "station")
        {
            // The GUI line and the camera both get the station object; the camera gets it after
            // currentStation is stored.
            GUILine.SendMessage("EnterStation", col.gameObject);
            currentStation = col.gameObject;
            inStation = true;
            cam.SendMessage("SetCameraToStation", currentStation);
            // Vagons and the station each get enterStation here; OnTriggerExit sends exitStation
            // to the same two animators.
            GameObject.Find("Vagons").GetComponent<Animator>().SetTrigger("enterStation");
            col.transform.GetComponent<Animator>().SetTrigger("enterStation");
            // The decoy chance is 1 in 4, because the int Random.Range(0, 4) returns 0 to 3 and
            // only 1 passes. The flags come from the last "es" trigger, so it must be crossed
            // before this station for them to apply.
            if(!schodyVeStanici && Random.Range(0, 4) == 1 && !konecnaStanice)
            {
                StartCoroutine(SpawnFakeMetro());
            }
        }
        else if (col.gameObject.tag == "es")
        {
            // Decoys still present are removed as soon as the next "es" trigger is reached.
            DespawnFakeMetro();
            // All four flags on ii1, ii2 and ii3 are cleared first and then set below only where
            // the es object has them true, so no flag carries over from the previous station.
            GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().schodyVeStanici = false;
            GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().schodyVeStanici = false;
            GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().schodyVeStanici = false;
            GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().meziStanice = false;
            GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().meziStanice = false;
            GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().meziStanice = false;
            GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().prvniStanice = false;
            GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().prvniStanice = false;
            GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().prvniStanice = false;
            GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().LondonStanice = false;
            GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().LondonStanice = false;
            GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().LondonStanice = false;
            // The es object needs a SpawnInPassengers component; each flag below reads it again.
            if (col.gameObject.GetComponent<SpawnInPassengers>().schodyVeStanici == true)
            {
                GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().schodyVeStanici = true;
                GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().schodyVeStanici = true;
                GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().schodyVeStanici = true;
                // The local copy is kept because it blocks the station decoy on the next station
                // entry.
                schodyVeStanici = true;
            }
            else
            {
                schodyVeStanici = false;
            }

            if (col.gameObject.GetComponent<SpawnInPassengers>().meziStanice == true)
            {
                GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().meziStanice = true;
                GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().meziStanice = true;
                GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().meziStanice = true;
            }

            if (col.gameObject.GetComponent<SpawnInPassengers>().prvniStanice == true)
            {
                
                GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().prvniStanice = true;
                GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().prvniStanice = true;
                GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().prvniStanice = true;
            }

            if (col.gameObject.GetComponent<SpawnInPassengers>().LondonStanice == true)
            {
                
                GameObject.Find("ii1").GetComponent<SpawnOutPassengers>().LondonStanice = true;
                GameObject.Find("ii2").GetComponent<SpawnOutPassengers>().LondonStanice = true;
                GameObject.Find("ii3").GetComponent<SpawnOutPassengers>().LondonStanice = true;
            }

            // Copied straight, true or false, unlike the other flags, which are only ever set to
            // true.
            konecnaStanice = col.gameObject.GetComponent<SpawnInPassengers>().konecnaStanice;

            // The es object's name picks the displayed name; an unmatched name leaves stationName
            // and the banner as they were.
            if (col.gameObject.name == "esNamestiRepubliky")
            {
                stationName = "Náměstí Republiky";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                // Here 0.79 goes to Animate instead of the 1 sent by SendStationNameAndAnimate;
                // each other long name below passes its own value.
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.79f);
            }
            else if (col.gameObject.name == "esMustek")
            {
                stationName = "Můstek";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esNarodniTrida")
            {
                stationName = "Národní Třída";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esAndel")
            {
                stationName = "Anděl";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esFlorenc")
            {
                stationName = "Florenc";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esMontBien")
            {
                // Sends 0.70 to Animate, by the same pattern as the other inline cases.
                stationName = "Montparnasse-Bienvenüe";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.70f);
            }
            else if (col.gameObject.name == "esStMichel")
            {
                stationName = "Saint Michel";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esChatelet")
            {
                stationName = "Châtelet";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esGDeLyon")
            {
                stationName = "Gare de Lyon";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esRepublique")
            {
                stationName = "République";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esGDuNord")
            {
                stationName = "Gare du Nord";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esStLazare")
            {
                stationName = "Saint-Lazare";
                SendStationNameAndAnimate();
                 
            }

            else if (col.gameObject.name == "esHeathrow")
            {
                stationName = "Heathrow Terminal 5";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.75f);
            }
            else if (col.gameObject.name == "esHydepark")
            {
                stationName = "Hyde Park Corner";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.85f);
            }
            else if (col.gameObject.name == "esBond")
            {
                stationName = "Bond Street";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esOxford")
            {
                stationName = "Oxford Circus";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esPicadilly")
            {
                stationName = "Picadilly Circus";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.85f);
            }
            else if (col.gameObject.name == "esWaterloo")
            {
                stationName = "Waterloo";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esRussel")
            {
                stationName = "Russel Square";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esKingsCross")
            {
                // Sends 0.62, the smallest Animate value in this chain.
                stationName = "King's Cross St. Pancras";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.62f);
            }
            else if (col.gameObject.name == "esBank")
            {
                stationName = "Bank";
                SendStationNameAndAnimate();
            }

            else if (col.gameObject.name == "esFlushing")
            {
                stationName = "Flushing-Main Street";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.7f);
            }
            else if (col.gameObject.name == "esLexington")
            {
                stationName = "Lexington Avenue";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.85f);
            }
            else if (col.gameObject.name == "esGrandCentral")
            {
                stationName = "Grand Central";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esHerald")
            {
                stationName = "Herald Square";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esTimes")
            {
                stationName = "Times Square";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esPenn")
            {
                stationName = "Penn Station";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esUnion")
            {
                stationName = "Union Square";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esCanal")
            {
                stationName = "Canal Street";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esWall")
            {
                stationName = "Wall Street";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esBorough")
            {
                stationName = "Borough Hall";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esAtlantic")
            {
                stationName = "Atlantic Avenue";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.85f);
            }

            else if (col.gameObject.name == "esBelorusskaya")
            {
                stationName = "Belorusskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esNovoslobodskaya")
            {
                stationName = "Novoslobodskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esProspektMira")
            {
                stationName = "Prospekt Mira";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esKomsomolskaya")
            {
                stationName = "Komsomolskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esKurskaya")
            {
                stationName = "Kurskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esTaganskaya")
            {
                stationName = "Taganskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esPaveletskaya")
            {
                stationName = "Paveletskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esDobrininskaya")
            {
                stationName = "Dobrininskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esOktyabrskaya")
            {
                stationName = "Oktyabrskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esKievskaya")
            {
                stationName = "Kievskaya";
                SendStationNameAndAnimate();
            }
            else if (col.gameObject.name == "esKrasnopresnenskaya")
            {
                // Last case in the chain; it passes 0.85 to Animate, as several other inline cases
                // do.
                stationName = "Krasnopresnenskaya";
                GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
                GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 0.85f);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Only "station" triggers are handled on exit; "es" and MapEnd triggers do nothing here.
        if (col.gameObject.tag == "station")
        {
            // AchievementCounter gets DalsiStaniceBezZabiti on every station exit.
            GameObject.Find("AchievementCounter").SendMessage("DalsiStaniceBezZabiti");
            // BroadcastMessage reaches the station object and all of its children.
            col.gameObject.BroadcastMessage("StopSpawningOnEscalators");
            GUILine.SendMessage("ExitStation");
            inStation = false;
            cam.SendMessage("SetCameraToMetro");
            Debug.Log("Exitting station");
            GameObject.Find("Vagons").GetComponent<Animator>().SetTrigger("exitStation");
            col.transform.GetComponent<Animator>().SetTrigger("exitStation");
            // The tunnel decoy has a 1 in 4 chance and only runs when the saved currentCity is
            // "Paris"; this coroutine is started by its string name.
            if(Random.Range(0, 4) == 1 && PlayerPrefs.GetString("currentCity") == "Paris")
            {
                StartCoroutine("SpawnFakeMetroInTunnel");
            }
        }
    }

    /// <summary>
    /// Shared path for the station names that use 1 as the Animate value.
    /// </summary>
    void SendStationNameAndAnimate()
    {
        GameObject.Find("GUI_StationName_Background").SendMessage("Display", stationName);
        GameObject.Find("GUI_StationName_Background").SendMessage("Animate", 1);
    }

    IEnumerator SpawnFakeMetro()
    {
        // The poll starts at once and every 0.5 s. Example: a 7 s wait with the train leaving at 3
        // s sets the flag at the 3.5 s check, so no decoy appears even if the train has entered a
        // station again by 7 s.
        InvokeRepeating("InStationCheck", 0, 0.5f);
        // The int Random.Range gives a whole-second wait from 0 to 11.
        yield return new WaitForSeconds(Random.Range(0, 12));
        if (inStation && !inStationInterrupted)
        {            
             // The spawn point is chosen when the wait ends, as the one nearest to this object at
             // that moment.
             FindNearestFakeMetroSpawn();
             // No reference to the decoy is kept; later removal goes through DespawnFakeMetro's
             // tag search.
             Instantiate(fakeMetro, nearestFakeMetroSpawn.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));        
        }
        // The flag is reset and only this coroutine's check is cancelled, so a tunnel coroutine's
        // InTunnelCheck goes on.
        inStationInterrupted = false;
        CancelInvoke("InStationCheck");       
    }

    IEnumerator SpawnFakeMetroInTunnel()
    {
        // Each coroutine keeps its own decoy, so overlapping ones destroy each their own.
        GameObject metroFakeInTunnel = null;
        // Mirrors SpawnFakeMetro, but here a station entry during the wait cancels the spawn.
        InvokeRepeating("InTunnelCheck", 0, 0.5f);
        // The int Random.Range gives a wait of 2 to 5 whole seconds.
        yield return new WaitForSeconds(Random.Range(2, 6));
        if (!inStation && !inTunnelInterrupted)
        {            
            FindNearestFakeMetroSpawn();
            // Placed at a fixed offset of (-6.3, 120, 0) from this object, not at a spawn point;
            // the reference is kept for the Destroy below.
            metroFakeInTunnel = Instantiate(fakeMetroTunnel, transform.position + new Vector3(-6.3f, 120, 0), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
        }
        inTunnelInterrupted = false;
        CancelInvoke("InTunnelCheck");
        // The tunnel decoy is destroyed 7 seconds after spawning; if none was spawned, nothing is.
        yield return new WaitForSeconds(7);
        Destroy(metroFakeInTunnel);
    }

    /// <summary>
    /// Linear scan over every FakeMetroSpawn-tagged object; the strict less-than keeps the first of
    /// equally near spawns.
    /// </summary>
    void FindNearestFakeMetroSpawn()
    {
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("FakeMetroSpawn");
        float closestDistance = Mathf.Infinity;
        foreach(GameObject spawn in spawns)
        {
            float currentDistance = Vector3.Distance(transform.position, spawn.transform.position);
            if(currentDistance < closestDistance)
            {
                closestDistance = currentDistance;
                nearestFakeMetroSpawn = spawn;
            }
        }
    }

    /// <summary>
    /// Only ever sets the flag; clearing it is left to SpawnFakeMetro.
    /// </summary>
    void InStationCheck()
    {
        if (!inStation)
        {
            inStationInterrupted = true;
        }
    }
    /// <summary>
    /// Tunnel counterpart of InStationCheck; it also only sets its flag.
    /// </summary>
    void InTunnelCheck()
    {
        if (inStation)
        {
            inTunnelInterrupted = true;
        }
    }

    /// <summary>
    /// Destroys every object tagged FakeMetro at the time of the call.
    /// </summary>
    void DespawnFakeMetro()
    {
        fakeMetrosToDestroy = GameObject.FindGameObjectsWithTag("FakeMetro");
        foreach(GameObject metroToDestroy in fakeMetrosToDestroy)
        {
            Destroy(metroToDestroy);
        }
    }
}
