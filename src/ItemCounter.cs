/*
 * Shows the local profile's count for itemID in a Text. It refreshes on enable, every frame, and
 * whenever RefreshAll invokes the shared delegate that each counter joins while it exists.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ItemCounter : MonoBehaviour 
{
    /// <summary>
    /// Starts with an empty handler so RefreshAll can invoke it with no counters registered.
    /// </summary>
    public static System.Action refresh = () => {};

    private Text label;
    public string itemID;

    void Awake()
    {
        this.label = this.GetComponent<Text>();
        ItemCounter.refresh += this.Refresh;
    }

    void OnDestroy()
    {
        ItemCounter.refresh -= this.Refresh;
    }

	void OnEnable()
	{
        this.Refresh();
    }

    void Update()
    {
        this.Refresh();
    }

	public void Refresh()
	{
		if(!this.label)return;

        if(ProfileAssistant.main.local_profile != null)
            this.label.text = ProfileAssistant.main.local_profile[this.itemID].ToString();
        else
            this.label.text = "0";
    }

    public static void RefreshAll() {
        ItemCounter.refresh();
	}
}
