/*
 * Reskins the metro train for the city saved in PlayerPrefs when the scene starts. Start looks up
 * the five train parts by object name and gives each one the Paris, London, New York or Moscow
 * sprite from the inspector-set fields.
 */
using UnityEngine;

public class MetroSkinChanger : MonoBehaviour {
	
	private SpriteRenderer metroSide;
	private SpriteRenderer metroDoorL;
	private SpriteRenderer metroDoorR;
	private SpriteRenderer metro1Pix;
	private SpriteRenderer metro2Pix;
	
	public Sprite sideParis;
	public Sprite sideLondon;
	public Sprite sideNewYork;
	public Sprite sideMoscow;
	
	public Sprite doorLParis;
	public Sprite doorLLondon;
	public Sprite doorLNewYork;
	public Sprite doorLMoscow;
	
	public Sprite doorRParis;
	public Sprite doorRLondon;
	public Sprite doorRNewYork;
	public Sprite doorRMoscow;
	
	public Sprite onePixParis;
	public Sprite onePixLondon;
	public Sprite onePixNewYork;
	public Sprite onePixMoscow;

	public Sprite twoPixParis;
	public Sprite twoPixLondon;
	public Sprite twoPixNewYork;
	public Sprite twoPixMoscow;
	
	void Start () {
		
		// GameObject.Find returns null when an object is missing, so all five parts must be in the
		// scene or Start throws.
		metroSide = GameObject.Find("metro_side").GetComponent<SpriteRenderer>();
		metroDoorL = GameObject.Find("metro_doorL").GetComponent<SpriteRenderer>();
		metroDoorR = GameObject.Find("metro_doorR").GetComponent<SpriteRenderer>();
		metro1Pix = GameObject.Find ("metro_1pix").GetComponent<SpriteRenderer>();
		metro2Pix = GameObject.Find ("metro_2pix").GetComponent<SpriteRenderer>();
		
		// Any other city name, such as Prague, matches no branch and leaves the sprites already
		// set in the scene. The comparison is exact, so "New York" needs its space.
		string city = PlayerPrefs.GetString("currentCity");
		
		if (city == "Paris") {
			metroSide.sprite = sideParis;
			metroDoorL.sprite = doorLParis;
			metroDoorR.sprite = doorRParis;
			metro1Pix.sprite = onePixParis;
			metro2Pix.sprite = twoPixParis;
		}
		else {
			if (city == "London") {
				metroSide.sprite = sideLondon;
				metroDoorL.sprite = doorLLondon;
				metroDoorR.sprite = doorRLondon;
				metro1Pix.sprite = onePixLondon;
				metro2Pix.sprite = twoPixLondon;
			}
			else {
				if (city == "New York") {
					metroSide.sprite = sideNewYork;
					metroDoorL.sprite = doorLNewYork;
					metroDoorR.sprite = doorRNewYork;
					metro1Pix.sprite = onePixNewYork;
					metro2Pix.sprite = twoPixNewYork;
				}
				else {
					if (city == "Moscow") {
						metroSide.sprite = sideMoscow;
						metroDoorL.sprite = doorLMoscow;
						metroDoorR.sprite = doorRMoscow;
						metro1Pix.sprite = onePixMoscow;
						metro2Pix.sprite = twoPixMoscow;
					}
				}
			}
		}
	}
}
