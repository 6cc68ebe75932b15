using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a first launch: fresh PlayerPrefs and backend folders, no objects.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;
	protected readonly string backendPath;

	protected GameTest()
	{
		string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		dataPath = Path.Combine(root, "prefs");
		backendPath = Path.Combine(root, "backend");
		Directory.CreateDirectory(dataPath);
		Directory.CreateDirectory(backendPath);
		Host.Reset();
		UnityEngine.Random.InitState(0);
		Host.DataPath = dataPath;
		NCMB.NCMBSettings.DataPath = backendPath;
		Scenes.RegisterAll();
	}

	/// <summary>A later launch: straight into the Game scene.</summary>
	protected void StartGame()
	{
		PlayerPrefs.SetInt("FIRST_LOAD", 1);
		Host.LoadScene("Game");
		Host.Step(2);
	}

	public void Dispose()
	{
		Host.Reset();
	}
}
