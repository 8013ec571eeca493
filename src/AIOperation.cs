/*
 * Starts a monthly AI turn. Operation checks the game status, prepares the progress display for
 * observation or normal play, and starts the OptStart coroutine. OptStart pauses briefly between
 * steps so each progress message can show. Its steps copy tables between per-mode and working
 * names, run NumericalUpdata, call AI_War.AIWarInitial, and finally set "AIOptExeStatus" to 1 for
 * AIComplete.OptDoneUpdata. NumericalUpdata reads the month, pays the player country's income,
 * raises region statistics from GDP shares, grows troops in recruiting regions, and moves part of
 * each ordinary region's units into the concentration regions of its Area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIOperation : MonoBehaviour
{
    public GOR GOR;
    public GameObject MessageBtn;
    /// <summary>
    /// 0 while a turn is running; AIComplete.OptDoneUpdata sets it to 1 when the turn finishes.
    /// </summary>
    public int AIStatus;//電腦執行狀態#1=執行
    /// <summary>
    /// Month number of the turn being processed; AIComplete uses it to choose ads and reward
    /// offers.
    /// </summary>
    public int DateMonth;
    //宣告延遲時間
    WaitForSeconds WaitTime;

    public void Operation()
    {
        GOR.SYS.GameStatus();
        if (GOR.SYS.iGameStatus == 0)
        {
            AIStatus = 0;
            if (GOR.iGameMode == 2)
            {
                // The observe panel is set up only once, while its message panel is hidden;
                // progress text is then redirected to the observe text field.
                if (GOR.Observe.ui_MsgObserve.activeSelf == false)
                {
                    GOR.Observe.ui_Menu.SetActive(false);
                    GOR.Observe.ui_MsgObserve.SetActive(true);
                    GOR.Observe.ui_btnBottomOBSStop.SetActive(true);
                    GOR.text_msgPolicyInfo = GOR.Observe.text_OBSPclicy;
                }
            }
            else
            {
                GOR.goColFullScreen.SetActive(true);
                GOR.ui_msgPolicyInfo.SetActive(true);
            }
            // One WaitForSeconds instance is created per turn and reused for every pause in
            // OptStart.
            WaitTime = new WaitForSeconds(0.1f);
            StartCoroutine(OptStart());//AI啟動
        }
    }

    IEnumerator OptStart()
    {
        //回合檢查更新作業
        GOR.text_msgPolicyInfo.text = "Start up country mission C1";//國家任務啟動
        yield return WaitTime;
        GOR.ISE.SqlCopy("Country_update", "Country_Mode" + GOR.iGameMode);
        GOR.ISE.SqlCopy("Map_update", "Map_Mode" + GOR.iGameMode);
        GOR.ISE.SqlCopy("MapArmy_update", "MapArmy_Mode" + GOR.iGameMode);

        GOR.text_msgPolicyInfo.text = "Fulfil the region mission U2";//執行區域任務
        yield return WaitTime;
        NumericalUpdata();

        GOR.text_msgPolicyInfo.text = "Execute on troops mission W3";//部隊任務啟動
        yield return WaitTime;
        GOR.AI_War.AIWarInitial();

        // AIComplete.OptDoneUpdata checks this flag before writing the turn's results.
        PlayerPrefs.SetInt("AIOptExeStatus", 1);
    }

    //數值更新作業
    public void NumericalUpdata()
    {
        // strftime('%m') yields a zero-padded month such as "03", which Convert.ToInt16 turns into
        // 3; DD formats year and month joined by " - " for the observe date label.
        GOR.ISE.DBCR("SELECT strftime('%m',Date) as d,strftime('%Y - %m',Date) as DD FROM System WHERE ModeID =" + GOR.iGameMode);
        // Expects one System row for the current mode.
        GOR.ISE.dbReader.Read();
        DateMonth = System.Convert.ToInt16(GOR.ISE.dbReader["D"].ToString());
        GOR.Observe.text_OBSDate.text = GOR.ISE.dbReader["DD"].ToString();

        //國家資料更新
        GOR.ISE.DBCR("SELECT LGDP,AGDP,IGDP,BGDP FROM Country_update where  CountryID = " + GOR.iPlayerCountryID);//金錢 農產 工產 商業 運算分享比例基數
        if (GOR.ISE.dbReader.Read())
        {
            GOR.ISE.DBCS("SELECT sum(Business) FROM Map_update where Recruit = 0 and CountryID = " + GOR.iPlayerCountryID);
            string SQLNum = System.Convert.ToString(GOR.ISE.sqlObj);
            // With no matching region, SUM gives NULL, which converts to an empty string, so no
            // income is paid.
            if (SQLNum != string.Empty)
            {
                int BusinessNum = System.Convert.ToInt32(SQLNum);
                // Income is Business × 20 scaled by the share left over. For example, Business 500
                // with shares 10, 20, 30 and 10 gives 10000 × 30 / 100 = 3000. Income is paid only
                // while Money is below 1,000,000,000.
                GOR.ISE.DBCN("UPDATE Country_update SET Money = Money+" + BusinessNum * 20 + "*(100-LGDP-AGDP-IGDP-BGDP)/100 where CountryID = " + GOR.iPlayerCountryID + " and Money<1000000000");
            }

            int LGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("LGDP")));
            int AGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AGDP")));
            int IGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("IGDP")));
            int BGDP = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("BGDP")));

            // Each statistic rises only while it is below 1000; a share of 0 subtracts 1, and
            // AIComplete later clamps any negative result to 0.
            GOR.ISE.DBCN("UPDATE Map_update SET Livelihood = Livelihood +" + LGDP + " where CountryID = " + GOR.iPlayerCountryID + " and Livelihood<1000");//民生增加隨GDP增加
            GOR.ISE.DBCN("UPDATE Map_update SET Agriculture = Agriculture +" + AGDP + " where CountryID = " + GOR.iPlayerCountryID + " and Agriculture<1000");//農產增加隨GDP增加
            GOR.ISE.DBCN("UPDATE Map_update SET Industry = Industry +" + IGDP + " where CountryID = " + GOR.iPlayerCountryID + " and Industry<1000");//工產增加隨GDP增加
            GOR.ISE.DBCN("UPDATE Map_update SET Business = Business +" + BGDP + " where CountryID = " + GOR.iPlayerCountryID + " and Business<1000");//商業增加隨GDP增加
        }
        //部隊增加判定
        GOR.ISE.DBCN("UPDATE Map_update SET Army=Army+Agriculture*10,Armor=Cast((Armor+Industry*0.05) as int),Forces=Cast((Forces+Industry*0.1) as int) where Recruit=1");
        // Naval growth applies only where Place is 2; Industry 200 adds 2 Navy and 2 Submarine.
        GOR.ISE.DBCN("UPDATE Map_update SET Navy=Cast((Navy+Industry*0.01) as int),Submarine=Cast((Submarine+Industry*0.01) as int) where Place=2 and Recruit=1");

        //整合相同目標式部隊
        GOR.ISE.DBCR3("SELECT CityID,Area,Army,Armor,Forces,Navy,Submarine,Place FROM Map_update where CountryID= " + GOR.iPlayerCountryID + " and Concentrate!=1");//找非國家實體之相同ID地區
        while (GOR.ISE.dbReader3.Read())
        {
            int CityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));

            int Army = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Army"));
            int Place = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("Place"));
            int Area = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("Area"));
            int Num = 0;
            // Num is the number of concentration regions in the same Area; if it is 0, this region
            // keeps all its units.
            GOR.ISE.DBCS("SELECT count(*) FROM Map_update where Area = " + Area + " and CountryID=" + GOR.iPlayerCountryID + " and Concentrate=1");
            if (System.Convert.ToString(GOR.ISE.sqlObj) != string.Empty)
            {
                Num = System.Convert.ToInt16(GOR.ISE.sqlObj);
            }

            if (Num != 0)
            {
                if (Army > 0 || Army < 100000000)
                {
                    // A quarter of Army is split evenly across the concentration regions. For
                    // example, Army 1000 with Num 3 adds 83 to each and removes 250 from the
                    // source, so truncation drops 1. Armor moves at 35%, Forces at 80%, and Navy
                    // and Submarine at 50%.
                    GOR.ISE.DBCN("UPDATE Map_update SET Army = Army+" + (long)(Army * 0.25 / Num) + " Where CountryID= " + GOR.iPlayerCountryID + " and Area = " + Area + " and Concentrate=1");
                    // Amounts come from the row as read, before this turn's earlier transfers.
                    GOR.ISE.DBCN("UPDATE Map_update SET Army = Army-" + (long)(Army * 0.25) + " Where  CityID = " + CityID);
                }


                int Armor = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Armor"));
                if (Armor > 0 || Armor < 10000000)
                {
                    GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor+" + (long)(Armor * 0.35 / Num) + " Where CountryID= " + GOR.iPlayerCountryID + " and Area = " + Area + " and Concentrate=1");
                    GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor-" + (long)(Armor * 0.35) + " Where  CityID = " + CityID);
                }

                int Forces = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Forces"));
                if (Forces > 0 || Forces < 10000000)
                {
                    GOR.ISE.DBCN("UPDATE Map_update SET Forces = Forces+" + (long)(Forces * 0.8 / Num) + " Where CountryID= " + GOR.iPlayerCountryID + " and Area = " + Area + " and Concentrate=1");
                    GOR.ISE.DBCN("UPDATE Map_update SET Forces = Forces-" + (long)(Forces * 0.8) + " Where  CityID = " + CityID);
                }

                // Navy and Submarine transfer only from regions where Place is 2, matching the
                // growth rule above.
                if (Place == 2)
                {
                    int Navy = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Navy"));
                    if (Navy > 0 || Navy < 1000000)
                    {
                        GOR.ISE.DBCN("UPDATE Map_update SET Navy = Navy+" + (long)(Navy * 0.5 / Num) + " Where CountryID= " + GOR.iPlayerCountryID + " and Area = " + Area + " and Concentrate=1");
                        GOR.ISE.DBCN("UPDATE Map_update SET Navy = Navy-" + (long)(Navy * 0.5) + " Where  CityID = " + CityID);
                    }

                    int Submarine = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Submarine"));
                    if (Submarine > 0 || Submarine < 1000000)
                    {
                        GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine+" + (long)(Submarine * 0.5 / Num) + " Where CountryID= " + GOR.iPlayerCountryID + " and Area = " + Area + " and Concentrate=1");
                        GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine-" + (long)(Submarine * 0.5) + " Where  CityID = " + CityID);
                    }

                }

            }
        }
    }

    /// <summary>
    /// Maps a GDP share to a per-turn change: 0 gives −1, 10 gives 0, 20 gives 1, 30 gives 2 and 40
    /// gives 3; any other value falls through with 0.
    /// </summary>
    public int GDPadd(int g)
    {
        int addNUM = 0;
        switch (g)
        {
            case 0:
                addNUM = -1;
                break;
            case 10:
                addNUM = 0;
                break;
            case 20:
                addNUM = 1;
                break;
            case 30:
                addNUM = 2;
                break;
            case 40:
                addNUM = 3;
                break;
        }
        return addNUM;
    }

}//class
