/*
 * Shows the per-color target counts in six slots and hides each slot whose count is zero, but only
 * when the level's target is one of the ModeMask's visible targets. A static bar reads the level
 * profile's counts once per enable. A dynamic bar reads the session's live counts every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorTargetBar : MonoBehaviour 
{
    public Transform[] items;
    public Text[] counters;

    [SerializeField]
    private bool isDynamic;

    ModeMask modeMask;
    
    int count;
    bool active = true;

    void Awake()
    {
        this.modeMask = this.GetComponent<ModeMask>();
    }

    void OnEnable()
    {
        // With no ModeMask, active keeps its last value and Update may still refresh a dynamic
        // bar.
        if ( !this.modeMask ) return;

        this.active = this.GetActive();

        if ( this.active ) 
        {
            if (!this.isDynamic) this.SetText();
        }
        else
        {
            // When the level target is not in the mask, all six slots are hidden and none are
            // refreshed.
            for ( int i = 0; i < 6; i++)
                this.items[i].gameObject.SetActive( false );
        }
    }

    void Update()
    {
        if ( !this.active ) return;
        if ( this.isDynamic ) this.SetText();
    }

    void SetText()
    {
        int[] v = this.GetColorArray();

        // Assumes items, counters and the count array each hold at least six entries.
        for ( int i = 0; i < 6; i++)
        {
            this.count = v[i];

            this.counters[i].text = this.count.ToString();
            this.items[i].gameObject.SetActive( this.count > 0 );
        } 
    }

    int[] GetColorArray()
    {
        return this.isDynamic ? SessionAssistant.main.countOfEachTargetCount : LevelProfile.main.countOfEachTargetCount;
    }

    bool GetActive()
    {
        foreach ( FieldTarget label in modeMask.visibleMask )
            if ( LevelProfile.main.target == label ) return true;

        return false;
    }
}
