/*
 * Checks single game rules against fixed numbers. Most tests start a French game in mode 0,
 * rewrite rows of Map_Mode0, Country_Mode0 and MapArmy_Mode0, run one month through
 * AIOperation.Operation and read the tables back. Battles depend on random rolls, so two tests
 * repeat the month until the outcome appears, one of them resetting its setup on each try.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
	[Theory]
	[InlineData(0, -1)]
	[InlineData(10, 0)]
	[InlineData(20, 1)]
	[InlineData(30, 2)]
	[InlineData(40, 3)]
	[InlineData(25, 0)]
	public void GDPaddMapsShareToGrowth(int iShare, int iGrowth)
	{
		GameObject go = new GameObject("AI");
		// Only the listed shares step by one per 10. Share 25 gives 0 rather than the 1 that
		// share/10 - 1 would give, so a share between the steps is not rounded down.
		Assert.Equal(iGrowth, go.AddComponent<AIOperation>().GDPadd(iShare));
		// AIWar keeps its own GDPadd, which must agree with AIOperation's in every case.
		Assert.Equal(iGrowth, go.AddComponent<AIWar>().GDPadd(iShare));
	}

	[Fact]
	public void ServicesMapLettersColumnsAndArmamentRows()
	{
		SYS sys = NewGame(0, "France").SYS;
		Assert.Equal("Army", sys.sGetServices(0, "A"));
		Assert.Equal("Forces", sys.sGetServices(0, "F"));
		Assert.Equal("Submarine", sys.sGetServices(0, "S"));
		int iWarship = (int)N("SELECT ID FROM Armament WHERE Services0='Warship' AND Level=2");
		// With the Warship armament row, the service comes back as the letter N for code T1 and as
		// the column name Navy for an empty code.
		Assert.Equal("N", sys.sGetServices(iWarship, "T1"));
		Assert.Equal("Navy", sys.sGetServices(iWarship, ""));
	}

	[Fact]
	public void SqlCopyReplacesAllRows()
	{
		NewGame(0, "France");
		X("INSERT INTO Map_update(CityID) VALUES (999)");
		// SqlCopy empties the target before copying: the extra row 999 is gone and the count
		// matches the 100 source cities.
		Scene.Get<ISE>().SqlCopy("Map_update", "Map_source");
		Assert.Equal(100, N("SELECT count(*) FROM Map_update"));
		Assert.Equal(0, N("SELECT count(*) FROM Map_update WHERE CityID=999"));
	}

	[Fact]
	public void BattleHitsStrongCityAndTransportTakesEmptyOne()
	{
		GOR gor = NewGame(0, "France");
		int iLux = City("Luxembourg"), iCetinje = City("Cetinje");
		// Ten small German armies at a strong Luxembourg: it holds and turns to war.
		X("UPDATE Map_Mode0 SET Army=1000000 WHERE CityID=?", iLux);
		X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=10", iLux);
		for (int i = 0; i < 10; i++)
			X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number) SELECT x_axis,y_axis,10,'A',1,10 FROM Map_Mode0 WHERE CityID=?", iLux);
		// An Austrian transport of warships at an empty Cetinje takes it: Montenegro is gone.
		X("UPDATE Map_Mode0 SET Army=0,Armor=0,Forces=0,Recruit=0 WHERE CityID=?", iCetinje);
		X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=15", iCetinje);
		// The transport carries 700 level-1 warships in TID0/TNum0; after the capture those 700
		// become Cetinje's navy.
		X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number,TID0,TNum0) SELECT x_axis,y_axis,15,'T',1,700,(SELECT ID FROM Armament WHERE Services0='Warship' AND Level=1),700 FROM Map_Mode0 WHERE CityID=?", iCetinje);

		Scene.Run("AIOperation.Operation");

		Assert.Equal(17, N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", iLux));
		Assert.Equal(5, N("SELECT Policy FROM Country_Mode0 WHERE CountryID=17"));
		Assert.Equal(10, N("SELECT LGDP FROM Country_Mode0 WHERE CountryID=17"));
		Assert.Equal(15, N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", iCetinje));
		Assert.Equal(700, N("SELECT Navy FROM Map_Mode0 WHERE CityID=?", iCetinje));
		// Losing Cetinje removes country 34's row entirely.
		Assert.Equal(0, N("SELECT count(*) FROM Country_Mode0 WHERE CountryID=34"));
		Assert.Equal(0.4f, gor.POL.poolSituationItemyImage[0].color.r);
	}

	[Fact]
	public void CaptureResetsTheWholeGarrison()
	{
		NewGame(0, "France");
		int iLux = City("Luxembourg");
		X("UPDATE Map_Mode0 SET Armor=100 WHERE CityID=?", iLux);
		X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=10", iLux);
		// A huge German army at Luxembourg takes it on any roll but 0; a second one far off
		// keeps Germany from sending out troops from the captured city.
		X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number) SELECT x_axis,y_axis,10,'A',1,1000000 FROM Map_Mode0 WHERE CityID=?", iLux);
		X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number) VALUES (0,0,10,'A',1,10)");
		// Up to 12 months are run, stopping as soon as Germany (10) holds Luxembourg, since a roll
		// of 0 fails the attack.
		for (int i = 0; i < 12 && N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", iLux) != 10; i++)
			Scene.Run("AIOperation.Operation");

		Assert.Equal(10, N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", iLux));
		// The captured city's armor of 100 is reset to 0, not carried over.
		Assert.Equal(0, N("SELECT Armor FROM Map_Mode0 WHERE CityID=?", iLux));
	}

	[Fact]
	public void CaptureGarrisonIsWhatIsLeftOfTheStack()
	{
		NewGame(0, "France");
		int iVerdun = City("Verdun");
		// Ten Germans at a Verdun of submarines alone: any roll but 0 destroys them, and the city,
		// whose capture counts no submarines, falls on any roll but 0. Tried until both happen.
		bool bEmpty = false;
		for (int i = 0; i < 20 && !bEmpty; i++)
		{
			// Each try restores Verdun to France with only submarines and clears all stacks, so a
			// failed roll never carries into the next try.
			X("UPDATE Map_Mode0 SET CountryID=2,Alliance=1,Army=0,Armor=0,Forces=0,Navy=0,Submarine=1000000,Recruit=0 WHERE CityID=?", iVerdun);
			X("DELETE FROM MapArmy_Mode0");
			X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number) SELECT x_axis,y_axis,10,'A',1,10 FROM Map_Mode0 WHERE CityID=?", iVerdun);
			X("INSERT INTO MapArmy_Mode0(x_axis,y_axis,CountryID,Services,Level,Number) VALUES (0,0,10,'A',1,10)");
			X("UPDATE Country_Mode0 SET Policy=5,Enemy1=? WHERE CountryID=10", iVerdun);
			Scene.Run("AIOperation.Operation");
			// Success needs Germany to own Verdun with an army of 0: the city fell while the
			// attacking stack was wiped out, leaving no garrison.
			bEmpty = N("SELECT count(*) FROM Map_Mode0 WHERE CityID=? AND CountryID=10 AND Army=0", iVerdun) == 1;
		}
		Assert.True(bEmpty);
	}

	[Fact]
	public void TargetIsTheNearestCityFromAnyOwnCity()
	{
		NewGame(0, "France");
		// Serbia's first city Niš lies 70 from Sofia; its last, Belgrade, 102 from Sarajevo.
		X("UPDATE Country_Mode0 SET Policy=5 WHERE CountryID=19");
		// Germany's Enemy2, its own Berlin, is dropped for a city of another country.
		X("UPDATE Country_Mode0 SET Policy=5,Enemy2=? WHERE CountryID=10", City("Berlin"));
		Scene.Run("AIOperation.Operation");
		// Sofia wins over Sarajevo because 70 from Niš is less than 102 from Belgrade. This shows
		// the search covers every Serbian city rather than stopping at the first or last.
		Assert.Equal(City("Sofia"), N("SELECT Enemy1 FROM Country_Mode0 WHERE CountryID=19"));
		long lTarget = N("SELECT Enemy1 FROM Country_Mode0 WHERE CountryID=10");
		Assert.NotEqual(0, lTarget);
		Assert.NotEqual(10, N("SELECT CountryID FROM Map_Mode0 WHERE CityID=?", lTarget));
	}

	[Fact]
	public void RecruitsGrowAndPlayerTroopsGatherAtConcentrateCity()
	{
		GOR gor = NewGame(0, "France");
		int iParis = City("Paris"), iLille = City("Lille"), iVerdun = City("Verdun"), iRome = City("Rome");
		X("UPDATE Map_Mode0 SET Concentrate=1 WHERE CityID=?", iParis);
		X("UPDATE Map_Mode0 SET Army=1000,Armor=100,Forces=10 WHERE CityID=?", iLille);
		X("UPDATE Map_Mode0 SET Army=2000,Armor=0,Forces=0 WHERE CityID=?", iVerdun);
		// NumericalUpdata works on the update tables, so the mode tables are copied into them
		// first.
		gor.ISE.SqlCopy("Map_update", "Map_Mode0");
		gor.ISE.SqlCopy("Country_update", "Country_Mode0");
		long lParis = N("SELECT Army FROM Map_update WHERE CityID=?", iParis);
		long lRome = N("SELECT Army+Agriculture*10 FROM Map_update WHERE CityID=?", iRome);

		gor.AIOperation.NumericalUpdata();

		// Paris, the concentrate city, gains exactly 250 + 500 = 750 over its army before the
		// call, while Lille drops from 1000 to 750.
		Assert.Equal(lParis + 250 + 500, N("SELECT Army FROM Map_update WHERE CityID=?", iParis));
		Assert.Equal(750, N("SELECT Army FROM Map_update WHERE CityID=?", iLille));
		Assert.Equal(65, N("SELECT Armor FROM Map_update WHERE CityID=?", iLille));
		Assert.Equal(2, N("SELECT Forces FROM Map_update WHERE CityID=?", iLille));
		// Rome, which is not French, does not gather at Paris and only grows by ten times its
		// agriculture.
		Assert.Equal(lRome, N("SELECT Army FROM Map_update WHERE CityID=?", iRome));
		Assert.Equal(1, gor.AIOperation.DateMonth);
	}
}
