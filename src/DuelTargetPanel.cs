/*
 * Drives the duel header from the board state. Every 0.3 seconds, it counts slots holding "Jam A"
 * and "Jam B" into shared statics. It fills the progress bar with A's share and picks angry,
 * neutral or happy faces for both heads. Once the session reaches its target, it shows the player
 * happy and the AI sad with its head mirrored, then stops. It does nothing outside Duel levels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;

public class DuelTargetPanel : MonoBehaviour
{
    public static int jamAcount;
    public static int jamBcount;

    public static bool playerTurn = true;

    public Image playerHead;
    public Image aiHead;

    public Sprite playerAngry;
    public Sprite playerNeutral;
    public Sprite playerHappy;

    public Sprite aiAngry;
    public Sprite aiNeutral;
    public Sprite aiHappy;
    public Sprite aiSad;

    public Image progressBar;

    void OnEnable()
    {
        this.StartCoroutine( this.UpdateRoutine() );
    }

    void OnDisable()
    {
        // Stops the polling loop so that re-enabling starts a single fresh one.
        this.StopAllCoroutines();
    }

    IEnumerator UpdateRoutine()
    {
        if ( LevelProfile.main.target != FieldTarget.Duel ) yield break;

        while(true)
        {
            DuelTargetPanel.jamAcount = Slot.all.Count( x => Jam.GetType( x.Value ) == "Jam A" );
            DuelTargetPanel.jamBcount = Slot.all.Count( x => Jam.GetType( x.Value ) == "Jam B" );

            float progress;
            // With no jam on the board the bar sits at the midpoint, which also avoids dividing by
            // zero.
            if( DuelTargetPanel.jamAcount == 0 && DuelTargetPanel.jamBcount == 0 ) progress = 0.5f;
            else progress = 1f * DuelTargetPanel.jamAcount / ( DuelTargetPanel.jamAcount + DuelTargetPanel.jamBcount );

            this.progressBar.fillAmount = progress;

            // Example: A=3, B=7 gives 0.3, which is neither below 0.3 nor above 0.7, so both faces
            // are neutral.
            if ( progress < 0.3f )
            {
                this.playerHead.sprite = this.playerAngry;
                this.aiHead.sprite = this.aiHappy;
            }
            else if ( progress > 0.7f )
            {
                this.playerHead.sprite = this.playerHappy;
                this.aiHead.sprite = this.aiAngry;
            }
            else
            {
                this.playerHead.sprite = this.playerNeutral;
                this.aiHead.sprite = this.aiNeutral;
            }

            if ( SessionAssistant.main.reachedTheTarget )
            {
                this.playerHead.sprite = this.playerHappy;
                this.aiHead.sprite = this.aiSad;

                this.playerHead.transform.localScale = Vector3.one;
                // Negative x scale flips the AI head horizontally.
                this.aiHead.transform.localScale = new Vector3(-1,1,1);

                yield break;
            }

            yield return new WaitForSeconds(0.3f);
        }
    }
}
