using UnityEngine;
using System.Collections;

public class Kaboom : MonoBehaviour 
{
	Animator anim;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void Explode()
	{
		// Called by name, so the coroutine is found through the string "Bang".
		StartCoroutine ("Bang");
	}
	IEnumerator Bang()
	{
		// A random delay of up to 0.5 s so that several explosions do not all start on the same
		// frame.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f,0.5f));
		anim.SetBool ("kaboom",true); 
	}
}
