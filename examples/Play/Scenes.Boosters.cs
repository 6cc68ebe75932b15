using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The page shown while a booster waits for the player's chip: its Cancel button calls the
	/// booster off (DeleateAllBurst). The booster prefabs and what they look up on the Field page
	/// are built in Scenes.Field.cs.
	/// </summary>
	static partial void BuildBoosters()
	{
		Page("Booster");
		Label("UI/Booster/Text", "Tap a chip of the companion's colour");
		DeleateAllBurst cancel = Add<DeleateAllBurst>("UI/Booster/Cancel");
		Btn("UI/Booster/Cancel", cancel.DeleateAll);
	}
}
