/*
 * Keeps the player's money and run counters. Start loads money from PlayerPrefs, adds any pending
 * PayedMoney and saves. Later changes come as SendMessage events, and Update shows the amount
 * every frame. Only Start and Upgrade save money.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour
{


    public int money;

    public int nopeople;

    public int time;

    public int nomissed;

    public int events;

    public int nodeaths; 

    GameObject subinfo;

    void Start()
    {
        subinfo = GameObject.Find("GUI_header_subinfo");
        money = PlayerPrefs.GetInt("money");
        // PayedMoney is added and then reset to 0 before saving, so each payment counts once.
        money = money + PlayerPrefs.GetInt("PayedMoney");
        PlayerPrefs.SetInt("PayedMoney", 0);
        SaveMoney();
    }

    void Update()
    {
        // Shows the money on a GUIText if there is one, else on a TextMesh; one of the two must
        // exist.
        if (GetComponent<GUIText>() != null)
        {
            GetComponent<GUIText>().text = money.ToString();
        }
        else
        {
            GetComponent<TextMesh>().text = money.ToString();
        }
    }

    void AddPassenger()
    {
        subinfo.SendMessage("AddPassenger");
        money = money + 2;
        nopeople = nopeople + 1;
    }

    /// <summary>
    /// The same amount is added to time and taken from money: 5 gives time +5 and money -5.
    /// </summary>
    void SubtractTime(int amountOfTime)
    {
        subinfo.SendMessage("SubtractTime", amountOfTime);
        time = time + amountOfTime;
        money = money - amountOfTime;
    }

    void DeadPassenger()
    {
        subinfo.SendMessage("DeadPassenger");
        money = money - 100;
        nodeaths = nodeaths + 1;
    }

    /// <summary>
    /// Unlike other events, this sends nothing to subinfo and lowers events by 500.
    /// </summary>
    void BombExploded()
    {
        money = money - 500;
        events = events - 500;
    }

    void BombDefused()
    {
        subinfo.SendMessage("Event", 200);
        money = money + 200;
        events = events + 200;
    }

    void StationMissed()
    {
        money = money - 30;
        nomissed = nomissed + 1;
    }

    void SavedPassenger()
    {
        subinfo.SendMessage("Event", 50);
        money = money + 50;
        events = events + 50;
    }

    void Upgrade(int cost)
    {
        money = money - cost;
        SaveMoney();
    }

    void SaveMoney()
    {
        PlayerPrefs.SetInt("money", money);
        // WellOff is sent on each save with money of at least 1000 outside the PreGame scene, so
        // it can be sent more than once.
        if(money >= 1000 && Application.loadedLevelName != "PreGame")
        {
            GameObject.Find("AchievementCounter").SendMessage("WellOff");
        }
    }
}
