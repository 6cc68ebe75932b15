/*
 * Covers the Start scene's version check and loading, the Opening story, and the localization and
 * CSV table rules beneath them. ServerVersion writes the version file that the Start scene reads
 * from backendPath. A server version newer than the build stops on an update prompt, while the
 * same, an older or a missing version goes on. Where Start goes next depends on FIRST_LOAD, which
 * the Opening's start button saves. LocalizationData is read both through the shared Entity and
 * through fresh instances, which take a saved language over the system one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AutoLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start-up's version check and loading, the opening story, and the rules they
/// rest on (the localization sheet, the CSV tables).
/// </summary>
public class StartupTests : GameTest
{
	/// <summary>
	/// A tap at RIGHT turns the Opening forward one page, and a tap at LEFT turns it back.
	/// </summary>
	static readonly Vector2 RIGHT = new Vector2(2f, 0f);
	static readonly Vector2 LEFT = new Vector2(-2f, 0f);

	static string Localized(LocalizedTextKey key)
	{
		return LocalizationData.Entity.GetLocalizedText(key);
	}

	static string TextAt(string path)
	{
		return Host.Find(path).GetComponent<Text>().text;
	}

	void ServerVersion(string version)
	{
		File.WriteAllText(Path.Combine(backendPath, "ONKP_version.txt"), version);
	}

	// Start-up

	[Fact]
	public void FirstLaunchShowsLoadingThenOpening()
	{
		ServerVersion("1.0");
		Host.LoadScene("Start");
		// The loading text must go from ST_Loading to ST_LoadingComplete in that order. The scene
		// then moves to Opening, because FIRST_LOAD is not set.
		Assert.True(Host.RunUntil(() => TextAt("Canvas/LoadingText") == Localized(LocalizedTextKey.ST_Loading), 1f));
		Assert.True(Host.RunUntil(() => TextAt("Canvas/LoadingText") == Localized(LocalizedTextKey.ST_LoadingComplete), 2f));
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Opening", 10f));
	}

	[Fact]
	public void LaterLaunchGoesToGame()
	{
		ServerVersion("1.0");
		// With FIRST_LOAD set, the Opening is skipped.
		PlayerPrefs.SetInt("FIRST_LOAD", 1);
		Host.LoadScene("Start");
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Game", 10f));
	}

	[Fact]
	public void NewerVersionPromptsAndWaitsForGoFlag()
	{
		// 1.5 is newer than the build, so Start waits on the prompt for the full ten seconds.
		ServerVersion("1.5");
		Host.LoadScene("Start");
		Host.Run(10f);
		Assert.Equal("Start", Host.CurrentScene);
		Assert.Contains("In", Host.Find("Canvas/UpdatePrompt").GetComponent<Animator>().Triggers);
		Assert.EndsWith("connect/update", TextAt("Canvas/ConnectText"));

		// Only the change in the count is compared, so one click must open the store once,
		// whatever earlier tests did.
		int opened = UniStoreOpener.OpenCount;
		Host.Click(Host.Find("Canvas/UpdatePrompt/UpdateButton"));
		Assert.Equal(opened + 1, UniStoreOpener.OpenCount);

		// The Go button leaves the prompt without updating.
		Host.Click(Host.Find("Canvas/UpdatePrompt/GoButton"));
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Opening", 5f));
	}

	[Fact]
	public void SameOrOlderVersionIsLatestAndGoesOn()
	{
		ServerVersion("0.5");
		Host.LoadScene("Start");
		// Two steps give the check time to read the file and set its flag: 1 for latest, and -1
		// when the file is missing, as the next test shows.
		Host.Step(2);
		Assert.Equal("1 connect/latest", TextAt("Canvas/ConnectText"));
		Assert.Equal(1, Object.FindObjectOfType<CheckBuildNumber>().GetFlag());
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Opening", 10f));
	}

	[Fact]
	public void MissingVersionFileIsNotConnectAndGoesOn()
	{
		Host.LoadScene("Start");
		Host.Step(2);
		Assert.Equal("1 not connect", TextAt("Canvas/ConnectText"));
		Assert.Equal(-1, Object.FindObjectOfType<CheckBuildNumber>().GetFlag());
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Opening", 10f));
	}

	// Opening

	[Fact]
	public void OpeningPagesFollowTurnThenEndLoadSavesFirstLoad()
	{
		// English keeps the overlay text, which Japanese hides.
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.English);
		Host.LoadScene("Opening");
		Host.Run(1.5f);
		Assert.Equal(Localized(LocalizedTextKey.OP_Page1), TextAt("Opening/Canvas/LocalizeText"));

		Host.Tap(RIGHT);
		Host.Run(1f);
		Assert.Equal(Localized(LocalizedTextKey.OP_Page2), TextAt("Opening/Canvas/LocalizeText"));
		Assert.Equal("Opening2", Host.Find("Opening/Canvas/Page").GetComponent<Image>().sprite.name);
		Host.Tap(LEFT);
		Host.Run(1f);
		Assert.Equal(Localized(LocalizedTextKey.OP_Page1), TextAt("Opening/Canvas/LocalizeText"));

		// Starting from page 1, OPENING_PAGES - 1 taps reach the last text page, OP_Page7, where
		// FIRST_LOAD is still unset.
		for (int i = 1; i < Scenes.OPENING_PAGES; i++)
		{
			Host.Tap(RIGHT);
			Host.Run(1f);
		}
		Assert.Equal(Localized(LocalizedTextKey.OP_Page7), TextAt("Opening/Canvas/LocalizeText"));
		Assert.False(PlayerPrefs.HasKey("FIRST_LOAD"));

		// One more tap brings up the start menu. Its button saves FIRST_LOAD as 1 and loads Game,
		// so the next Start goes straight to Game.
		Host.Tap(RIGHT);
		Host.Run(1f);
		Host.Click(Host.Find("Opening/Canvas/StartMenu/StartButton"));
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Game", 3f));
		Assert.Equal(1, PlayerPrefs.GetInt("FIRST_LOAD"));

		ServerVersion("1.0");
		Host.LoadScene("Start");
		Assert.True(Host.RunUntil(() => Host.CurrentScene == "Game", 10f));
	}

	[Fact]
	public void OpeningInJapaneseHidesTheOverlayText()
	{
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.Japanese);
		Host.LoadScene("Opening");
		Host.Step(2);
		Assert.False(Host.Find("Opening/Canvas/LocalizeText").activeSelf);
		// Entity is shared between tests, so English is put back.
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.English);
	}

	// LocalizationData

	static LocalizationData FreshLocalization()
	{
		LocalizationData data = ScriptableObject.CreateInstance<LocalizationData>();
		// Each fresh instance reads the saved and system languages again.
		data.InitIfNeeded();
		return data;
	}

	[Fact]
	public void DefaultLanguageIsEnglishAndTakesAnUnknownSavedLanguage()
	{
		// An unknown saved name falls back to the default, English.
		PlayerPrefs.SetString("UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY", "Klingon");
		LocalizationData data = FreshLocalization();
		Assert.Equal(AvailableLanguage.English, data.DefaultLanguage);
		Assert.Equal(AvailableLanguage.English, data.CurrentLanguage);
	}

	[Fact]
	public void SystemLanguageIsUsedUntilOneIsSaved()
	{
		Host.SystemLanguage = SystemLanguage.Japanese;
		Assert.Equal(AvailableLanguage.Japanese, FreshLocalization().CurrentLanguage);
		Host.SystemLanguage = SystemLanguage.French;
		Assert.Equal(AvailableLanguage.English, FreshLocalization().CurrentLanguage);

		// Changing the language on one instance saves it, and later instances take it over the
		// system language.
		FreshLocalization().ChangeLanguage(AvailableLanguage.Japanese);
		Host.SystemLanguage = SystemLanguage.English;
		Assert.Equal(AvailableLanguage.Japanese, FreshLocalization().CurrentLanguage);
	}

	[Fact]
	public void FontFallsBackToTheDefaultLanguage()
	{
		LocalizationData data = FreshLocalization();
		data.ChangeLanguage(AvailableLanguage.Japanese);
		// With no font for the language and none for the default, the result is null. The English
		// list then serves Japanese until a Japanese list is set.
		Assert.Null(data.GetLocalizedFont());

		List<Font> english = new List<Font> { new Font() };
		data.SetFont(AvailableLanguage.English, english);
		Assert.Same(english, data.GetLocalizedFont());

		List<Font> japanese = new List<Font> { new Font() };
		data.SetFont(AvailableLanguage.Japanese, japanese);
		Assert.Same(japanese, data.GetLocalizedFont());
	}

	// MasterTableBase

	class Row : MasterBase
	{
		public string Name { get; set; }
		public int Count { get; set; }
		public double Rate { get; set; }
	}

	[Fact]
	public void MasterTableReadsRowsByHeaderAndSkipsBadLines()
	{
		MasterTableBase<Row> table = new MasterTableBase<Row>();
		// The leading blank line is skipped and the header names the columns. "short,1" and
		// "nocomma" have too few fields and are dropped, and trailing blank lines add nothing,
		// which leaves Apple and Pear.
		table.Load(new TextAsset("\r\nName,Count,Rate\r\nApple,3,0.5\r\nshort,1\r\nnocomma\r\nPear,12,2\r\n\r\n"));
		Assert.Equal(2, table.All.Count);
		Assert.Equal("Apple", table.All[0].Name);
		Assert.Equal(3, table.All[0].Count);
		Assert.Equal(0.5, table.All[0].Rate);
		Assert.Equal("Pear", table.All[1].Name);
		Assert.Equal(12, table.All[1].Count);
	}

	[Fact]
	public void CommaDecimalLocaleReadsTablesAndVersionsAsWritten()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// French uses a comma as its decimal mark, yet "0.5" must still read as 0.5, and version
		// "0.5" must still give flag 1.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			MasterTableBase<Row> table = new MasterTableBase<Row>();
			table.Load(new TextAsset("Name,Count,Rate\nApple,3,0.5"));
			Assert.Equal(0.5, table.All[0].Rate);
			ServerVersion("0.5");
			Host.LoadScene("Start");
			Host.Step(2);
			Assert.Equal(1, Object.FindObjectOfType<CheckBuildNumber>().GetFlag());
		}
		finally
		{
			// The culture is restored even when an assert fails, so later tests keep their own.
			CultureInfo.CurrentCulture = culture;
		}
	}
}
