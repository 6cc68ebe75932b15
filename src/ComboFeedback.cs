/*
 * Turns chains of matches after a swap into a spoken combo cheer. A coroutine started on enable
 * waits for SessionAssistant's swap counter to rise, then recomputes combo every frame from how
 * far matchCount has grown since that swap. When combo passes 3, it shows a random feedback's
 * localized text, plays its sound and animation, and resets combo to 1. The last instance to wake
 * becomes main.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using Berry.Utils;

public class ComboFeedback : MonoBehaviour
{
    public static ComboFeedback main;

    [System.Serializable]
    public class Feedback
    {
        public string text = string.Empty;
        public string audioClipName = string.Empty;
    }

    private Text text;
    private Animation anim;
    public int combo = 1;

    void Awake()
    {
        main = this;

        this.anim = this.GetComponent<Animation>();
        this.text = this.transform.GetComponentInChildren<Text>();
        this.text.gameObject.SetActive( false );
    }

    void OnEnable()
    {
        StartCoroutine( this.PlayRoutine() );
    }

    IEnumerator PlayRoutine()
    {
        // Baselines for detecting the next swap and for counting matches made after it.
        int last_swap = SessionAssistant.main.swapEvent;
        int last_match_count = SessionAssistant.main.matchCount;

        while(true)
        {
            // combo equals matches since the swap plus one, so four or more chained matches (combo
            // 5) pass this check, while three (combo 4) do as well, but two do not.
            if ( this.combo > 3 )
            {
                var feedback = Utils.GetRandom( ProjectParameters.main.feedbacks );

                this.text.gameObject.SetActive( true );

                // Feedback text holds a key from "1" to "4"; any other value leaves the previous
                // caption unchanged.
                switch( feedback.text )
                {
                    case "1": this.text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_VoiceUwao ); break;
                    case "2": this.text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_VoiceOnyankopon ); break;
                    case "3": this.text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_VoiceIinya ); break;
                    case "4": this.text.text = AutoLocalization.SingletonScriptableObject<AutoLocalization.LocalizationData>.Entity.GetLocalizedText( AutoLocalization.LocalizedTextKey.PZ_VoiceSugoi ); break;
                }

                this.anim.Play();
                AudioAssistant.Shot( feedback.audioClipName );

                this.combo = 1;

                while( this.anim.isPlaying ) yield return 0;
            }

            this.text.gameObject.SetActive(false);

            // Polls each frame until a new swap is registered.
            while(SessionAssistant.main.swapEvent <= last_swap)
            {
                yield return 0;
            }

            last_match_count = SessionAssistant.main.matchCount;
            last_swap = SessionAssistant.main.swapEvent;

            yield return 0;
            this.combo = 1;

            // Steps the Utils.WaitFor enumerator by hand instead of yielding it, so combo can be
            // recomputed on each frame it runs; the check above then fires on the next loop pass.
            var routine = Utils.WaitFor( SessionAssistant.main.CanIWait, 0.5f );
            while(routine.MoveNext())
            {
                this.combo = SessionAssistant.main.matchCount - last_match_count + 1;
                DebugPanel.Log("Combo", this.combo);
                yield return 0;
            }
        }
    }
}
