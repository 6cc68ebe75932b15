/*
 * Each time the object is enabled, shows the local profile's flower count in its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStar : MonoBehaviour
{
    Text text;
    private void Awake()
    {
        text = this.GetComponent<Text>();
    }
    void OnEnable()
    {
        GetText();
    }
    private void GetText()
    {
        text.text = ProfileAssistant.main.local_profile.flower.ToString();
    }
}
