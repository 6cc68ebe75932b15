/*
 * Opens the NotEnoughLifes page when the local profile's life count is zero or less.
 */
using UnityEngine;

public class CallLife : MonoBehaviour {

    public void CheckLife()
    {
        if(ProfileAssistant.main.local_profile["life"] <= 0)
        {
            UIAssistant.main.ShowPage("NotEnoughLifes");
        }
    }
}
