/*
 * Shows a per-second countdown starting at 11. Each time the Metro object's v reaches 0 inside a
 * station, once per stop, the absolute value of the countdown goes to GUIMoney through
 * SubtractTime, and 23 to 25 seconds are added.
 */
using UnityEngine;
using System;

public class GuiTime : MonoBehaviour 
{
	private int time = 11;
	private GameObject guimoney;
	private MetroCollider mcScript;
	private GameObject metroCollider;
	private GameObject metro;
	private Controller contrScript;
	public bool canStop;
	
	// Use this for initialization
	void Start () 
	{
		guimoney = GameObject.Find ("GUIMoney");
		metro = GameObject.Find ("Metro");
		InvokeRepeating ("TimeMeter", 0.0f, 1.0f);
		metroCollider = GameObject.Find ("MetroCollider");
		mcScript = metroCollider.GetComponent<MetroCollider>();
		contrScript = metro.GetComponent<Controller>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		GetComponent<GUIText>().text = time.ToString();
		if(mcScript.inStation && contrScript.v == 0 && canStop == true)
		{
			guimoney.SendMessage("SubtractTime", Math.Abs(time));
			// Random.Range with ints excludes the upper bound, so 26 is never added.
			time = time + UnityEngine.Random.Range(23, 26);
			canStop = false;
			
		}
		// Leaving the station re-arms the stop check.
		if(!mcScript.inStation)
		{
			canStop = true;
		}
	}
	void TimeMeter()
	{
		time = time - 1;
	}
	void AddTime(int amountOfTime)
	{
		time = time + amountOfTime;
	}
}
