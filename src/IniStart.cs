/*
 * Drives the start scene. It makes sure the SQLite database exists in persistent storage, restores
 * music, language, ad and Conch settings from PlayerPrefs, and lets the player start or load a
 * game. A new game goes through NewGame, then LoadScene, then NewData; outside mode 2,
 * CountryListSelect sets iSelectCountryID along the way. NewData copies the _source tables into
 * the per-mode tables, then either finishes setup itself (mode 0) or hands it to IniRegion, which
 * randomizes ownership. Each method here that loads another scene or quits closes ISE.db first.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.IO;
using System;
using Mono.Data.Sqlite;

public class IniStart : MonoBehaviour {

	//for multi-language
	public SetLanguage IniSetLanguage;
	public ISE ISE;
	public DataVerExe DataVerExe;

	public SqliteConnection db;
	public SqliteCommand dbCmd;
	public string sqlStr;
	public SqliteDataReader dbReader;

	public AudioSource[] BGM;

	public GameObject ui_loading;
	public GameObject ui_meassage;
	public GameObject ui_countrySelect;
	public GameObject ui_ConchStatus;
	public Dropdown dropdown_country;
	public Dropdown dropdown_language;
	public Dropdown dropdown_gameMusic;
	public GameObject goBtn_continuance;
	public Text text_debug;
	public Text[] text_LoadGameMode;

	public GameObject ui_ADBuyedWeek;
	public Text text_ADBuyWeekTime;

	public GameObject ui_ADBuyedPermanent1;

	public int iSelectCountryID;
	public int iGameVersion;
	public int iGameMode;
	public int iL;
	public int[] iGameModeCountryID;
	public int[] iPlayerAllianceCredit;

	/// <summary>
	/// iM is the BGM index currently in use. iniS stays 1 while Start runs, so GameMusicSwitch
	/// ignores dropdown changes made during setup.
	/// </summary>
	int iM;
	int iniS;

	void Start()
	{
		iniS = 1;
		string temporaryPath = Application.persistentDataPath + "/Data6.db";
		// On first run the database is read from inside the application package through a jar:
		// URL. The code waits until the read is done and writes the bytes to persistent storage,
		// so later runs open that copy.
		if (!System.IO.File.Exists(temporaryPath))
		{
			WWW www2 = new WWW("jar:file://" + Application.dataPath + "!/assets/Data6.db");
			bool loadOK = true;
			while (loadOK)
			if (www2.isDone)
			loadOK = false;
			System.IO.File.WriteAllBytes(temporaryPath, www2.bytes);
		}

		db = new SqliteConnection ("Data Source="+temporaryPath);
		ISE.DBConnection ();

		iGameVersion = PlayerPrefs.GetInt ("GameVersion", 0);
		// A stored version other than 190 hides the continue button and records 190, so the button
		// shows only from the next start onward.
		if (iGameVersion != 190)
        {
            goBtn_continuance.SetActive(false);
			PlayerPrefs.SetInt ("GameVersion", 190);
		}
		else
		{
			goBtn_continuance.SetActive(true);
		}


		iM= PlayerPrefs.GetInt ("GameMusic", 1);
		dropdown_gameMusic.value = iM;
		// Converts the saved dropdown value to a BGM index: 1 becomes 0, n above 1 becomes n-2 (so
		// 4 becomes 2), and 0 stays 0.
		if (iM == 1)
		{
			iM = 0;
		}
		else if (iM > 1)
		{
			iM = iM - 2;
		}

		// 555 means no language was ever saved. The system language is then mapped to a dropdown
		// index and saved.
		iL = PlayerPrefs.GetInt ("Language", 555);
		if (iL == 555) {
			text_debug.text =Convert.ToString(Application.systemLanguage);
			switch (Application.systemLanguage) {
			default:
				iL = 0;
				break;
			case SystemLanguage.Chinese:
				iL = 2;
				break;
			case SystemLanguage.ChineseSimplified:
				iL = 1;
				break;
			case SystemLanguage.ChineseTraditional:
				iL = 2;
				break;
			case SystemLanguage.French:
				iL = 3;
				break;
			case SystemLanguage.Spanish:
				iL = 4;
				break;
			case SystemLanguage.Portuguese:
				iL = 5;
				break;
			case SystemLanguage.Russian:
				iL = 6;
				break;
			case SystemLanguage.Arabic:
				iL = 7;
				break;
			case SystemLanguage.German:
				iL = 8;
				break;
			case SystemLanguage.Japanese:
				iL = 9;
				break;
			case SystemLanguage.Turkish:
				iL = 10;
				break;
			case SystemLanguage.Korean:
				iL = 11;
				break;
			case SystemLanguage.Italian:
				iL = 12;
				break;
			case SystemLanguage.Indonesian:
				iL = 13;
				break;
			case SystemLanguage.Polish:
				iL = 14;
				break;
			case SystemLanguage.Unknown:
				iL = 15;
				break;
			case SystemLanguage.Thai:
				iL = 16;
				break;
			case SystemLanguage.Vietnamese:
				iL = 17;
				break;
				
			}
			PlayerPrefs.SetInt ("Language", iL);
		}
		SetLAN (iL);
		dropdown_language.value = iL;
		// The name columns in the database run from 0 to 12, so larger language indices use column
		// 0 in queries while the dropdown keeps the chosen value.
		if (iL > 12)
		{
			iL = 0;
		}


		// ADStatus 1 shows the permanent purchase panel. ADStatus 2 is a one-week purchase: it
		// resets to 0 once seven or more whole days have passed since the saved date, and
		// otherwise the panel shows the purchase date and the date seven days later.
		int iAD = PlayerPrefs.GetInt ("ADStatus", 0);
		if (iAD == 1)
		{
			ui_ADBuyedPermanent1.SetActive (true);
		}
		else if (iAD == 2)
		{
			DateTime dtBuyedAD = Convert.ToDateTime(PlayerPrefs.GetString ("ADBuyeDateTime","2017-11-24"));
			DateTime dtNow = DateTime.Now;
			if (dtNow.Subtract (dtBuyedAD).Days >= 7)
			{
				PlayerPrefs.SetInt ("ADStatus",0);
			}
			else
			{
				ui_ADBuyedWeek.SetActive (true);
				text_ADBuyWeekTime.text = dtBuyedAD.ToShortDateString () + " - " + dtBuyedAD.AddDays (7).ToShortDateString ();

			}


		}

		if (PlayerPrefs.GetInt ("ConchStatus") != 0)
		{
			ui_ConchStatus.SetActive (true);
		}

		iniS = 0;
	}



	public void NewGame(int m)
	{
		PlayerPrefs.SetInt ("GameMode",m);
		iGameMode = m;
		// Mode 2 has no country choice, so the country list is built only for the other modes.
		if(m!=2)
		{   
			CountryList ();
		}
		ui_meassage.SetActive (true);

	}

	public void LoadScene()
	{
		// Mode 2 starts with country 0 and goes straight to NewData; other modes show the country
		// selection panel.
		if (iGameMode == 2) 
		{
			iSelectCountryID=0;
			NewData ();
		} 
		else 
		{
			ui_countrySelect.SetActive (true);
		}		
	}

	public void LoadGameInfo()
	{
		int iLoad=0;
		// Each System row fills the next load slot, so the slot index also serves as the game mode
		// in the Country_Mode table name.
		ISE.DBCR("SELECT strftime('%Y . %m',StartDate) as SD,strftime('%Y . %m',Date) as DD,strftime('%Y',Date) as D,PlayerCountryID,PlayerAllianceCredit FROM System");
		while(ISE.dbReader.Read())
		{
			string sYear=ISE.dbReader["D"].ToString();
			// A year of 1913 marks a slot with no game. The slot gets the "None" text, which
			// LoadGame then rejects.
			if(sYear!="1913")
			{
				string sDate = ISE.dbReader ["DD"].ToString ();
				string sSDate = ISE.dbReader ["SD"].ToString ();
				string sPlayerName = string.Empty;
				string sAlliance = string.Empty;
			  int iCountryID = ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("PlayerCountryID"));
				int iCredit = ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("PlayerAllianceCredit"));

				iGameModeCountryID[iLoad] = iCountryID;
				iPlayerAllianceCredit[iLoad] = iCredit;
				// Mode 2 has no player country, so its slot shows only the start and current
				// months.
				if (iLoad != 2) {
					ISE.DBCR2 ("SELECT CountryN" + iL + ",Alliance FROM  Country_Mode" + iLoad + " where CountryID=" + iCountryID);
					if (ISE.dbReader2.Read ()) {
						int iAlliance = ISE.dbReader2.GetInt16 (ISE.dbReader2.GetOrdinal ("Alliance"));
						if (iAlliance != 0) {
							ISE.DBCS ("SELECT Name" + iL + " FROM Alliance WHERE ID = " + iAlliance);
							sAlliance = Convert.ToString (ISE.sqlObj);
						}
						sPlayerName =  ISE.dbReader2 ["CountryN"+iL].ToString ()  ;
					}

					// The slot shows three lines: start and current month, then the country name,
					// then the alliance name, which is empty when the alliance is 0.
					text_LoadGameMode [iLoad].text = sSDate+"  >>>  "+sDate + "\n" + sPlayerName+ "\n" + sAlliance;
				} 
				else 
				{
					text_LoadGameMode [iLoad].text = sSDate+"  >>>  "+sDate;
				}
			}
			else
			{
				text_LoadGameMode [iLoad].text = "None";
			}
			iLoad++;
		}
	}

	public void LoadGame(int m)
	{
		// The chosen mode, country and alliance credit pass to the Main scene through PlayerPrefs,
		// and the database is closed before the scene changes.
		if(text_LoadGameMode[m].text!="None")
		{
			PlayerPrefs.SetInt("GameMode",m);
			PlayerPrefs.SetInt("PlayerCountryID",iGameModeCountryID[m]);
			PlayerPrefs.SetInt("PlayerCredit",iPlayerAllianceCredit[m]);
			ui_loading.SetActive(true);
			ISE.db.Close();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
		}
	
	}


	public void GameMusicSwitch()
	{
		
		// Dropdown 0 stops the current track, 1 switches to track 0, and n above 1 switches to
		// track n-2. The track stopped is always the one recorded in iM.
		if (iniS == 0) {
			PlayerPrefs.SetInt ("GameMusic", dropdown_gameMusic.value);
			int im = dropdown_gameMusic.value;
			if (im == 0) {
				BGM [iM].Stop ();
			} else if (im == 1) {
				BGM [iM].Stop ();
				BGM [0].Play ();
				iM = 0;
			} else {
				BGM [iM].Stop ();
				iM = im - 2;
				BGM [iM].Play ();
			}
		}
	}

	public void LanguageSwitch()
	{
		// Saves and applies the dropdown choice, then limits iL for database column names as Start
		// does.
		PlayerPrefs.SetInt ("Language", dropdown_language.value);
		iL = dropdown_language.value;
		SetLAN (iL);
		if (iL > 12)
		{
			iL = 0;
		}
	}

	public void SetLAN(int x)
	{
		string sLan = string.Empty;
		// An index with no case leaves the name empty before it is passed to SetLanguage.
		switch (x)
		{
		case 0:
			sLan = "English";
			break;
		case 1:
			sLan = "Chinese (Simplified)";
			break;
		case 2:
			sLan = "Chinese (Traditional)";
			break;
		case 3:
			sLan = "French";
			break;
		case 4:
			sLan = "Spanish";
			break;
		case 5:
			sLan = "Portuguese";
			break;
		case 6:
			sLan = "Russian";
			break;
		case 7:
			sLan = "Arabic";
			break;
		case 8:
			sLan = "German";
			break;
		case 9:
			sLan = "Japanese";
			break;
		case 10:
			sLan = "Turkish";
			break;
		case 11:
			sLan = "Korean";
			break;
		case 12:
			sLan = "Italian";
			break;
		case 13:
			sLan = "Indonesian";
			break;
		case 14:
			sLan = "Polish";
			break;
		case 15:
			sLan = "Persian";
			break;
		case 16:
			sLan = "Thai";
			break;
		case 17:
			sLan = "Vietnamese";
			break;
		case 18:
			sLan = "Albanian";
			break;

		}
		IniSetLanguage._Language = sLan;
		IniSetLanguage.ApplyLanguage ();
	}

	public void CountryListSelect()
	{
		// Finds the ID by matching the shown caption against the name column of the current
		// language. Single quotes are doubled to keep the SQL string literal intact. The empty
		// first option, or any unmatched name, gives 0, which NewData treats as no selection
		// outside mode 2.
		ISE.DBCR("SELECT CountryID FROM Country_Source where CountryN" + iL + "= '" + dropdown_country.captionText.text.Replace("'", "''")+"'");
		if(ISE.dbReader.Read())
		{
			iSelectCountryID = ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CountryID"));

		}
		else
		{
			iSelectCountryID=0;
		}
	}

	public void CountryList()
	{
		// An empty first entry is added so the dropdown starts with no country chosen.
		dropdown_country.options.Clear();
		Dropdown.OptionData NullData = new Dropdown.OptionData();
		NullData.text = "";
		dropdown_country.options.Add(NullData);

		// ConchStatus 1 adds country 87 and its city to the source tables if they are missing,
		// then moves the status to 2. Status 0 removes them if present, and status 2 leaves the
		// tables unchanged.
		if (PlayerPrefs.GetInt ("ConchStatus") == 1) {
			ISE.DBCR ("SELECT CountryID FROM Country_Source where CountryID=87");
			if (!ISE.dbReader.Read ()) {
				ISE.DBCN ("INSERT INTO Country_source(CountryID,CountryN0,CountryN1,CountryN2,CountryN3,CountryN4,CountryN5,CountryN6,CountryN7,CountryN8,CountryN9,CountryN10,CountryN11,CountryN12,Policy,Popular,Money,LGDP,AGDP,IGDP,BGDP,ALevel,RLevel,FLevel,NLevel,SLevel,ColorR,ColorG,ColorB,Alliance) VALUES (87,'Conch International Union','海螺国际联盟','海螺國際聯盟','Union internationale conque','Unión Internacional Concha','União Internacional da Concha','Международный союз Раковин','قوقع الاتحاد الدولي','Conch International Union','巻き貝国際連合','Conch Uluslararası Birliği','조가 비 국제 연합','conchiglia unione internazionale',3,60,0,10,20,20,20,1,0,0,5,5,0,102,204,0)");
				ISE.DBCN ("INSERT INTO Map_Source (Alliance,Area,Capital,Domain,x_axis,y_axis,CountryID,CityName0,CityName1,CityName2,CityName3,CityName4,CityName5,CityName6,CityName7,CityName8,CityName9,CityName10,CityName11,CityName12,Place,Livelihood,Agriculture,Industry,Business,Army,Forces,Navy,Submarine,Recruit) VALUES (0,1,1,112,4417.644,5250.096,87,'Key West','基韦斯特','基韋斯特','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West',2,60,70,1000,70,30000,50,10,10,0)");

			}
			PlayerPrefs.SetInt ("ConchStatus", 2);
		}
		else if (PlayerPrefs.GetInt ("ConchStatus") == 0) {
			ISE.DBCR ("SELECT CountryID FROM Country_Source where CountryID=87");
			if (ISE.dbReader.Read ()) {
				ISE.DBCN (" DELETE FROM Country_source Where CountryN0='Conch International Union'");
				ISE.DBCN (" DELETE FROM Map_source Where CityName0 ='Key West'");
			}


		}

		if (iL > 12)
		{
			iL = 0;
		}

		ISE.DBCR ("SELECT CountryN"+iL+" FROM Country_Source order by CountryN"+iL);
		while (ISE.dbReader.Read())
		{
			NullData = new Dropdown.OptionData();
			NullData.text = ISE.dbReader["CountryN"+iL].ToString();  
			dropdown_country.options.Add(NullData);
		}
	}

	
	public void NewData()
	{
		// Nothing happens until a country is chosen, except in mode 2.
		if (iSelectCountryID != 0 || iGameMode ==2) {	    
			ISE.SqlCopy ("Country_Mode" + iGameMode, "Country_source");
			ISE.SqlCopy ("Map_Mode" + iGameMode, "Map_source");
			ISE.SqlCopy ("MapArmy_Mode" + iGameMode, "MapArmy_source");
			ISE.DBCN ("UPDATE System SET PlayerAllianceCredit = 3,PlayerCountryID = " + iSelectCountryID + " where ModeID =" + iGameMode);
			PlayerPrefs.SetInt ("PlayerCredit", 3);
			PlayerPrefs.SetInt ("PlayerCountryID", iSelectCountryID);
			// With status 2 and a different country chosen, country 87 and its city are dropped
			// from both the source tables and this mode's tables. The status returns to 1, so
			// CountryList adds them again next time.
			if (PlayerPrefs.GetInt ("ConchStatus") == 2 && iSelectCountryID != 87) {
				PlayerPrefs.SetInt ("ConchStatus", 1);
				ISE.DBCN (" DELETE FROM Country_source Where CountryN0='Conch International Union'");
				ISE.DBCN (" DELETE FROM Map_source Where CityName0 ='Key West'");
				ISE.DBCN (" DELETE FROM Country_Mode" + iGameMode + " Where CountryN0='Conch International Union'");
				ISE.DBCN (" DELETE FROM Map_Mode" + iGameMode + " Where CityName0 ='Key West'");
			}
			// Mode 0 keeps the copied map and adjusts only the player's country. Other modes
			// rebuild the map in IniRegion, which also loads the Main scene.
			if (iGameMode != 0) {
				IniRegion ();
			} else {
				ISE.DBCN ("UPDATE Country_Mode" + iGameMode + " SET Policy=5 where CountryID=" + iSelectCountryID);
				ISE.DBCN ("UPDATE Map_Mode" + iGameMode + " SET Recruit=0 where CountryID=" + iSelectCountryID);
				ISE.DBCN ("UPDATE System SET Date=date('1914-01-01') where ModeID =" + iGameMode);

				ui_loading.SetActive (true);
				ISE.db.Close ();
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
			}
		}
			
	}

	private void IniRegion()
	{
		// Random.Range with integers excludes its upper bound, so owners are drawn from IDs 1 to
		// 86 and armies from 0 to 100000.
		int iWorldMapSize = 87;
		ISE.DBCN ("UPDATE Country_Mode"+iGameMode+" SET Alliance=0");
		ISE.DBCN ("UPDATE Country_Mode"+iGameMode+" SET Enemy1=0,Enemy2=0,ALevel=2,RLevel=1,FLevel=1,NLevel=1,SLevel=1 where CountryID!=87");
		ISE.DBCR ("SELECT  CityName0,CityID FROM Map_Mode" + iGameMode);
		// Each city gets a random owner and army. The owner's alliance is read after all alliances
		// were set to 0, so it is 0 for an existing country. The update's WHERE clause skips the
		// city named Key West, so that city keeps its owner.
		while (ISE.dbReader.Read ()) {
			int iCityID =ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CityID"));
			string sCityName =  ISE.dbReader ["CityName0"].ToString ();  
			int iRandomCountryID = UnityEngine.Random.Range (1, iWorldMapSize);
			ISE.DBCS ("SELECT Alliance FROM Country_Mode" + iGameMode + " where CountryID=" + iRandomCountryID);
			int iAlliance = Convert.ToInt16 (ISE.sqlObj);
			int iArmy = UnityEngine.Random.Range(0, 100001);
			if (sCityName == "Key West") {
				iRandomCountryID = 87;
			}

			ISE.DBCN ("UPDATE Map_Mode" + iGameMode + " SET CountryID="+iRandomCountryID+",Alliance="+iAlliance+",Livelihood=0,Agriculture=0,Industry=0,Business=0,Army="+iArmy+",Armor=0,Forces=0,Navy=0,Submarine=0 where CityName0 !='Key West' and CityID="+iCityID);

		}
	
		// Outside mode 2, a player left with no city is given city 271 as a non-capital city.
		if (iGameMode != 2) {
			ISE.DBCR ("SELECT CityID FROM Map_Mode" + iGameMode + " where CountryID=" + iSelectCountryID + " limit 1");
			if (!ISE.dbReader.Read ()) {
				ISE.DBCN ("UPDATE Map_Mode" + iGameMode + " SET CountryID=" + iSelectCountryID + ",Capital=0,Alliance=0 where CityID=271");
			}
		}

			// Countries left with no city are deleted. The inner lookup uses the second reader, so
			// the outer loop over dbReader keeps its place.
			ISE.DBCR ("SELECT CountryID FROM Country_Mode" + iGameMode);
		while (ISE.dbReader.Read ()) {
			int iCountryID = ISE.dbReader.GetInt16 (ISE.dbReader.GetOrdinal ("CountryID"));
			ISE.DBCR2 ("SELECT CityID FROM Map_Mode" + iGameMode + " where CountryID=" + iCountryID + " limit 1");
			if (!ISE.dbReader2.Read ()) {
				ISE.DBCN (" DELETE FROM Country_Mode" + iGameMode + " Where CountryID =" + iCountryID);

			}
		}


		// The player's country loses its policy and alliance, and its cities stop recruiting,
		// before the start date is set and Main is loaded.
		ISE.DBCN ("UPDATE Country_Mode" + iGameMode + " SET Policy=0,Alliance=0 where CountryID=" + iSelectCountryID);
		ISE.DBCN ("UPDATE Map_Mode" + iGameMode + " SET Alliance=0 where CountryID=" + iSelectCountryID);
		ISE.DBCN ("UPDATE Map_Mode" + iGameMode + " SET Recruit=0 where CountryID=" + iSelectCountryID);
		ISE.DBCN ("UPDATE System SET Date=date('1914-01-01') where ModeID =" + iGameMode);
		ui_loading.SetActive (true);
		ISE.db.Close ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
	}

	public void BtnURLOpen()
	{
		// Opens a social page chosen by system language: one page for both Chinese settings and
		// another for every other language.
		switch(Application.systemLanguage)
		{
		case SystemLanguage.ChineseSimplified:
			Application.OpenURL("http://weibo.com/1000000001");
			break;
		case SystemLanguage.Chinese:
			Application.OpenURL("http://weibo.com/1000000001");
			break;
		default:
			Application.OpenURL("https://twitter.com/ExampleGameDev");
			break;
		}
	}

	public void BtnURLMoreGame(int i)
	{
		// Opens one of three store pages; any other index does nothing.
		switch(i)
		{
		case 0:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ww");
			break;
		case 1:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sdw");
			break;
		case 2:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gps");
			break;
		}
	}



	public void GameQuit()
	{
		ISE.db.Close ();
		Application.Quit();
	}

	public void LoadTutorial()
	{
		ui_loading.SetActive(true);
		ISE.db.Close();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Tutorial");
	}
}
