/*
 * Runs the computer players' turn as a coroutine over the game database. It first deletes
 * countries that hold no city, then lets each non-player country buy one armament level. It then
 * walks the non-player countries again: each one is credited income and its cities' economy stats
 * grow, and those with Policy 5 pick a target city, march or fight with every map army they have,
 * and send new stacks out when none are left. DispatchTroops must run while dbReader sits on a
 * Country_update row, because it reads that row's columns. Nested loops use dbReader, dbReader2
 * and dbReader3 at separate levels so an inner query does not end an outer loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIWar : MonoBehaviour
{
    public GOR GOR;
    /// <summary>
    /// Slot of the pooled situation item taken by the last SitConAdd call. The attack report text
    /// is written into this slot after SitConAdd returns.
    /// </summary>
    public int ipool;
    public int ArmyNumber;
    /// <summary>
    /// Attack power of the stack being processed: its Number times the per-unit power for its
    /// service and level. Example: 100 units at power 30 give 3000.
    /// </summary>
    public long ArmyATK;
    /// <summary>
    /// Power of the target city's garrison, summed over five services, each count times the owning
    /// country's per-unit power at its current level.
    /// </summary>
    public long EArmyATK;
    /// <summary>
    /// Garrison counts of the target city, read in this order from the columns Army, Armor, Forces,
    /// Navy and Submarine.
    /// </summary>
    public long ecaa; public long ecar; public long ecaf; public long ecan; public long ecas;
    /// <summary>
    /// ID of the MapArmy_update row being processed, kept as text because it is only pasted into
    /// SQL strings.
    /// </summary>
    public string DTID;
    public int CouID;
    public int CouDominions;
    /// <summary>
    /// When non-zero, only cities of this country are searched for a target. Zero opens the search
    /// to every country that is not excluded.
    /// </summary>
    public int CouEnemyRegion;
    /// <summary>
    /// Target city ID for the current country. Zero means no target, and then no army moves this
    /// turn.
    /// </summary>
    public int Enemy1;
    public int Enemy2;
    public int ECouID;
    public string CouName;
    public string ECouName;
    public string ECitName;
    /// <summary>
    /// Height of the situation panel's content. AIWarInitial sets it to 0 and each SitConAdd adds
    /// 26.
    /// </summary>
    public int ConHeight;
    /// <summary>
    /// Service code of the current stack: "A", "R", "F", "N", "S" or "T". Codes outside these leave
    /// its power at 0.
    /// </summary>
    public string AS;
    /// <summary>
    /// Alliance of the acting country. Zero counts as no alliance in every check here, so two
    /// countries that both have 0 are not treated as allies.
    /// </summary>
    public int CAlliance;
    /// <summary>
    /// Nearest qualifying target found by the search. Zero means none was found.
    /// </summary>
    public int SECity;

    /// <summary>
    /// Policy of the country being processed. The value 5 turns on the attack branch in
    /// DispatchTroops.
    /// </summary>
    public int Policy;

    /// <summary>
    /// Built once in AIWarInitial and yielded between steps, so the status text gets a frame to
    /// show before the next step.
    /// </summary>
    WaitForSeconds WaitTime;

    /// <summary>
    /// Starting call for the AI turn. It resets the panel height and POL.index before the coroutine
    /// starts, so this turn's situation lines are placed from slot 0 and height 0.
    /// </summary>
    public void AIWarInitial()
    {
        ConHeight = 0;
        GOR.POL.index = 0;
        CleadInfo();
        // A pause of 0.12 seconds. The one instance is reused by every yield in WarStart.
        WaitTime = new WaitForSeconds(0.12f); //協程中的時間
        StartCoroutine(WarStart());
    }

    /// <summary>
    /// Each yield hands control back to Unity for one pause, so the status line updates while the
    /// work goes on. Steps run in a fixed order: cleanup, purchases, then one dispatch per country,
    /// and after that the completion handler.
    /// </summary>
    IEnumerator WarStart()
    {
        GOR.text_msgPolicyInfo.text = "Execute on troops mission BA4";
        yield return WaitTime;

        // Cleanup comes first, so Arms and the dispatch loop never see a country that holds no
        // city.
        ClearNullConuntry();

        Arms();

        // SELECT * is needed here because DispatchTroops reads many columns of this row through
        // dbReader, such as Policy, the four GDP shares, Enemy1, Enemy2, Alliance and the five
        // levels.
        GOR.ISE.DBCR("SELECT * FROM Country_update where CountryID!="+GOR.iPlayerCountryID);
        // One iteration per computer country. The yield inside the loop spreads countries over
        // frames while this reader stays open across them.
        while (GOR.ISE.dbReader.Read())
        {
            ///國家名Get
            CouName = GOR.ISE.dbReader["CountryN" + GOR.iL].ToString();

            GOR.text_msgPolicyInfo.text = CouName + " " + GOR.LangSystem.AIOperation[GOR.iL];
            yield return WaitTime;

            DispatchTroops();
        }

        GOR.text_msgPolicyInfo.text = "Implement the region mission C6";
        yield return WaitTime;

        // Called only after every country has been dispatched.
        GOR.AIComplete.OptDoneUpdata();

    }

    /// <summary>
    /// Prepares the screen for the AI turn: it calls GSetFalseALL on the situation panel, leaves
    /// map editing and activates goColFullScreen.
    /// </summary>
    public void CleadInfo()
    {
        GOR.SYS.GSetFalseALL(GOR.ui_situation_main);
        GOR.MAP.ActEditQuit();
        GOR.goColFullScreen.SetActive(true);
    }

    public void CPolicy()
    {
        
    } 

    /// <summary>
    /// Adds one line to the situation panel. It takes the next pooled item and colours it dark red
    /// when c is 1 (the caller passes 1 when the attacked city belongs to the player) and grey-blue
    /// otherwise. It then parents the item under the panel and grows the panel by 26 units. The
    /// caller fills in the text afterwards through ipool.
    /// </summary>
    public void SitConAdd(int c)
    {
        ConHeight += 26;
        // The slot number is taken from POL.index before indexPoolNum runs, and that slot is the
        // one coloured and placed below.
        ipool = GOR.POL.index;
        GOR.POL.iSetPoolType = 3;
        GOR.POL.indexPoolNum(GOR.POL.poolSituationItem, GOR.pre_situation_con);
        if (c == 1) { GOR.POL.poolSituationItemyImage[ipool].color = new Color(0.6f, 0f, 0f, 1f); }
        else { GOR.POL.poolSituationItemyImage[ipool].color = new Color(0.4f, 0.4f, 0.6f, 0.6f); }
        GOR.POL.poolSituationItemyRectT[ipool].SetParent(GOR.ui_situation_mainRectT);
        // Reparenting keeps the world transform by default in Unity, which can leave an odd local
        // scale and position. Both are reset after SetParent for that reason.
        GOR.POL.poolSituationItem[ipool].transform.localScale = new Vector3(1, 1, 1);
        // Width 0 with the new height. The panel grows 26 units per line: after three attacks it
        // is 78 tall.
        GOR.ui_situation_mainRectT.sizeDelta = new Vector2(0, ConHeight);
        GOR.POL.poolSituationItem[ipool].transform.localPosition = new Vector3(0, 0, 0);
    }


    /// <summary>
    /// Deletes each country, the player's included, that owns no city in Map_update, along with all
    /// its map armies. dbReader walks the country list while dbReader2 does the check for each
    /// country.
    /// </summary>
    void ClearNullConuntry()
    {
        GOR.ISE.DBCR("SELECT CountryID FROM Country_update");
        while (GOR.ISE.dbReader.Read())
        {
            int c = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            {
                // Limit 1 is used because only whether a row exists matters here.
                GOR.ISE.DBCR2("SELECT CityID FROM Map_update where CountryID=" + c + " limit 1");
                if (!GOR.ISE.dbReader2.Read())
                {
                    GOR.ISE.DBCN(" DELETE FROM Country_update Where CountryID =" + c);
                    GOR.ISE.DBCN(" DELETE FROM MapArmy_update Where CountryID =" + c);
                }
            }
        }
    }

    /// <summary>
    /// Each computer country buys at most one armament level per turn. Services are tried in the
    /// fixed order Army, Armor, Air Force, Warship, Submarine, and the first one whose level is
    /// below 5 and whose next-level price is strictly below Money is bought. Example: Money 500,
    /// ALevel 5, RLevel 2, Armor level-3 price 400. Army is skipped because it is capped, Armor is
    /// bought, RLevel becomes 3 and Money becomes 100.
    /// </summary>
    void Arms()
    {
        GOR.ISE.DBCR("SELECT CountryID,Money,ALevel,RLevel,FLevel,NLevel,SLevel,Policy,EnemyRegion FROM Country_update where CountryID!=" + GOR.iPlayerCountryID);
        while (GOR.ISE.dbReader.Read())
        {
            CouID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            int Money = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Money"));
            int A = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ALevel"));
            int R = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RLevel"));
            int F = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FLevel"));
            int N = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NLevel"));
            int S = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SLevel"));
            Policy = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Policy"));

            // Price of the next level, current plus 1. A level-6 price asked for a capped service
            // is never used, because the level != 5 check below stops that branch first.
            GOR.ISE.DBCS("SELECT Price FROM Armament where Services0='Army' and Level=" + (A + 1));
            int PA = System.Convert.ToInt32(GOR.ISE.sqlObj);

            GOR.ISE.DBCS("SELECT Price FROM Armament where Services0='Armor' and Level=" + (R + 1));
            int PR = System.Convert.ToInt32(GOR.ISE.sqlObj);

            GOR.ISE.DBCS("SELECT Price FROM Armament where Services0='Air Force' and Level=" + (F + 1));
            int PF = System.Convert.ToInt32(GOR.ISE.sqlObj);

            GOR.ISE.DBCS("SELECT Price FROM Armament where Services0='Warship' and Level=" + (N + 1));
            int PN = System.Convert.ToInt32(GOR.ISE.sqlObj);

            GOR.ISE.DBCS("SELECT Price FROM Armament where Services0='Submarine' and Level=" + (S + 1));
            int PS = System.Convert.ToInt32(GOR.ISE.sqlObj);

            // The else-if chain is what keeps it to one purchase. Money is not lowered in memory,
            // and no second check follows.
            if (A != 5 && Money > PA)
            {
                // The database both raises the level and takes the price from Money, so the two
                // changes are made in one statement.
                GOR.ISE.DBCN("UPDATE Country_update SET ALevel = ALevel+1,Money = Money-" + PA + " Where CountryID =" + CouID);
            }
            else if (R != 5 && Money > PR)
            {
                GOR.ISE.DBCN("UPDATE Country_update SET RLevel = RLevel+1,Money = Money-" + PR + " Where CountryID =" + CouID);
            }
            else if (F != 5 && Money > PF)
            {
                GOR.ISE.DBCN("UPDATE Country_update SET FLevel = FLevel+1,Money = Money-" + PF + " Where CountryID =" + CouID);
            }
            else if (N != 5 && Money > PN)
            {
                GOR.ISE.DBCN("UPDATE Country_update SET NLevel = NLevel+1,Money = Money-" + PN + " Where CountryID =" + CouID);
            }
            else if (S != 5 && Money > PS)
            {
                GOR.ISE.DBCN("UPDATE Country_update SET SLevel = SLevel+1,Money = Money-" + PS + " Where CountryID =" + CouID);
            }
        }
    }

    /// <summary>
    /// Runs one country's turn, reading its columns from the current dbReader row. It credits
    /// income and moves its cities' four economy stats. If Policy is 5 it also settles a target,
    /// then moves or fights with every map army of the country. If the country has no army left
    /// after that, it sends new stacks out of its city nearest the target and pulls troops into
    /// that city from its other cities.
    /// </summary>
    public void DispatchTroops()
    {
        Policy = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Policy"));
        CouID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
        CouDominions = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Dominions"));
        CouEnemyRegion = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("EnemyRegion"));

        //完成政策
        if (CouID == GOR.iPlayerCountryID)
        {
            // For the player's country, only cities with Recruit 0 add Business. Captured cities
            // get Recruit 1 in the capture update below.
            GOR.ISE.DBCS("SELECT sum(Business) FROM Map_update where Recruit = 0 and CountryID = " + CouID);
        }
        else
        {
            GOR.ISE.DBCS("SELECT sum(Business) FROM Map_update where CountryID = " + CouID);
        }
        // A sum over no rows is NULL in SQL, and Convert.ToString of DBNull gives an empty string.
        // That skips the income step for a country with no matching city.
        string Busin = System.Convert.ToString(GOR.ISE.sqlObj);

        if (Busin != string.Empty)
        {
            int Busi = System.Convert.ToInt32(Busin);
            // Income is the Business sum times 20, scaled by the share left after the four GDP
            // allocations, and the database works out the product left to right. Example: Busi 50
            // with shares 10, 20, 20 and 10 gives 1000*(100-60)/100 = 400. Nothing is credited
            // once Money reaches 1000000000.
            GOR.ISE.DBCN("UPDATE Country_update SET Money = Money+" + Busi * 20 + "*(100-LGDP-AGDP-IGDP-BGDP)/100 where CountryID = " + CouID + " and Money<1000000000");
        }
        // Each allocation share becomes a per-city change through GDPadd. Example: an AGDP of 30
        // adds 2 to Agriculture in every city of the country.
        int LGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("LGDP")));
        int AGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AGDP")));
        int IGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("IGDP")));
        int BGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("BGDP")));
        // Only cities below 1000 change. A city at 999 with a change of +3 ends at 1002 and then
        // stops growing. A share of 0 lowers the stat by 1 while it is below 1000.
        GOR.ISE.DBCN("UPDATE Map_update SET Livelihood = Livelihood +" + LGDP + " where CountryID = " + CouID + " and Livelihood<1000");
        GOR.ISE.DBCN("UPDATE Map_update SET Agriculture = Agriculture +" + AGDP + " where CountryID = " + CouID + " and Agriculture<1000");
        GOR.ISE.DBCN("UPDATE Map_update SET Industry = Industry +" + IGDP + " where CountryID = " + CouID + " and Industry<1000");
        GOR.ISE.DBCN("UPDATE Map_update SET Business = Business +" + BGDP + " where CountryID = " + CouID + " and Business<1000");

        // 如果策略為侵略
        if (Policy == 5)
        {
            Enemy1 = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Enemy1"));
            Enemy2 = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Enemy2"));
            // An Enemy2 target overrides Enemy1. It is then dropped, Enemy2 with it, if the city
            // is already owned by this country or by an ally, and a new target is searched.
            if (Enemy2 != 0) { Enemy1 = Enemy2; }
            // Alliance of the acting country, used both to drop an allied target and to limit the
            // open search.
            CAlliance = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));

            GOR.ISE.DBCR2("SELECT Alliance,CountryID FROM Map_update where CityID=" + Enemy1);
            // Enemy1 is tested first, so a zero target never reads a row. If no city has that ID,
            // the target is kept.
            if (Enemy1 != 0 && GOR.ISE.dbReader2.Read())
            {
                int EA = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Alliance"));
                int EC = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("CountryID"));
                if (CouID == EC || (CAlliance != 0 && CAlliance == EA)) { Enemy1 = 0; Enemy2 = 0; }
            }
            if (Enemy1 == 0 && Enemy2 != 0)
            {
                Enemy1 = Enemy2;
            }
            else if (Enemy1 == 0)
            {
                // Each of this country's cities is used as a starting point. The nearest
                // qualifying enemy city from any of them becomes the target.
                GOR.ISE.DBCR2("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID= " + CouID);
                SECity = 0;
                // The search radius starts at 16500, once for all own cities. SECity keeps the
                // nearest candidate found across all own cities. If no city qualifies, SECity
                // stays 0 and no march happens.
                float distance = 16500;
                while (GOR.ISE.dbReader2.Read())
                {
                    float C1x_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("x_axis"));
                    float C1y_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("y_axis"));
                    Vector3 City1 = new Vector3(C1x_axis, C1y_axis, 0);
                    // Two ways to search: an open search when EnemyRegion is 0, and otherwise only
                    // the cities of the named country.
                    if (CouEnemyRegion == 0)
                    {
                        if (CAlliance == 0)
                        {
                            // With no alliance, every city of another country is a candidate. With
                            // an alliance, cities of the same alliance are left out.
                            GOR.ISE.DBCR3("SELECT CityID,CountryID,x_axis,y_axis FROM Map_update where CountryID != " + CouID);
                        }
                        else
                        {
                            GOR.ISE.DBCR3("SELECT CityID,CountryID,x_axis,y_axis FROM Map_update where CountryID != " + CouID + " and Alliance!= " + CAlliance);
                        }
                        while (GOR.ISE.dbReader3.Read())
                        {
                            int CID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CountryID"));
                            // The owner's Dominions value and country 72's Policy are looked up
                            // again for every candidate city.
                            GOR.ISE.DBCS("SELECT Dominions FROM Country_update Where CountryID=" + CID);
                            int CDominions = System.Convert.ToInt16(GOR.ISE.sqlObj);
                            GOR.ISE.DBCS("SELECT Policy FROM Country_update Where CountryID= 72");
                            int ZPolicy = System.Convert.ToInt16(GOR.ISE.sqlObj);
                            // A candidate qualifies if it belongs to country 72 while that
                            // country's Policy is 5. It also qualifies if it belongs to any other
                            // country that is neither this country's Dominions nor has this
                            // country as its Dominions.
                            if ((CID == 72 && ZPolicy == 5) || (CID != 72 && CouDominions != CID && CDominions != CouID))
                            {
                                int CityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
                                float C2x_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("x_axis"));
                                float C2y_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("y_axis"));
                                Vector3 City2 = new Vector3(C2x_axis, C2y_axis, 0);
                                // Distance on the map plane, since z is 0 for both points. A
                                // candidate replaces the current best only when strictly nearer.
                                float GD = Vector3.Distance(City1, City2);
                                if (GD < distance) { distance = GD; SECity = CityID; }
                            }
                        }
                    }
                    else
                    {
                        // If the named country shares this country's non-zero alliance, or no
                        // longer exists, EnemyRegion is reset to 0 in the table. The field keeps
                        // its old value for this turn, so this search finds nothing now and the
                        // open search applies from the next turn.
                        GOR.ISE.DBCR3("SELECT Alliance FROM Country_update where CountryID=" + CouEnemyRegion);
                        if (GOR.ISE.dbReader3.Read())
                        {
                            int EA = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("Alliance"));
                            if (EA != 0 && CAlliance == EA) { GOR.ISE.DBCN("UPDATE Country_update SET EnemyRegion = 0 Where CountryID =" + CouID); }
                            else
                            {
                                GOR.ISE.DBCR3("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID = " + CouEnemyRegion);
                                while (GOR.ISE.dbReader3.Read())
                                {
                                    int CityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
                                    float C2x_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("x_axis"));
                                    float C2y_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("y_axis"));
                                    Vector3 C2 = new Vector3(C2x_axis, C2y_axis, 0);
                                    float GD = Vector3.Distance(City1, C2);
                                    if (GD < distance) { distance = GD; SECity = CityID; }
                                }
                            }
                        }
                        else { GOR.ISE.DBCN("UPDATE Country_update SET EnemyRegion = 0 Where CountryID =" + CouID); }
                    }
                }
                // The chosen target is saved, so later turns keep it until it is captured or
                // cleared. If nothing qualified, this writes 0.
                GOR.ISE.DBCN("UPDATE Country_update SET Enemy1 = " + SECity + " Where CountryID =" + CouID);
                Enemy1 = SECity;
            }
            // Every map army of the country acts once. Those inside a 150-unit square around the
            // target fight, and the others march 150 units toward it.
            if (Enemy1 != 0)
            {
                GOR.ISE.DBCR2("SELECT * FROM MapArmy_update where CountryID = " + CouID);
                while (GOR.ISE.dbReader2.Read())
                {
                    DTID = GOR.ISE.dbReader2["ID"].ToString();
                    ArmyNumber = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Number"));
                    // Defaults, used when the service code is not a transport.
                    long sArmyATK = 0;
                    int ALevel = 1;
                    int TIDLevel = 1, TID0 = 1;
                    string Servi = "A", ServiC = "A";
                    AS = GOR.ISE.dbReader2["Services"].ToString();
                    // Per-unit power comes from the power array of the stack's service, indexed by
                    // the stack's Level.
                    if (AS == "A")
                    {
                        ALevel = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"));
                        sArmyATK = System.Convert.ToInt64(GOR.g_sArmyAPower[ALevel]);
                    }
                    else if (AS == "F"){  sArmyATK = System.Convert.ToInt64(GOR.g_sArmyFPower[GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"))]); }
                    else if (AS == "N"){  sArmyATK = System.Convert.ToInt64(GOR.g_sArmyNPower[GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"))]);}
                    else if (AS == "R")
                    {
                        ALevel = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"));
                        sArmyATK = System.Convert.ToInt64(GOR.g_sArmyRPower[ALevel]);
                    }
                    else if (AS == "S"){  sArmyATK = System.Convert.ToInt64(GOR.g_sArmySPower[GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"))]);}
                    else if (AS == "T")
                    {
                        // For a transport, Level tells where it unloads: Level 1 unloads where the
                        // map's blue channel rounds to 1, and Level 2 where green does. Its power
                        // uses the Army power table at the Armament level of TID0, whatever
                        // service it carries.
                        TIDLevel = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Level"));
                        TID0 = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("TID0"));
                        // Servi is the service code given back on unloading. ServiC is the
                        // Map_update column the cargo joins when a city is captured.
                        Servi = GOR.SYS.sGetServices(TID0, "T1");
                        ServiC = GOR.SYS.sGetServices(TID0, "");//Tid0 影響兵種
                        GOR.ISE.DBCS("SELECT Level FROM Armament where ID=" + TID0);
                        ALevel = System.Convert.ToInt16(GOR.ISE.sqlObj);
                        sArmyATK = System.Convert.ToInt64(GOR.g_sArmyAPower[ALevel]);
                    }
                    ArmyATK = ArmyNumber * sArmyATK;
                    float C1x_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("x_axis"));
                    float C1y_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("y_axis"));
                    // The target row is read again for each army, so an army sees any capture or
                    // loss from an earlier army in the same turn.
                    GOR.ISE.DBCR3("SELECT * FROM Map_update where CityID=" + Enemy1);
                    float C2x_axis = 0;
                    float C2y_axis = 0;
                    if (GOR.ISE.dbReader3.Read())
                    {
                        C2x_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("x_axis"));
                        C2y_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("y_axis"));
                        ECitName = GOR.ISE.dbReader3["CityName" + GOR.iL].ToString();
                        ECouID= GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CountryID"));
                        // A battle happens when the army is strictly within 150 of the target on
                        // both axes. Example: an army at (1000, 500) and a target at (1100, 620)
                        // differ by 100 and 120, so they fight.
                        if (C1x_axis > (C2x_axis - 150) && C1x_axis < (C2x_axis + 150) && C1y_axis > (C2y_axis - 150) && C1y_axis < (C2y_axis + 150))
                        {
                            ecaa = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Army"));
                            ecar = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Armor"));
                            ecaf = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Forces"));
                            ecan = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Navy"));
                            ecas = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Submarine"));
                            // dbReader3 is reused for the owner's country row. The garrison counts
                            // and city fields have already been copied out above for that reason.
                            GOR.ISE.DBCR3("SELECT * FROM Country_update where CountryID = " + GOR.ISE.dbReader3["CountryID"].ToString()); GOR.ISE.dbReader3.Read();
                            ECouName = GOR.ISE.dbReader3["CountryN" + GOR.iL].ToString();  //敵方國家名
                            // Defending power uses the owner country's current levels, not
                            // anything stored on the city.
                            long ZArmyA = System.Convert.ToInt64(GOR.g_sArmyAPower[GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("ALevel"))]);
                            long ZArmyR = System.Convert.ToInt64(GOR.g_sArmyRPower[GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("RLevel"))]);
                            long ZArmyF = System.Convert.ToInt64(GOR.g_sArmyFPower[GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("FLevel"))]);
                            long ZArmyN = System.Convert.ToInt64(GOR.g_sArmyNPower[GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("NLevel"))]);
                            long ZArmyS = System.Convert.ToInt64(GOR.g_sArmySPower[GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("SLevel"))]);
                            // Example: garrison Army 50 and Armor 10 at powers 40 and 100 give
                            // 50*40 + 10*100 = 3000.
                            EArmyATK = ecaa * ZArmyA + ecar * ZArmyR + ecaf * ZArmyF + ecan * ZArmyN + ecas * ZArmyS;

                            // The attacker loses Number times the defence-to-attack ratio over 10,
                            // times a whole roll from 0 to 3 (Random.Range with ints leaves out
                            // the upper bound). Example: 100 units, EArmyATK 6000, ArmyATK 3000
                            // give 20 per roll step, so 0, 20, 40 or 60. A roll of 0 means no
                            // loss.
                            double ArmyLoss = ArmyNumber * ((double)EArmyATK / ArmyATK) / 10 * Random.Range(0, 4);
                            //敵軍戰力
                            long aggr = ecaa + ecar + ecaf + ecan + ecas;
                            double CityLoss = 1;
                            // Loss dealt to the city, per service, by the same rule with the ratio
                            // reversed. It is computed only when the garrison is non-empty. An
                            // empty garrison keeps CityLoss at 1, which is still at least the zero
                            // total checked below, so the city falls.
                            if (aggr != 0) { CityLoss = (aggr * ((double)ArmyATK / EArmyATK)) / 10 * Random.Range(0, 4); }//防止進攻城池0佔領

                            // In game mode 2, no situation line is written.
                            if (GOR.iGameMode!=2)
                            {
                                if (ECouID == GOR.iPlayerCountryID)
                                {
                                    SitConAdd(1);
                                }
                                else { SitConAdd(0); }
                                GOR.POL.poolSituationItemyName[ipool].text = CouName + " " + GOR.LangSystem.Attack[GOR.iL] + " " + ECouName + " " + ECitName + " " + GOR.LangSystem.City[GOR.iL];
                               
                            }

                            // A fractional loss is cut to whole units in both the SQL and the
                            // count kept in memory.
                            if (ArmyLoss != 0)
                            {                                
                                // Once the loss covers the whole stack, the row is deleted and
                                // ArmyNumber becomes 0, so a capture in the same fight adds no
                                // troops to the city.
                                if (ArmyLoss >= ArmyNumber){  GOR.ISE.DBCN(" DELETE FROM MapArmy_update Where ID =" + DTID); ArmyNumber = 0; }
                                else                       {  GOR.ISE.DBCN("UPDATE MapArmy_update SET Number = Number-" + (long)ArmyLoss + " Where ID =" + DTID); ArmyNumber -= (int)ArmyLoss; }
                            }
                            // This is 0 only when the garrison is non-empty and the roll is 0. In
                            // that case the city takes no damage.
                            if (CityLoss != 0)
                            {
                                
                                // The capture test sums Army, Armor, Forces and Navy and leaves
                                // out Submarine. The capture update below zeroes every count.
                                if (CityLoss >= ecaa + ecar + ecaf + ecan)
                                {
                                    // The captured city takes this country's owner and alliance,
                                    // loses capital status, has its garrison reset, and gets
                                    // Recruit 1 and Concentrate 0.
                                    GOR.ISE.DBCN("UPDATE Map_update SET Alliance="+ CAlliance + ",Capital=0,CountryID = " + CouID + ",Army = 0,Armor = 0,Forces = 0,Navy = 0,Submarine=0,Recruit=1,Concentrate=0 Where CityID = " + Enemy1);
                                    if (GOR.iGameMode != 2)
                                    {
                                        GOR.POL.poolSituationItemyName[ipool].text = GOR.POL.poolSituationItemyName[ipool].text+","+GOR.LangSystem.TakeOver[GOR.iL];
                                    }
                                    // The same rule as ClearNullConuntry: a country left with no
                                    // city is deleted together with its armies.
                                    GOR.ISE.DBCR3("SELECT CountryID FROM Map_update where  CountryID = " + ECouID);
                                    if (!GOR.ISE.dbReader3.Read())
                                    {
                                        GOR.ISE.DBCN(" DELETE FROM Country_update Where CountryID =" + ECouID);
                                        GOR.ISE.DBCN(" DELETE FROM MapArmy_update Where CountryID =" + ECouID);
                                    }
                                    // What is left of the attacking stack becomes the new garrison
                                    // of its own service. A transport adds to its carried service.
                                    if (AS == "T") { GOR.ISE.DBCN("UPDATE Map_update SET " + ServiC + " = " + ServiC + " +" + ArmyNumber + " Where CityID = " + Enemy1); }
                                    else { GOR.ISE.DBCN("UPDATE Map_update SET " + GOR.SYS.sGetServices(0, AS) + " = " + GOR.SYS.sGetServices(0, AS) + " +" + ArmyNumber + " Where CityID = " + Enemy1); }
                                    // The stack has joined the garrison, so its map row is
                                    // removed.
                                    GOR.ISE.DBCN(" DELETE FROM MapArmy_update Where ID =" + DTID);
                                    // Every country aiming at this city drops it, this one
                                    // included, so each one searches again next turn.
                                    GOR.ISE.DBCN("UPDATE Country_update SET Enemy1=0 Where Enemy1 = " + Enemy1);
                                }
                                else
                                {
                                    // Each service loses the full CityLoss amount on its own and
                                    // stops at zero. Example: CityLoss 30 against Army 50 and
                                    // Armor 20 leaves Army 20 and Armor 0. The total removed can
                                    // therefore be more than CityLoss.
                                    if (CityLoss >= ecaa) { GOR.ISE.DBCN("UPDATE Map_update SET Army = 0 Where  CityID = " + Enemy1); }
                                    else                  { GOR.ISE.DBCN("UPDATE Map_update SET Army = Army-" + (long)CityLoss + " Where  CityID = " + Enemy1); }

                                    if (CityLoss >= ecar) { GOR.ISE.DBCN("UPDATE Map_update SET Armor = 0 Where  CityID = " + Enemy1); }
                                    else                  { GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor-" + (long)CityLoss + " Where  CityID = " + Enemy1); }

                                    if (CityLoss >= ecaf) { GOR.ISE.DBCN("UPDATE Map_update SET Forces = 0 Where  CityID = " + Enemy1); }
                                    else                  { GOR.ISE.DBCN("UPDATE Map_update SET Forces = Forces-" + (long)CityLoss + " Where  CityID = " + Enemy1); }

                                    if (CityLoss >= ecan) { GOR.ISE.DBCN("UPDATE Map_update SET Navy = 0 Where  CityID = " + Enemy1); }
                                    else                  { GOR.ISE.DBCN("UPDATE Map_update SET Navy = Navy-" + (long)CityLoss + " Where  CityID = " + Enemy1); }

                                    if (CityLoss >= ecas) { GOR.ISE.DBCN("UPDATE Map_update SET Submarine = 0 Where  CityID = " + Enemy1); }
                                    else                  { GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine-" + (long)CityLoss + " Where  CityID = " + Enemy1); }

                                    // A defending country that is not the player's is switched to
                                    // Policy 5 with shares 10, 20, 20 and 10. Its next
                                    // DispatchTroops then takes the attack branch.
                                    GOR.ISE.DBCN("UPDATE Country_update SET Policy=5,LGDP=10,AGDP=20,IGDP=20,BGDP=10 where CountryID =" + ECouID + " and CountryID!=" + GOR.iPlayerCountryID);
                                }
                            }
                        }
                        else
                        {
                            Vector3 City1 = new Vector3(C1x_axis, C1y_axis, 0);
                            Vector3 C2 = new Vector3(C2x_axis, C2y_axis, 0);
                            float Distance = Vector3.Distance(City1, C2);
                            // The next point is C1 + (C2 - C1) * 150 / D, scaled by 0.05 into
                            // pixel units. Example: C1 (1000, 0) and C2 (2000, 0) give D 1000, a
                            // new x of 1150 and pixel 57. D is at least 150 here, because a
                            // smaller distance would have passed the square test.
                            int PixelX = (int)(((C2x_axis- C1x_axis)*150+ C1x_axis*Distance)*0.05/ Distance);
                            int PixelY = (int)(((C2y_axis - C1y_axis) * 150 + C1y_axis * Distance)*0.05 / Distance);
                            // The same step is stored on the row's own coordinates, so the map
                            // position and the sampled pixel agree.
                            GOR.ISE.DBCN("UPDATE MapArmy_update SET x_axis = ((" + C2x_axis + "-x_axis)*150+x_axis*" + Distance + ")/" + Distance + ",y_axis = ((" + C2y_axis + "-y_axis)*150+y_axis*" + Distance + ")/" + Distance + " Where ID =" + DTID);
                            // The terrain under the new position decides whether units load onto
                            // or leave transports.
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            ///判斷是否進入海洋
                            if (AS == "A" || AS == "R")
                            {
                                // An army or armor stack stepping where blue rounds to 1 becomes a
                                // Level 2 transport. TID0 is its Armament ID and TNum0 keeps its
                                // count for unloading.
                                if (System.Math.Round(color1.b) == 1)
                                {
                                    GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='" + GOR.SYS.sGetServices(0, AS) + "' and Level=" + ALevel);
                                    int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                    GOR.ISE.DBCN("UPDATE MapArmy_update SET Services='T',Level=2,Number=" + ArmyNumber + ",TID0=" + TID + ",TNum0=" + ArmyNumber + " Where ID = " + DTID);
                                }
                            }
                            // The transport unloads back to its carried service and level, with
                            // Number restored from TNum0. A stack converted a few lines above
                            // keeps its old AS, so it cannot unload in the same step.
                            if (AS == "T" && TIDLevel == 1 && System.Math.Round(color1.b) == 1) { GOR.ISE.DBCN("UPDATE MapArmy_update SET Services='" + Servi + "',Level=" + ALevel + ",Number=TNum0,TID0=0,TNum0=0 Where ID = " + DTID); }
                            else if (AS == "T" && TIDLevel == 2 && System.Math.Round(color1.g) == 1) { GOR.ISE.DBCN("UPDATE MapArmy_update SET Services='" + Servi + "',Level=" + ALevel + ",Number=TNum0,TID0=0,TNum0=0 Where ID =" + DTID); }
                        }
                    }
                }

                /// 援護ENemy的周遭部隊
                GOR.ISE.DBCR2("SELECT * FROM MapArmy_update where CountryID = " + CouID + " limit 1");
                // Reset before the refill step, which tracks the nearest city in SCity instead.
                SECity = 0;
                // The refill step runs only when, after the battles, the country has no map army
                // left at all.
                if (!GOR.ISE.dbReader2.Read())
                {
                    // The target's Place decides which services go out: Place 1 sends Army and
                    // Armor, and Place 2 sends Navy, Submarine and, within 450 units, Army. Forces
                    // go out in either case.
                    GOR.ISE.DBCR2("SELECT * FROM Map_update where CityID = " + Enemy1); GOR.ISE.dbReader2.Read();
                    int Place = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Place"));
                    float C1x_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("x_axis"));
                    float C1y_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("y_axis"));
                    Vector3 City1 = new Vector3(C1x_axis, C1y_axis, 0);
                    // The same search as for targets, but from the target to this country's own
                    // cities, with the same 16500 starting radius.
                    GOR.ISE.DBCR3("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID= " + CouID);
                    int SCity = 0;
                    float distance = 16500;
                    while (GOR.ISE.dbReader3.Read())
                    {
                        int CityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
                        float Cx_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("x_axis"));
                        float Cy_axis = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("y_axis"));
                        Vector3 C2 = new Vector3(Cx_axis, Cy_axis, 0);
                        float GD = Vector3.Distance(C2, City1);
                        if (GD < distance) { distance = GD; SCity = CityID; }
                    }
                    GOR.ISE.DBCR2("SELECT * FROM Map_update where CityID = " + SCity); GOR.ISE.dbReader2.Read();
                    int Hplace = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Place"));
                    int An = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Army"));
                    int Ar = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Armor"));
                    int Fr = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Forces"));
                    int Nv = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Navy"));
                    int Sm = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Submarine"));
                    float C2x_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("x_axis"));
                    float C2y_axis = GOR.ISE.dbReader2.GetFloat(GOR.ISE.dbReader2.GetOrdinal("y_axis"));
                    // Levels come from the country row still open in the outer dbReader, so new
                    // stacks get the country's current armament levels.
                    int ALevel = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ALevel"));
                    int RLevel = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RLevel"));
                    int FLevel = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FLevel"));
                    int NLevel = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NLevel"));
                    int SLevel = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SLevel"));
                    if (Place == 1)
                    {
                        // Only counts above 2 are sent. 60% leaves and 40% stays, each cut to
                        // whole units: An 10 sends 6 and keeps 4. The spawn point is offset by a
                        // whole number from -45 to 44 on each axis.
                        if (An > 2)
                        {
                            float C2x_axis1 = C2x_axis + Random.Range(-45, 45);
                            float C2y_axis1 = C2y_axis + Random.Range(-45, 45);
                            int PixelX = (int)(C2x_axis1 * 0.05);
                            int PixelY = (int)(C2y_axis1 * 0.05);
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            // On a blue spawn point the army leaves as a Level 2 transport.
                            // Elsewhere it leaves as an ordinary 'A' stack.
                            if (System.Math.Round(color1.b) == 1)
                            {
                                GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='Army' and Level=" + ALevel);
                                int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action,TID0,TNum0) VALUES (" + C2x_axis1 + "," + C2y_axis1 + "," + CouID + "," + SCity + ",'T',2," + (int)(An * 0.6) + ",0 ," + TID + "," + (int)(An * 0.6) + ")");
                            }
                            else { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + C2x_axis1 + "," + C2y_axis1 + "," + CouID + "," + SCity + ",'A'," + ALevel + "," + (int)(An * 0.6) + ",0 )"); }
                            GOR.ISE.DBCN("UPDATE Map_update SET Army=" + (long)(An * 0.4) + " Where  CityID = " + SCity);
                        }
                        // Armor is split half and half, with the same terrain rule as the army.
                        if (Ar > 2)
                        {
                            float C2x_axis2 = C2x_axis + Random.Range(-45, 45);
                            float C2y_axis2 = C2y_axis + Random.Range(-45, 45);
                            int PixelX = (int)(C2x_axis2 * 0.05);
                            int PixelY = (int)(C2y_axis2 * 0.05);
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            if (System.Math.Round(color1.b) == 1)
                            {
                                GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='Armor' and Level=" + RLevel);
                                int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action,TID0,TNum0) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'T',2," + (int)(Ar * 0.5) + ",0 ," + TID + "," + (int)(Ar * 0.5) + ")");
                            }
                            else { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'R'," + RLevel + "," + (int)(Ar * 0.5) + ",0 )"); }
                            GOR.ISE.DBCN("UPDATE Map_update SET Armor=" + (long)(Ar * 0.5) + " Where  CityID = " + SCity);
                        }
                    }
                    else if (Place == 2)
                    {
                        // Naval stacks work the other way round: on blue they leave as warships,
                        // and elsewhere as a Level 1 transport. 70% leaves and 30% stays.
                        if (Nv > 2)
                        {
                            float C2x_axis2 = C2x_axis + Random.Range(-45, 45);
                            float C2y_axis2 = C2y_axis + Random.Range(-45, 45);
                            int PixelX = (int)(C2x_axis2 * 0.05);
                            int PixelY = (int)(C2y_axis2 * 0.05);
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            if (System.Math.Round(color1.b) == 1) { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'N'," + NLevel + "," + (int)(Nv * 0.7) + ",0 )"); }
                            else
                            {
                                GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='Warship' and Level=" + NLevel);
                                int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action,TID0,TNum0) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'T',1," + (int)(Nv * 0.7) + ",0 ," + TID + "," + (int)(Nv * 0.7) + ")");
                            }
                            GOR.ISE.DBCN("UPDATE Map_update SET Navy=" + (long)(Nv * 0.3) + " Where  CityID = " + SCity);

                        }
                        // Submarines are split half and half, with the same terrain rule as
                        // warships.
                        if (Sm > 2)
                        {
                            float C2x_axis2 = C2x_axis + Random.Range(-45, 45);
                            float C2y_axis2 = C2y_axis + Random.Range(-45, 45);
                            int PixelX = (int)(C2x_axis2 * 0.05);
                            int PixelY = (int)(C2y_axis2 * 0.05);
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            if (System.Math.Round(color1.b) == 1) { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'S'," + SLevel + "," + (int)(Sm * 0.5) + ",0 )"); }
                            else
                            {
                                GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='Submarine' and Level=" + SLevel);
                                int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action,TID0,TNum0) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'T',1," + (int)(Sm * 0.5) + ",0 ," + TID + "," + (int)(Sm * 0.5) + ")");
                            }
                            GOR.ISE.DBCN("UPDATE Map_update SET Submarine=" + (long)(Sm * 0.5) + " Where  CityID = " + SCity);

                        }
                        // The army is sent from a Place 2 target only when the nearest own city is
                        // within 450, and then 70% leaves.
                        if (distance < 450 && An > 2)
                        {
                            float C2x_axis2 = C2x_axis + Random.Range(-45, 45);
                            float C2y_axis2 = C2y_axis + Random.Range(-45, 45);
                            int PixelX = (int)(C2x_axis2 * 0.05);
                            int PixelY = (int)(C2y_axis2 * 0.05);
                            Color color1 = GOR.mapTopographic.GetPixel(PixelX, PixelY);
                            if (System.Math.Round(color1.b) == 1)
                            {
                                GOR.ISE.DBCS("SELECT ID FROM Armament where Services0='Army' and Level=" + ALevel);
                                int TID = System.Convert.ToInt16(GOR.ISE.sqlObj);
                                GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action,TID0,TNum0) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'T',2," + (int)(An * 0.7) + ",0 ," + TID + "," + (int)(An * 0.7) + ")");
                            }
                            else { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + C2x_axis2 + "," + C2y_axis2 + "," + CouID + "," + SCity + ",'A'," + ALevel + "," + (int)(An * 0.7) + ",0 )"); }
                            GOR.ISE.DBCN("UPDATE Map_update SET Army=" + (long)(An * 0.3) + " Where  CityID = " + SCity);
                        }
                    }
                    // Forces go out as a plain 'F' stack at 80%, with no terrain check, and 20%
                    // stays behind.
                    if (Fr > 2) { GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,Services,Level,Number,Action) VALUES (" + (C2x_axis + Random.Range(-45, 45)) + "," + (C2y_axis + Random.Range(-45, 45)) + "," + CouID + "," + SCity + ",'F'," + FLevel + "," + (int)(Fr * 0.8) + ",0 )"); GOR.ISE.DBCN("UPDATE Map_update SET Forces=" + (long)(Fr * 0.2) + " Where  CityID = " + SCity); }

                    //檢查城市是否有空城部隊
                    GOR.ISE.DBCR3("SELECT CityID,Army,Armor,Forces,Navy,Submarine FROM Map_update where CityID != " + SCity + " and CountryID= " + CouID);
                    // Pulls troops from every other city of the country into SCity: 25% of Army,
                    // 35% of Armor, 80% of Forces, and, when SCity's Place is 2, half of Navy and
                    // Submarine. Example: a city with Army 100 sends 25.
                    while (GOR.ISE.dbReader3.Read())
                    {
                        int CityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
                        An = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Army"));
                        if (An > 0 || An < 100000000)
                        {
                            // The same cut-down amount is added and then subtracted, so the
                            // country's total troop count does not change.
                            GOR.ISE.DBCN("UPDATE Map_update SET Army = Army+" + (long)(An * 0.25) + " Where  CityID = " + SCity);
                            GOR.ISE.DBCN("UPDATE Map_update SET Army = Army-" + (long)(An * 0.25) + " Where  CityID = " + CityID);
                        }
                        Ar = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Armor"));
                        if (Ar > 0 || Ar < 10000000)
                        {
                            GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor+" + (long)(Ar * 0.35) + " Where  CityID = " + SCity);
                            GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor-" + (long)(Ar * 0.35) + " Where  CityID = " + CityID);
                        }
                        Fr = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Forces"));
                        if (Fr > 0 || Fr < 10000000)
                        {
                            GOR.ISE.DBCN("UPDATE Map_update SET Forces = Forces+" + (long)(Fr * 0.8) + " Where  CityID = " + SCity);
                            GOR.ISE.DBCN("UPDATE Map_update SET Forces = Forces-" + (long)(Fr * 0.8) + " Where  CityID = " + CityID);
                        }

                        // Naval units are gathered only when the gathering city's Place is 2.
                        if (Hplace == 2)
                        {
                            Nv = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Navy"));
                            if (Nv > 0 || Nv < 1000000)
                            {
                                GOR.ISE.DBCN("UPDATE Map_update SET Navy = Navy+" + (long)(Nv * 0.5) + " Where  CityID = " + SCity);
                                GOR.ISE.DBCN("UPDATE Map_update SET Navy = Navy-" + (long)(Nv * 0.5) + " Where  CityID = " + CityID);
                            }
                            Sm = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Submarine"));
                            if (Sm > 0 || Sm < 1000000)
                            {
                                GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine+" + (long)(Sm * 0.5) + " Where  CityID = " + SCity);
                                GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine-" + (long)(Sm * 0.5) + " Where  CityID = " + CityID);
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Turns a GDP allocation share into a per-city change per turn: 0 gives -1, 10 gives 0, 20
    /// gives +1, 30 gives +2, 40 gives +3. Any other value gives 0.
    /// </summary>
    public int GDPadd(int g)
    {
        int a = 0;
        switch (g)
        {
            case 0:
                a = -1;
                break;
            case 10:
                a = 0;
                break;
            case 20:
                a = 1;
                break;
            case 30:
                a = 2;
                break;
            case 40:
                a = 3;
                break;
        }

        return a;
    }
}
