using UnityEngine;

/// <summary>
/// The host's part of each scene: builds only the objects the scripts look up, with blank art.
/// Each area of the Game scene is built in its own file (Scenes.Area.cs).
/// </summary>
public static partial class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("Start", () => BuildStart());
		Host.RegisterScene("Opening", () => BuildOpening());
		Host.RegisterScene("Game", BuildGame);
	}

	static void BuildGame()
	{
		BuildManagers();
		BuildMap();
		BuildField();
		BuildBoosters();
		BuildTutorials();
		BuildRewards();
		BuildRanking();
		BuildRoom();
	}

	static partial void BuildStart();
	static partial void BuildOpening();
	static partial void BuildManagers();
	static partial void BuildMap();
	static partial void BuildField();
	static partial void BuildBoosters();
	static partial void BuildTutorials();
	static partial void BuildRewards();
	static partial void BuildRanking();
	static partial void BuildRoom();
}
