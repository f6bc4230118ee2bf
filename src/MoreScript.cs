/*
 * Opens one of two external links, picked by this object's name, when the mouse is released over
 * it; any other name does nothing.
 */
using UnityEngine;

public class MoreScript : MonoBehaviour
{
    void OnMouseUp()
    {
        if(gameObject.name == "TorriVia")
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
        else if (gameObject.name == "Email")
        {
            Application.OpenURL("mailto:contact@studio.example?subject=Message to Example Studio (Undercity)");
        }
    }
}
