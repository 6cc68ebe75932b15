/*
 * Starts the YouWin music track whenever this object is enabled.
 */
using UnityEngine;

public class StopBgm : MonoBehaviour
{
    void OnEnable()
    {
        AudioAssistant.main.PlayMusic("YouWin");
    }
}
