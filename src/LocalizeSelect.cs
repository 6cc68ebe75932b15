/*
 * Caps the frame rate at 60 in Awake and switches the localization language to Japanese in Start.
 */
using UnityEngine;

public class LocalizeSelect : MonoBehaviour
{
  
    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        LocalizeSet();
    }

    private void LocalizeSet()
    {
     
        // Fixed to Japanese no matter which languages are available.
        AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.ChangeLanguage(AutoLocalization.AvailableLanguage.Japanese);
 
    }



}
