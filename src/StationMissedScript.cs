using UnityEngine;

/// <summary>
/// Watches the train at the stations: stoppedInStation tells whether it stood still in the current
/// one, and leaving a station without having stopped in it is sent on as a missed station.
/// </summary>
public class StationMissedScript : MonoBehaviour
{
	void Start ()
	{
		mcScript = GameObject.Find ("MetroCollider").GetComponent<MetroCollider> ();
		controller = GetComponent<Controller> ();
	}

	void Update ()
	{
		// Acts on the frame when the inStation flag changes, as BombTerrorist does; on leaving,
		// stoppedInStation still tells whether the train stopped there.
		if (inStationCopy != mcScript.inStation) {
			if (mcScript.inStation) {
				stoppedInStation = false;
			} else if (!stoppedInStation) {
				GameObject.Find ("GUIMoney").SendMessage ("StationMissed");
				GameObject.Find ("GUI_header_subinfo").SendMessage ("StationMissed");
			}
		}

		if (mcScript.inStation && controller.v == 0) {
			stoppedInStation = true;
		}

		inStationCopy = mcScript.inStation;
	}

	public bool stoppedInStation;
	MetroCollider mcScript;
	Controller controller;
	private bool inStationCopy;
}
