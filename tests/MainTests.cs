/*
 * Drives the Main scene through Play's helpers. Each test starts a fresh save and builds a game
 * from the Start scene. It edits the database with raw SQL, runs a month with
 * AIOperation.Operation, and then checks the GOR's texts, panels and tables. A player month ends
 * after one call, while the watch-only mode keeps chaining months as coroutines until stopped.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class MainTests
{
	[Fact]
	public void MainStartShowsDateMoneyFlagsHelpMusicAndJanuaryEvent()
	{
		Scene.Start(NewSave());
		PlayerPrefs.SetInt("GameHelp", 1);
		PlayerPrefs.SetInt("GameMusic", 1);
		// Unlike Play.NewGame, this path skips IniStart.LoadScene, and NewData alone still reaches
		// a Main scene with a GOR.
		Scene.Run("IniStart.NewGame 0");
		Scene.Run("IniStart.dropdown_country France");
		Scene.Run("IniStart.NewData");
		GOR gor = Scene.Get<GOR>();
		Assert.Equal("1914 - 01", gor.text_playerDate.text);
		Assert.Equal("80000", gor.text_playerMoney.text);
		// France is country 2, so its flag is entry 2 of img_allFlag.
		Assert.Same(gor.img_allFlag[2], gor.img_playerFlag.sprite);
		Assert.True(gor.img_playerAllianceFlag.gameObject.activeSelf);
		Assert.Same(gor.img_allianceFlag[1], gor.img_playerAllianceFlag.sprite);
		Assert.True(gor.btnHelpPoint[0].activeSelf);
		Assert.True(gor.BGM[0].isPlaying);
		Assert.StartsWith("January 1914", gor.text_msgHistory.text);
		Assert.Contains("\n", gor.text_msgHistory.text);
		Assert.True(gor.ui_msgHistory.activeSelf);

		// The player's country is gone: the game is watched instead.
		X("DELETE FROM Country_Mode0 WHERE CountryID=2");
		// Reloading Main with no row for the player's country drops iPlayerCountryID to 0 and
		// opens the observer menu, as mode 2 does.
		Scene.Load("Main");
		Assert.Equal(0, Scene.Get<GOR>().iPlayerCountryID);
		Assert.True(Scene.Get<GOR>().Observe.ui_Menu.activeSelf);
	}

	[Fact]
	public void MonthOfComputerTurn()
	{
		GOR gor = NewGame(0, "France");
		int iVerdun = City("Verdun"), iRome = City("Rome"), iMadrid = City("Madrid");
		// A German army stands at Verdun, which the player left empty.
		X("UPDATE Map_Mode0 SET Army=0,Armor=0,Forces=0 WHERE CityID=?", iVerdun);
		// Policy 5 with Enemy1 set to a city makes Germany (10) attack that city this month.
		X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=10", iVerdun);
		X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,CityID,Services,Level,Number) SELECT x_axis,y_axis,10,0,'A',1,5000 FROM Map_Mode0 WHERE CityID=?", iVerdun);
		X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=1", City("Hamburg"));
		// A negative navy is expected to end the month at 0.
		X("UPDATE Map_Mode0 SET Navy=-5 WHERE CityID=?", iRome);
		// An oversized army is expected to end the month at 100000000.
		X("UPDATE Map_Mode0 SET Army=200000000 WHERE CityID=?", iMadrid);
		// Business is summed before the month because the expected money derives from it: with a
		// sum of 1000, the money would be 80000 + 1000*20*40/100 = 88000.
		long lBusiness = N("SELECT sum(Business) FROM Map_Mode0 WHERE CountryID=2");
		// Rome's army is expected to grow by ten times its agriculture during the month.
		long lRomeArmy = N("SELECT Army+Agriculture*10 FROM Map_Mode0 WHERE CityID=?", iRome);

		Scene.Run("AIOperation.Operation");

		Assert.Equal("1914 - 02", gor.text_playerDate.text);
		Assert.Equal((80000 + lBusiness * 20 * 40 / 100).ToString(), gor.text_playerMoney.text);
		Assert.Equal(lRomeArmy, N("SELECT Army FROM Map_Mode0 WHERE CityID=?", iRome));
		Assert.Equal(2, N("SELECT ALevel FROM Country_Mode0 WHERE CountryID=4"));
		Assert.Equal("German Empire attacks France Verdun city,captured", gor.POL.poolSituationItemyName[0].text);
		Assert.Equal(0.6f, gor.POL.poolSituationItemyImage[0].color.r);
		Assert.Equal(10, N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", iVerdun));
		// London's fleet sails for the port of Hamburg carried over land (the map is blank) as a transport.
		Assert.Equal(1, N("SELECT count(*) FROM MapArmy_Mode0 WHERE CountryID=1 AND Services='T' AND TID0 IN (SELECT ID FROM Armament WHERE Services0='Warship')"));
		Assert.Equal(0, N("SELECT Navy FROM Map_Mode0 WHERE CityID=?", iRome));
		Assert.Equal(100000000, N("SELECT Army FROM Map_Mode0 WHERE CityID=?", iMadrid));
		Assert.Equal("1914-02-01", Q("SELECT Date FROM System WHERE ModeID=0"));
		Assert.True(gor.ui_situation.activeSelf);
		Assert.Empty(Host.coroutines);
	}

	[Fact]
	public void AugustEventSendsBelligerentsToWar()
	{
		GOR gor = NewGame(0, "France");
		X("UPDATE System SET Date='1914-07-01' WHERE ModeID=0");
		Scene.Run("AIOperation.Operation");
		Assert.Equal("1914 - 08", gor.text_playerDate.text);
		Assert.StartsWith("August 1914", gor.text_msgHistory.text);
		Assert.True(gor.ui_msgHistory.activeSelf);
		Assert.Equal(5, N("SELECT Policy FROM Country_Mode0 WHERE CountryID=10"));
		Assert.Equal(5, N("SELECT Policy FROM Country_Mode0 WHERE CountryID=20"));
		Assert.Equal(0, N("SELECT Policy FROM Country_Mode0 WHERE CountryID=4"));
	}

	[Fact]
	public void WatchOnlyMonthsChainUntilStopAndMapSwitches()
	{
		GOR gor = NewGame(2, null);
		Scene.Run("AIOperation.Operation");
		// Ordinal comparison works because the date text is zero-padded: "1914 - 10" sorts after
		// "1914 - 09" since '1' beats '0'. Passing therefore means more than one month ran from
		// the single call.
		Assert.True(string.CompareOrdinal(gor.text_playerDate.text, "1914 - 02") > 0);
		Assert.True(gor.Observe.ui_MsgObserve.activeSelf);
		Assert.NotEmpty(Host.coroutines);

		// Stopping the watch clears the chained coroutines and brings back the menu and the global
		// map.
		Scene.Run("AIComplete.ObserveStop");
		Assert.Empty(Host.coroutines);
		Assert.True(gor.Observe.ui_Menu.activeSelf);
		Assert.False(gor.Observe.ui_MsgObserve.activeSelf);
		Assert.True(gor.GUIGlobalMap.goGlobalMapBG.activeSelf);

		// Each switch changes the visible global map; the second call lands on entry 7 and hides
		// entry 0.
		Scene.Run("AIComplete.ObserveMapSwitch");
		Assert.True(gor.Observe.ui_GlobalMap[0].activeSelf);
		Assert.False(gor.Observe.ui_GlobalMap[1].activeSelf);
		Scene.Run("AIComplete.ObserveMapSwitch");
		Assert.False(gor.Observe.ui_GlobalMap[0].activeSelf);
		Assert.True(gor.Observe.ui_GlobalMap[7].activeSelf);
	}

	[Fact]
	public void MovieLinks()
	{
		NewGame(0, "France");
		Scene.Run("IniMain.BtnURLOpenMovie 1");
		Assert.Equal(new[] { "https://wikipedia.org/wiki/Saving_Private_Ryan" }, Host.openedURLs);
	}

	[Fact]
	public void GameOverWhenOneOwnerHoldsEveryCity()
	{
		GOR gor = NewGame(0, "France");
		// Giving every city to France ends the game: iGameStatus becomes 1 and the date stays at
		// the start month.
		X("UPDATE Map_Mode0 SET CountryID=2");
		Scene.Run("AIOperation.Operation");
		Assert.Equal(1, gor.SYS.iGameStatus);
		Assert.Equal("1914-01-01", Q("SELECT Date FROM System WHERE ModeID=0"));
		Assert.False(gor.ui_msgPolicyInfo.activeSelf);
	}
}
