/*
 * Finishes one monthly AI turn and then refreshes the map and UI. OptDoneUpdata writes to the
 * database only when the PlayerPrefs flag "AIOptExeStatus" is 1, which AIOperation's OptStart
 * coroutine sets as its last step. That write clamps unit and economy values in Map_update, moves
 * the mode's date forward a month and copies the working tables. OptOver clears the flag and
 * either hands control back to the player or, in observation mode (iGameMode 2), calls
 * AIOperation.Operation again. Observed turns keep chaining until ObserveStop sets iObserveStop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AIComplete : MonoBehaviour
{
    //宣告
    public GOR GOR;
    public int iObserveStop;
    public int iMapShowType;//世界局勢顯示類型0 世界 1 大地區

    //--------------------------------------------------
    //戰爭優化建立副程式修正與AI更新寫入資料庫副程式
    public void OptDoneUpdata()
    {
        // The flag defaults to 0, so without a finished AIOperation turn the database steps are
        // skipped and only the ads and OptOver run.
        int iTmp = PlayerPrefs.GetInt("AIOptExeStatus", 0);
        if (iTmp == 1)
        {
            // Negatives are raised to 0 first; the caps that follow hold Army at 100,000,000,
            // Armor and Forces at 10,000,000, and Navy and Submarine at 1,000,000.
            GOR.ISE.DBCN("UPDATE Map_update SET Army=0 where Army<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Armor=0 where Armor<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Forces=0 where Forces<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Navy=0 where Navy<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Submarine=0 where Submarine<0");

            GOR.ISE.DBCN("UPDATE Map_update SET Army=100000000 where Army>100000000");
            GOR.ISE.DBCN("UPDATE Map_update SET Armor=10000000 where Armor>10000000");
            GOR.ISE.DBCN("UPDATE Map_update SET Forces=10000000 where Forces>10000000");
            GOR.ISE.DBCN("UPDATE Map_update SET Navy=1000000 where Navy>1000000");
            GOR.ISE.DBCN("UPDATE Map_update SET Submarine=1000000 where Submarine>1000000");

            GOR.ISE.DBCN("UPDATE Map_update SET Livelihood=0 where Livelihood<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Agriculture=0 where Agriculture<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Industry=0 where Industry<0");
            GOR.ISE.DBCN("UPDATE Map_update SET Business=0 where Business<0");

            GOR.ISE.DBCN("UPDATE MapArmy_update SET Action = 0");
            // SQLite date() with '+1 month' advances only the System row of the current mode.
            GOR.ISE.DBCN("UPDATE System SET Date=date(Date,'+1 month') where ModeID=" + GOR.iGameMode);
            // The per-mode and working table names are passed in the opposite order to the copies
            // at the start of OptStart.
            GOR.ISE.SqlCopy("Country_Mode" + GOR.iGameMode, "Country_update");
            GOR.ISE.SqlCopy("Map_Mode" + GOR.iGameMode, "Map_update");
            GOR.ISE.SqlCopy("MapArmy_Mode" + GOR.iGameMode, "MapArmy_update");

            // Operation resets this to 0 when the next turn begins.
            GOR.AIOperation.AIStatus = 1;
        }
        // DateMonth was read in NumericalUpdata before the date moved forward, so it holds the
        // month just processed.
        if (GOR.AIOperation.DateMonth == 3)
        {
            GOR.ADU.Showad();
        }
        else if (GOR.AIOperation.DateMonth == 9)
        {
            GOR.ADG.ShowAD();
        }
        OptOver();
    }

    private void OptOver()
    {
        // A nonzero iGameStatus skips the whole refresh and leaves the flag at 1.
        GOR.SYS.GameStatus();
        if (GOR.SYS.iGameStatus == 0)
        {
            if (iMapShowType == 0)//世界局勢
            {
                GOR.MAP.ReBuildMap();
            }
            else
            {
                GOR.GUIGlobalMap.ToShow();//各區域局勢
            }

            GOR.IniMain.IniDataPlay();
            GOR.HistoryMain.ExeEven(GOR.text_playerDate.text);
            // The flag is cleared only here, after the map and events have been refreshed.
            PlayerPrefs.SetInt("AIOptExeStatus", 0);

            if (GOR.iGameMode != 2)
            {
                // In months 12 and 5 the rewarded-ad button appears if either ad source has a
                // video loaded; iBtnADTpye records which month offered it.
                if (GOR.AIOperation.DateMonth == 12 || GOR.AIOperation.DateMonth == 5)
                {
                    if (Advertisement.IsReady("rewardedVideo") || GOR.ADG.rewardBasedVideo.IsLoaded())
                    {
                        GOR.ADU.iBtnADTpye = GOR.AIOperation.DateMonth;
                        GOR.goRewardedADBtn.SetActive(true);

                    }
                }
                GOR.MAP.ChkPlayerFreeArmy();
                GOR.ui_situation.SetActive(true);
                GOR.ui_msgPolicyInfo.SetActive(false);
            }
            else
            {
                // With no stop requested, observation mode starts the next turn immediately, so
                // turns repeat until ObserveStop is called.
                if (iObserveStop == 0)
                {
                    GOR.AIOperation.Operation();
                }
                else
                {
                    // The stop is consumed here, so a later Operation call runs normally again.
                    iObserveStop = 0;
                    GOR.Observe.ui_MsgObserve.SetActive(false);
                    GOR.Observe.ui_Menu.SetActive(true);
                    GOR.goColFullScreen.SetActive(false);
                    GOR.GUIGlobalMap.goGlobalMapBG.SetActive(true);
                    GOR.GUIGlobalMap.goGlobalDomain.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// //觀局停止
    /// </summary>
    public void ObserveStop()
    {
        // The turn already in progress still completes; OptOver reads this flag at its end.
        iObserveStop = 1;
        GOR.Observe.ui_btnBottomOBSStop.SetActive(false);

        // Switching back to the world view restores the world map entries before the stop takes
        // effect.
        if (iMapShowType == 1) ObserveMapSwitch();
    }
    //顯示切換
    public void ObserveMapSwitch()
    {
        if (iMapShowType == 0)
        {
            iMapShowType = 1;//區域顯示
            GOR.Observe.img_btnGlobalMap.color = new Color(0.0f, 1.0f, 0.0f, 0.41f);//切換顏色為綠色表示開始
            GOR.Observe.ui_Menu.SetActive(true);
            // The regional view hides entries 1 to 7 and shows only entry 0.
            for (int i = 1; i < 8; i++) GOR.Observe.ui_GlobalMap[i].SetActive(false);
            GOR.Observe.ui_GlobalMap[0].SetActive(true);
            GOR.Observe.ui_GlobalMapFlag.transform.localPosition = new Vector3(0, 195, 0);


        }
        else
        {
            iMapShowType = 0;//世界顯示
            GOR.Observe.img_btnGlobalMap.color = new Color(1f, 1f, 1f, 0.41f);//切換顏色為白色表示開始
            GOR.Observe.ui_Menu.SetActive(false);
            GOR.Observe.ui_GlobalMapFlag.transform.localPosition = new Vector3(0, -225, 0);
            // The world view shows entries 1 to 5 and exactly one of 6 or 7, chosen by
            // iDomainType.
            for (int i = 1; i < 6; i++) GOR.Observe.ui_GlobalMap[i].SetActive(true);
            GOR.Observe.ui_GlobalMap[0].SetActive(false);
            if (GOR.GUIGlobalMap.iDomainType == 0)
            {
                GOR.Observe.ui_GlobalMap[6].SetActive(false);
                GOR.Observe.ui_GlobalMap[7].SetActive(true);
            }
            else
            {
                GOR.Observe.ui_GlobalMap[6].SetActive(true);
                GOR.Observe.ui_GlobalMap[7].SetActive(false);
            }


        }
    }
}
