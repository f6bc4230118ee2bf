/*
 * Runs one shop button, chosen by its parent's name: Upgrade Max Speed, Upgrade Brakes or Buy
 * Plane Ticket. Start marks an owned upgrade as bought, prices the button from the saved city and
 * writes that price on its price child. A click checks MoneyScript.money against the price, sends
 * Upgrade with it to CurrentMoney and records the purchase in PlayerPrefs. Buying the ticket
 * clears both upgrades and moves to the next city in the order Prague, Paris, London, New York,
 * Moscow, with Congratulations after Moscow.
 */
using UnityEngine;

public class UpgradeTrain : MonoBehaviour {

	string currentCity;
	int price;
	public Sprite boughtSprite;

	// Use this for initialization
	void Start () {
		currentCity = PlayerPrefs.GetString("currentCity");
		// Before any city is saved the game is in Prague, as the sign shows: saved here for the
		// prices, the ticket and the play button.
		if (currentCity == string.Empty)
		{
			currentCity = "Prague";
			PlayerPrefs.SetString("currentCity", currentCity);
		}
		
		// UMaxSpeed and UAccelBrakes are 1 once bought, and the ticket purchase sets both back to
		// 0.
		if(gameObject.transform.parent.name == "Upgrade Max Speed" && PlayerPrefs.GetInt("UMaxSpeed") == 1)
		{
			Bought();
		}
		else if(gameObject.transform.parent.name == "Upgrade Brakes" && PlayerPrefs.GetInt("UAccelBrakes") == 1)
		{
			Bought();
		}
		
		// Prices rise by a fixed step per city: 50 for speed, 100 for brakes and 300 for the
		// ticket, so speed costs 150 in London. A city outside these five leaves price at 0.
		if(gameObject.transform.parent.name == "Upgrade Max Speed")
		{
			if(currentCity == "Prague")
			{
				price = 50;
			}
			else if(currentCity == "Paris")
			{
				price = 100;
			}
			else if(currentCity == "London")
			{
				price = 150;
			}
			else if(currentCity == "New York")
			{
				price = 200;
			}
			else if(currentCity == "Moscow")
			{
				price = 250;
			}
			transform.FindChild("price").GetComponent<TextMesh>().text = "" + price;
		}
		else if(gameObject.transform.parent.name == "Upgrade Brakes")
		{
			if(currentCity == "Prague")
			{
				price = 100;
			}
			else if(currentCity == "Paris")
			{
				price = 200;
			}
			else if(currentCity == "London")
			{
				price = 300;
			}
			else if(currentCity == "New York")
			{
				price = 400;
			}
			else if(currentCity == "Moscow")
			{
				price = 500;
			}
			transform.FindChild("price").GetComponent<TextMesh>().text = "" + price;
		}
		else if(gameObject.transform.parent.name == "Buy Plane Ticket")
		{
			if(currentCity == "Prague")
			{
				price = 300;
			}
			else if(currentCity == "Paris")
			{
				price = 600;
			}
			else if(currentCity == "London")
			{
				price = 900;
			}
			else if(currentCity == "New York")
			{
				price = 1200;
			}
			else if(currentCity == "Moscow")
			{
				price = 1500;
			}
			transform.FindChild("price").GetComponent<TextMesh>().text = "" + price;
		}
		GameObject.Find ("AdManager").SendMessage ("ShowAd");
	}
	
	void OnMouseDown()
	{
		// The flag check stops an upgrade being bought twice; price is the value set in Start.
		if(gameObject.transform.parent.name == "Upgrade Max Speed" && PlayerPrefs.GetInt ("UMaxSpeed") == 0 && GameObject.Find("CurrentMoney").GetComponent<MoneyScript>().money >= price)
		{
			PlayerPrefs.SetInt ("UMaxSpeed", 1);
			GameObject.Find("CurrentMoney").SendMessage("Upgrade", price);
			print ("Max speed upgraded to 80!");
			Bought();
		}
		
		if(gameObject.transform.parent.name == "Upgrade Brakes" && PlayerPrefs.GetInt ("UAccelBrakes") == 0 && GameObject.Find("CurrentMoney").GetComponent<MoneyScript>().money >= price)
		{
			PlayerPrefs.SetInt ("UAccelBrakes", 1);
			GameObject.Find("CurrentMoney").SendMessage("Upgrade", price);
			print ("Acceleration and Brakes upgraded!");
			Bought();
		}
		
		//BUY PLANE TICKET
		if(gameObject.transform.parent.name == "Buy Plane Ticket" && GameObject.Find("CurrentMoney").GetComponent<MoneyScript>().money >= price)
		{
			GameObject.Find("CurrentMoney").SendMessage("Upgrade", price);
			print ("Bought plane ticket");
			PlayerPrefs.SetInt ("UAccelBrakes", 0);
			PlayerPrefs.SetInt ("UMaxSpeed", 0);
			
			if(PlayerPrefs.GetString("currentCity") == "Prague")
			{
				PlayerPrefs.SetString("currentCity", "Paris");
				Application.LoadLevel ("PlaneTicket");
			}
			else if(PlayerPrefs.GetString("currentCity") == "Paris")
			{
				PlayerPrefs.SetString("currentCity", "London");
				Application.LoadLevel ("PlaneTicket");
			}
			else if(PlayerPrefs.GetString("currentCity") == "London")
			{
				PlayerPrefs.SetString("currentCity", "New York");
				Application.LoadLevel ("PlaneTicket");
			}
			else if(PlayerPrefs.GetString("currentCity") == "New York")
			{
				PlayerPrefs.SetString("currentCity", "Moscow");
				Application.LoadLevel ("PlaneTicket");
			}
			else if(PlayerPrefs.GetString("currentCity") == "Moscow")
			{
				// The statements after LoadLevel still run in this call, so the city goes back to
				// Prague and RozehranaHra to 0.
				Application.LoadLevel ("Congratulations");
				PlayerPrefs.SetString("currentCity", "Prague");
				PlayerPrefs.SetInt("RozehranaHra", 0);
			}
		}
	}

	/// <summary>
	/// Used both at start for upgrades already owned and right after a purchase.
	/// </summary>
	void Bought(){
		GetComponent<SpriteRenderer>().sprite = boughtSprite;
		transform.GetChild (0).GetComponent<MeshRenderer>().enabled = false;
	}
}
