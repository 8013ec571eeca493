/*
 * Exercises the Title scene through IniStart. Tests cover the first start of a save folder, the
 * country list of a new game and how each of the three modes enters Main. They also cover the
 * saved-game listing, the music and language dropdowns, and the link, tutorial and quit buttons.
 */
using System;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;
using static Play;

public class TitleTests
{
	[Fact]
	public void StartCopiesDatabaseOnceShowsContinueTakesSystemLanguageAndExpiresWeekAdFree()
	{
		string sSave = NewSave();
		SystemLanguage system = Application.systemLanguage;
		Application.systemLanguage = SystemLanguage.French;
		// System language is swapped only for the first start and restored in finally. The later
		// starts still report iL 3, so the chosen language outlasts a restart.
		try { Scene.Start(sSave); } finally { Application.systemLanguage = system; }
		IniStart ini = Scene.Get<IniStart>();
		// The first start copies the database file into the save folder.
		Assert.True(File.Exists(sSave + "/Data6.db"));
		Assert.False(ini.goBtn_continuance.activeSelf);
		Assert.Equal(3, ini.iL);
		Assert.Equal("French", LocalizationManager.CurrentLanguage);

		X("UPDATE System SET Date='1914-05-01' WHERE ModeID=1");
		PlayerPrefs.SetInt("ADStatus", 2);
		// Seven days after purchase the week ad-free status resets to 0; at six days, below, it
		// stays 2 and the week panel shows.
		PlayerPrefs.SetString("ADBuyeDateTime", DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd"));
		// Restarting keeps the mode 1 date written above, so an existing database is not copied
		// over, and that saved date brings up the continue button.
		Scene.Start(sSave);
		Assert.True(Scene.Get<IniStart>().goBtn_continuance.activeSelf);
		Assert.Equal("1914-05-01", Q("SELECT Date FROM System WHERE ModeID=1"));
		Assert.Equal(3, Scene.Get<IniStart>().iL);
		Assert.Equal(0, PlayerPrefs.GetInt("ADStatus"));

		PlayerPrefs.SetInt("ADStatus", 2);
		PlayerPrefs.SetString("ADBuyeDateTime", DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"));
		Scene.Start(sSave);
		Assert.True(Scene.Get<IniStart>().ui_ADBuyedWeek.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("ADStatus"));
	}

	[Fact]
	public void NewGameListsCountriesSortedAndConchStatusAddsOrRemovesCountry87()
	{
		Scene.Start(NewSave());
		// ConchStatus 1 adds the Conch country, so the list has 88 entries counting the blank
		// first one, and the status moves on to 2.
		PlayerPrefs.SetInt("ConchStatus", 1);
		Scene.Run("IniStart.NewGame 0");
		IniStart ini = Scene.Get<IniStart>();
		var names = ini.dropdown_country.options.Select(o => o.text).ToList();
		Assert.Equal("", names[0]);
		Assert.Equal(names.Skip(1).OrderBy(n => n, StringComparer.Ordinal), names.Skip(1));
		Assert.Equal(88, names.Count);
		Assert.Contains("Conch International Union", names);
		Assert.Equal(2, PlayerPrefs.GetInt("ConchStatus"));
		Assert.True(ini.ui_meassage.activeSelf);

		// With ConchStatus 0 the country is taken out again, dropping the list to 87 and deleting
		// Key West from Map_source.
		PlayerPrefs.SetInt("ConchStatus", 0);
		Scene.Run("IniStart.NewGame 1");
		Assert.Equal(87, ini.dropdown_country.options.Count);
		Assert.Equal(0, N("SELECT count(*) FROM Map_source WHERE CityName0='Key West'"));
	}

	[Fact]
	public void CountryChoiceStartsEachMode()
	{
		GOR gor = NewGame(0, "France");
		Assert.Equal("Main", Scene.sName);
		Assert.Equal(2, gor.iPlayerCountryID);
		Assert.Equal(5, N("SELECT Policy FROM Country_Mode0 WHERE CountryID=2"));
		Assert.Equal("1914-01-01", Q("SELECT Date FROM System WHERE ModeID=0"));
		// Mode 0 keeps every one of the 100 cities with its source owner.
		Assert.Equal(100, N("SELECT count(*) FROM Map_Mode0 m JOIN Map_source s USING(CityID) WHERE m.CountryID=s.CountryID"));

		// Mode 1 deals the cities out; a country that drew none (87 is never drawn) gets city 271.
		Scene.Start(NewSave());
		Scene.Run("IniStart.NewGame 1");
		// Country 87 is chosen by setting the field, not through the dropdown. LoadScene then only
		// opens the country-selection panel, and NewData enters Main.
		Scene.Get<IniStart>().iSelectCountryID = 87;
		Scene.Run("IniStart.LoadScene");
		Assert.True(Scene.Get<IniStart>().ui_countrySelect.activeSelf);
		Scene.Run("IniStart.NewData");
		Assert.Equal("Main", Scene.sName);
		Assert.Equal(87, N("SELECT CountryID FROM Map_Mode1 WHERE CityID=271"));
		Assert.Equal(0, N("SELECT count(*) FROM Map_Mode1 WHERE Business!=0"));
		Assert.Equal(0, N("SELECT count(*) FROM Country_Mode1 c WHERE NOT EXISTS (SELECT 1 FROM Map_Mode1 m WHERE m.CountryID=c.CountryID)"));

		gor = NewGame(2, null);
		Assert.Equal(0, gor.iPlayerCountryID);
		Assert.True(gor.Observe.ui_Menu.activeSelf);
		Assert.Equal(N("SELECT count(*) FROM Country_Mode2").ToString(), gor.text_playerMoney.text);
	}

	[Fact]
	public void SavedGamesAreListedAndLoaded()
	{
		NewGame(0, "France");
		// Starting from Application.persistentDataPath reopens the folder of the game just
		// created, so the listing finds it.
		Scene.Start(Application.persistentDataPath);
		Scene.Run("IniStart.LoadGameInfo");
		IniStart ini = Scene.Get<IniStart>();
		// Slot text gives the start and current dates, then the country, then the alliance, each
		// on its own line.
		Assert.Equal("1914 . 01  >>>  1914 . 01\nFrance\nTriple Entente", ini.text_LoadGameMode[0].text);
		Assert.Equal("None", ini.text_LoadGameMode[1].text);
		Scene.Run("IniStart.LoadGame 1");
		Assert.Equal("Title", Scene.sName);
		Scene.Run("IniStart.LoadGame 0");
		Assert.Equal("Main", Scene.sName);
		Assert.Equal(2, Scene.Get<GOR>().iPlayerCountryID);
		Assert.Equal("1914 - 01", Scene.Get<GOR>().text_playerDate.text);
	}

	[Fact]
	public void MusicAndLanguageSwitch()
	{
		Scene.Start(NewSave());
		IniStart ini = Scene.Get<IniStart>();
		Scene.Run("IniStart.dropdown_gameMusic Track 2");
		Assert.True(ini.BGM[1].isPlaying);
		Assert.Equal(3, PlayerPrefs.GetInt("GameMusic"));
		Scene.Run("IniStart.dropdown_gameMusic Off");
		Assert.False(ini.BGM[1].isPlaying);

		Scene.Run("IniStart.dropdown_language Deutsch");
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal(8, ini.iL);
		Scene.Run("IniStart.dropdown_language Polski");
		Assert.Equal("Polish", LocalizationManager.CurrentLanguage);
		Assert.Equal(14, PlayerPrefs.GetInt("Language"));
		Assert.Equal(0, ini.iL);
	}

	[Fact]
	public void LinksTutorialAndQuit()
	{
		Scene.Start(NewSave());
		Scene.Run("IniStart.BtnURLOpen");
		Scene.Run("IniStart.BtnURLMoreGame 2");
		Assert.Equal(new[] { "https://twitter.com/ExampleGameDev", "https://play.google.com/store/apps/details?id=com.example.gps" }, Host.openedURLs);
		Scene.Run("IniStart.LoadTutorial");
		Assert.Equal("Tutorial", Scene.sName);
		Scene.Run("IniStart.GameQuit");
		Assert.True(Host.isQuit);
	}
}
