/*
 * Keeps one player record (money, reputation, level, countdown timers, reincarnation flags,
 * owned-item flag strings), the production list and the level-goal table, and applies the game's
 * rules to them. NewGame or OpenFile must fill this state before other calls. NewGame builds ten
 * fresh productions and the goal table. OpenFile reads the XML save, rebuilds the productions,
 * then replays the offline seconds (at most one day) through Game.Instance.UpdateEvent while
 * IsGuaJiData is true, and stores the money gained as OffLineProfit. Each UpdateEvent advances
 * open productions, tries one level-up and counts down the two timers; SaveFile writes back the
 * attributes OpenFile parses.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using BigInteger2;

public class GameDataManager : MonoBehaviour ,IGameManager
{
    /// <summary>
    /// Counter behind GeneralJobNum. It is never saved and Reset does not clear it.
    /// </summary>
    private int peoplejobNum = 0;
    /// <summary>
    /// Level goals. Entry i holds what is needed to move from level i to level i+1, so entry 0 is
    /// the PersonalLvl_1 goal. The list is empty after Reset until InitTargetInfoList runs again.
    /// </summary>
    private List<TargetInfo> targetInfoList = new List<TargetInfo>();
    /// <summary>
    /// After NewGame or OpenProduceList this holds one entry per ProduceType 0..9 in enum order,
    /// and OpenProduceList indexes it by (int)type.
    /// </summary>
    private List<ProduceInfo> produceInfoList = new List<ProduceInfo>();
    /// <summary>
    /// Replaced with a new PersonalInfo by Reset, so any reference to the old record stops seeing
    /// changes.
    /// </summary>
    private PersonalInfo persioninfo = new PersonalInfo();
    private GameEventManager gameEventM = new GameEventManager();
    private ChengJiuManager chengjiuM = new ChengJiuManager();

    public void InitInfo()
    {

    }

    /// <summary>
    /// Successive calls return 1, 2, 3 and so on for the life of this object.
    /// </summary>
    public int GeneralJobNum()
    {
        peoplejobNum++;
        return peoplejobNum;
    }

    public GameEventManager GameEventM
    {
        get
        {
            return gameEventM;
        }
    }

    public ChengJiuManager ChengJiuM
    {
        get
        {
            return chengjiuM;
        }
    }

    /// <summary>
    /// Only the day of the month is compared. A sign-in on the 5th therefore also blocks the 5th of
    /// any later month, and 0 never matches a real date, so 0 means not signed.
    /// </summary>
    public bool IsCanSignIn()
    {
        int day = Game.Instance.NetWorkTime.GetCurrentTime().Day;

        if (day == persioninfo.signinday)
        {
            //当天已经签到过
            return false;
        }

        return true;
    }

    public int GetSignIn()
    {
        return persioninfo.signinday;
    }

    /// <summary>
    /// Passing false stores 0, which IsCanSignIn treats as not yet signed because a date's Day is 1
    /// to 31.
    /// </summary>
    public void SetSignInDay(bool b)
    {
        if(b)
        {
            int day = Game.Instance.NetWorkTime.GetCurrentTime().Day;
            persioninfo.signinday = day;
        }
        else
        {
            persioninfo.signinday = 0;
        }
    }

    /// <summary>
    /// OpenFile sets this to the money gained during the offline replay, and OffLineTime to the
    /// seconds replayed.
    /// </summary>
    public BigInteger OffLineProfit
    {
        get;
        set;
    }
    public int OffLineTime
    {
        get;
        set;
    }

    /// <summary>
    /// Copy of the saved ad flag taken at load; SetIsAdsGuaJi later changes only the record, not
    /// this copy.
    /// </summary>
    public bool IsAdsGuaJi_Temp
    {
        get;
        set;
    }

    public string PersonalName
    {
        get
        {
            return persioninfo.name;
        }
        set
        {
            persioninfo.name = value;
        }
    }

    public void EditPersonName(string newname)
    {
        PersonalName = newname;
    }
    
    /// <summary>
    /// Returns the stored name unchanged; SaveFileHeader writes this value.
    /// </summary>
    public string GetPersonName2()
    {
        return GetPersonName2(PersonalName);
    }

    public string GetPersonName2(string name)
    {
        return name;
    }
    
    /// <summary>
    /// The setter is private, so outside code changes reputation only through AddShengWang or
    /// SWJiangChange.
    /// </summary>
    public int PersonShengWang
    {
        get
        {
            return persioninfo.shengwang;
        }
        private set
        {
            persioninfo.shengwang = value;
        }
    }

    public string GetPersionMoneyStr()
    {
        return GlobaleData.MoneySplit(persioninfo.money.ToString());
    }

    public BigInteger GetPersionMoney()
    {
        return persioninfo.money;
    }
    
    /// <summary>
    /// Rounds the remaining seconds up: 0.2 s left reads as 1, and 0 appears only once the
    /// countdown reaches 0.
    /// </summary>
    public int GetDoubleJiaSuTime()
    {
        float ft = Mathf.Ceil(persioninfo.doubleJiaSu);
        return (int)ft;
    }

    public int GetLastTimeJiuSW()
    {
        return persioninfo.lastTimeJiuHuisw;
    }

    public void SetLastTimeJiuSW(int v)
    {
        persioninfo.lastTimeJiuHuisw = v;
    }

    /// <summary>
    /// Same upward rounding for the JiuHui countdown that UpdateJiuHuiTime runs.
    /// </summary>
    public int GetJiuHuiTime()
    {
        float ft = Mathf.Ceil(persioninfo.jiuhuiTime);
        return (int)ft;
    }

    /// <summary>
    /// The reward is a share of the reputation gap between the current goal and the one before it.
    /// Level is clamped to the last goal, and the share comes from LinearFunc between 0.28 and 0.09
    /// across the table. At level 1 the gap is 100 - 10 = 90. At level 0 the gap is 10, so any rate
    /// under 1 gives less than 10 and the floor of 10 is returned.
    /// </summary>
    public int GetJiuHuiAddSw()
    {
        int level = (int)PersonLvl;
        int maxlvl = targetInfoList.Count;
        //最大值
        level = Mathf.Min(maxlvl-1,level);
        int lastlvlneedsw = 0;
        if (0 < level)
        {
            lastlvlneedsw = targetInfoList[level-1].needsw;
        }

        int curlvlneedsw = targetInfoList[level].needsw;
        float changeneedsw = curlvlneedsw - lastlvlneedsw;

        float addrate = GlobaleData.LinearFunc(0, maxlvl, 0.28f, 0.09f, level);
        int total = (int)(changeneedsw * addrate);
        

        total = Mathf.Max(10, total);
        return total;
    }

    /// <summary>
    /// Seconds, growing by 0.1 hour per level from 0.3 hour: level 0 gives 1080 and level 2 gives
    /// 1800. Unlike its neighbours it is not clamped to the table.
    /// </summary>
    public int GetJiuHuiNeedTime()
    {
        int level = (int)PersonLvl;
        float basetime = 3600f * (level * 0.10f + 0.30f);
        return (int)basetime;

    }

    /// <summary>
    /// A twelfth of the current goal's money, cut down to a multiple of 100 by integer division. At
    /// level 0: 20000 / 12 = 1666, / 100 = 16, * 100 = 1600.
    /// </summary>
    public BigInteger GetJiuHuiCost()
    {
        int level = (int)PersonLvl;
        int maxlvl = targetInfoList.Count;
        //最大值
        level = Mathf.Min(maxlvl - 1, level);
        //现在等级所需金钱
        BigInteger needmoney = targetInfoList[level].needMoney;

        BigInteger cost = needmoney / 12 / 100 * 100;
        return cost;
    }

    public float GetSWAddProfitRate()
    {
        return GetSWAddProfitRate(PersonShengWang);
    }

    /// <summary>
    /// Maps reputation through fixed points, from (0, 0) up to (GlobaleData.GetSWLimit(), 100),
    /// using GlobaleData.GetResultByFunc. The point list is built again on every call.
    /// </summary>
    public float GetSWAddProfitRate(int sw)
    {
        int maxSW = GlobaleData.GetSWLimit();
        List<Vector2> funclist = new List<Vector2>();
        funclist.Add(new Vector2(0, 0));
        funclist.Add(new Vector2(100, 1));
        funclist.Add(new Vector2(1000, 8));
        funclist.Add(new Vector2(5000, 30));
        funclist.Add(new Vector2(15000, 50));
        funclist.Add(new Vector2(maxSW, 100));

        float rate = GlobaleData.GetResultByFunc(funclist, sw);
        return rate;
    }
    
    /// <summary>
    /// rate scales the base time, so level 2 with rate 0.5 gives 900 s. The new value replaces any
    /// countdown already running.
    /// </summary>
    public void BeginJiuHuiEvent(float rate)
    {
        int needtime = GetJiuHuiNeedTime();
        needtime = (int)(needtime * rate);
        persioninfo.jiuhuiTime = needtime;
    }

    /// <summary>
    /// Adds one hour (3600 s) through the capped path.
    /// </summary>
    public void DoubleJiaSuTimeEvent()
    {
        int hour = 1;
        int settime = hour * 3600;
        AddDoubleJiaSuTimeEvent(settime);
    }

    /// <summary>
    /// Caps the double-speed time at 5 * 3600 = 18000 s. OpenFile also calls this on the loaded
    /// value.
    /// </summary>
    public void LimitJiaSuTime()
    {
        int maxhour = 5;
        int onehour = 3600;
        persioninfo.doubleJiaSu = Mathf.Min(maxhour* onehour, persioninfo.doubleJiaSu);
    }

    public void AddDoubleJiaSuTimeEvent(int time)
    {
        persioninfo.doubleJiaSu += time;
        //最大五个小时
        LimitJiaSuTime();
    }

#region 转世效果
    //转世效果
    public int GetZhuanShiBuffRate()
    {
        // Each owned flag adds one entry from the buff table: flag 0 adds index 3 (5), flag 1 adds
        // index 4 (10) and flag 2 adds index 5 (25). With all three owned the total is 40; indices
        // 0 to 2 are not used here.
        int zhunshi0 = GetZhunshiState(0);
        int zhunshi1 = GetZhunshiState(1);
        int zhunshi2 = GetZhunshiState(2);
        int total = 0;
        if(0 < zhunshi0)
        {
            int v = GetZhuanShiBuff(3);
            total += v;
        }
        if(0 < zhunshi1)
        {
            int v = GetZhuanShiBuff(4);
            total += v;
        }
        if (0 < zhunshi2)
        {
            int v = GetZhuanShiBuff(5);
            total += v;
        }

        return total;
    }

    /// <summary>
    /// Valid indices are 0 to 5; any other index throws IndexOutOfRangeException from the array
    /// access.
    /// </summary>
    public int GetZhuanShiCost(int index)
    {
        int[] zhunshiCost = {
            10,
            40,
            70,
            300,//资产开发机
            500,//资产优化工具箱
            1000,//基础成功率提高
        };

        return zhunshiCost[index];
    }

    public int GetZhuanShiBuff(int index)
    {
        int[] zhunshiBuff = {
            1,//每秒金钱1s+1%
            5,//每秒金钱1s+5%
            10,//每秒金钱1s+10% 投资便利店+5%  投资餐馆+10%
            5,//资产开发机 投资便利店+5%  投资餐馆+10%
            10,//资产优化工具箱
            25,//基础成功率提高
        };

        return zhunshiBuff[index];
    }

    /// <summary>
    /// Any index other than 0, 1 or 2 reads as 0, which means not owned.
    /// </summary>
    public int GetZhunshiState(int index)
    {
        if (index == 0)
        {
            return persioninfo.zs0;
        }
        if (index == 1)
        {
            return persioninfo.zs1;
        }
        if (index == 2)
        {
            return persioninfo.zs2;
        }

        return 0;
    }

    public bool IsAdsGuaJi()
    {
        return persioninfo.isadsgj == 1;
    }

    public void SetIsAdsGuaJi(bool b)
    {
        persioninfo.isadsgj = b ? 1 : 0;
    }

    /// <summary>
    /// Only ever sets a flag to 1, and indices outside 0 to 2 are ignored. The flags go back to 0
    /// only through Reset or by loading a save.
    /// </summary>
    public void SetZhunshiState(int index)
    {
        if (index == 0)
        {
            persioninfo.zs0 = 1;
        }
        if (index == 1)
        {
            persioninfo.zs1 = 1;
        }
        if (index == 2)
        {
            persioninfo.zs2 = 1;
        }
    }

    public int GetZhunshiNum()
    {
        return persioninfo.zhuanshi;
    }

    public void AddZhunShi(int v)
    {
        persioninfo.zhuanshi += v;
    }

    #endregion

    public void AddMoney(BigInteger addvalue)
    {
        persioninfo.money += addvalue;
    }

    /// <summary>
    /// Adds money * rate to the balance, so rate 2 turns 1000 into 3000 and returns 2000. A rate of
    /// 0 changes nothing.
    /// </summary>
    public BigInteger MoneyAddRate(int rate)
    {
        BigInteger v = persioninfo.money * rate;
        persioninfo.money += v;
        return v;
    }

    /// <summary>
    /// When the balance is short nothing changes, and the display refresh runs only after a
    /// successful deduction.
    /// </summary>
    public bool DeductMoney(BigInteger value)
    {
        if (persioninfo.money < value)
        {
            return false;
        }

        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }

    /// <summary>
    /// Unlike DeductMoney, a shortfall sets the balance to 0 before returning false, and no display
    /// refresh runs.
    /// </summary>
    public bool DeductMoney2(BigInteger value)
    {
        if (persioninfo.money < value)
        {
            persioninfo.money = new BigInteger(0);
            return false;
        }

        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }

    /// <summary>
    /// An amount equal to the balance counts as enough.
    /// </summary>
    public bool IsEnoughMoney(BigInteger value)
    {
        if(value <= persioninfo.money)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// There is no range check, so a negative value lowers reputation, possibly below zero.
    /// </summary>
    public void AddShengWang(int value)
    {
        PersonShengWang += value;
        Game.Instance.UpdatePersonShowInfo();
    }

    

    /// <summary>
    /// carinfo holds one character per item, and any character other than '0' counts as owned. An
    /// index past the end is clamped to the last character.
    /// </summary>
    public bool IsGetCar(int index)
    {
        int len = persioninfo.carinfo.Length;
        index = Mathf.Min(index, len - 1);
        if (persioninfo.carinfo[index] != '0')
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes '1' at the clamped position. The string is never lengthened, so an index past the end
    /// marks the last item.
    /// </summary>
    public void SetGetCar(int index)
    {
        int len = persioninfo.carinfo.Length;
        index = Mathf.Min(index, len - 1);
        System.Text.StringBuilder build = new System.Text.StringBuilder(persioninfo.carinfo);
        build[index] = '1';
        persioninfo.carinfo = build.ToString();
    }

    /// <summary>
    /// Counts the characters that are not '0', in the same way IsGetCar tests one of them.
    /// </summary>
    public int GetTotalCarSize()
    {
        int totallen = persioninfo.carinfo.Length;
        int ret = 0;
        for(int i=0;i<totallen;++i) 
        {
            if (persioninfo.carinfo[i] != '0')
            {
                ret++;
            }
        }

        return ret;
    }


    /// <summary>
    /// Same flag-string rules as IsGetCar, applied to shataninfo.
    /// </summary>
    public bool IsGetShaTan(int index)
    {
        int len = persioninfo.shataninfo.Length;
        index = Mathf.Min(index, len - 1);
        if (persioninfo.shataninfo[index] != '0')
        {
            return true;
        }

        return false;
    }

    public void SetGetShaTan(int index)
    {
        int len = persioninfo.shataninfo.Length;
        index = Mathf.Min(index, len - 1);
        System.Text.StringBuilder build = new System.Text.StringBuilder(persioninfo.shataninfo);
        build[index] = '1';
        persioninfo.shataninfo = build.ToString();
    }

    public int GetTotalShaTanSize()
    {
        int totallen = persioninfo.shataninfo.Length;
        int ret = 0;
        for (int i = 0; i < totallen; ++i)
        {
            if (persioninfo.shataninfo[i] != '0')
            {
                ret++;
            }
        }

        return ret;
    }


#region SWJIANG
    /// <summary>
    /// Shows the signed amount with LgManager text 174 in error style when it is negative,
    /// otherwise with text 134 in good style (zero counts as good). The change is then applied
    /// through the shared Game.GameDataManager.
    /// </summary>
    public void SWJiangChange(int v)
    {
        int changesw = v;
        string ShowString = string.Empty;
        
        if (changesw < 0)
        {
            ShowString = string.Format(LgManager.GetLgById(174), changesw);
            Game.Instance.LogTextUI.Show(ShowString, LogType.LogType_error);
        }
        else
        {
            ShowString = string.Format(LgManager.GetLgById(134), changesw);
            Game.Instance.LogTextUI.Show(ShowString, LogType.LogType_good);
        }


        Game.GameDataManager.AddShengWang(changesw);
    }

    
    #endregion


    //人物等级
    public PersonalLvl PersonLvl
    {
        get
        {
            return persioninfo.personalLvl;
        }

        private set
        {
            persioninfo.personalLvl = value;
        }
    }

    /// <summary>
    /// Moves to the next enum value with no bound here. CheckPersonalUpGrade calls this only while
    /// a goal exists for the current level.
    /// </summary>
    public void PersonUpLvl()
    {
        PersonLvl++;
        Game.Instance.UpdatePersonShowInfo();
    }


    /// <summary>
    /// This clears the player's record, the goals and productions. NewGame or OpenFile must run
    /// again before they are used.
    /// </summary>
    public void Reset()
    {
        persioninfo = new PersonalInfo();
        produceInfoList.Clear();
        targetInfoList.Clear();
        GameEventM.RemoveAllEvent();
        ChengJiuM.Reset();
    }

    /// <summary>
    /// Looks up the localised title by numeric level.
    /// </summary>
    public string GetPersonLvlStr()
    {
        int level = (int)persioninfo.personalLvl;
        return string.Format("{0}", LgManager.GetPersonalLvlStr(level));
    }


    /// <summary>
    /// Linear search; returns null when no entry has that type, as after Reset.
    /// </summary>
    public ProduceInfo GetProduceInfo(ProduceType type)
    {
        for(int i=0;i<produceInfoList.Count;++i)
        {
            if(type == produceInfoList[i].GetProduceType())
            {
                return produceInfoList[i];
            }
        }

        return null;       
    }


    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        return ChengJiuM.GetChengJiuList(infoList);
    }


    /// <summary>
    /// Always returns a new empty list.
    /// </summary>
    public void GetZhaoPingList(out List<CellDataInfo> infoList)
    {
        infoList = new List<CellDataInfo>();
    }

    /// <summary>
    /// Productions are appended rather than replaced, so this expects the cleared state Reset
    /// leaves. Fields not set here keep the values of the fresh record Reset creates. The start
    /// values are 4100 money, 4 zhuanshi and level 0, plus a fixed default name when the input is
    /// null or empty.
    /// </summary>
    public void NewGame(string inputName)
    {
        IsGuaJiData = false;

        PersonShengWang = 0;
        OffLineTime = 0;


        GameEventM.InitInfo();
        ChengJiuM.InitInfo();

        persioninfo.money = new BigInteger("4100");
        persioninfo.zhuanshi = 4;
        PersonLvl = PersonalLvl.PersonalLvl_0;
        persioninfo.name = string.IsNullOrEmpty(inputName) ? "赚钱小能手" : inputName;
        persioninfo.ResetZiChanInfo();


        // Creates all ten types, each with Lvl 1.
        for(ProduceType type=ProduceType.ProduceType_0;type<=ProduceType.ProduceType_9;type++)
        {
            ProduceInfo produceInfo = new ProduceInfo(type);
            produceInfo.Lvl = 1;
            produceInfoList.Add(produceInfo);
        }

        InitTargetInfoList();
    }

    /// <summary>
    /// Fills a new list with the goal entries; the caller's old list is not touched.
    /// </summary>
    public void GetTargetInfoList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();

        foreach (TargetInfo lvlInfo in targetInfoList)
        {
            list.Add(lvlInfo);
        }
    }


    /// <summary>
    /// Clamps only from above, so a level past the table returns the last goal.
    /// </summary>
    public TargetInfo GetTargetInfo(int lvl)
    {

        int maxlen = targetInfoList.Count;
        lvl = Math.Min(maxlen - 1, lvl);
        TargetInfo ret = targetInfoList[lvl];
        return ret;
    }

    /// <summary>
    /// Uses the goal at the index of the current level and needs enough money, enough reputation
    /// and every listed production at its level. Money is not deducted; instead MoneyAddRate
    /// multiplies it. At level 0 with 20000 money, 10 reputation and types 0-2 at level 2, the
    /// level rises and money becomes 60000. Once the level equals the table count, the method
    /// returns false on every call.
    /// </summary>
    public bool CheckPersonalUpGrade()
    {
        int level = (int)PersonLvl;
        int maxlen = targetInfoList.Count;
        if (maxlen<= level)
        {
            return false;
        }


        TargetInfo ret = targetInfoList[level];

        if (GetPersionMoney() < ret.needMoney)
        {
            return false;
        }

        if (PersonShengWang < ret.needsw)
        {
            return false;
        }

        foreach (KeyValuePair<ProduceType, int> itemData in ret.produceList)
        {
            ProduceType type = itemData.Key;
            int needlvl = itemData.Value;
            ProduceInfo info = GetProduceInfo(type);
            if (info == null || info.Lvl < needlvl)
            {
                return false;
            }
        }

        PersonUpLvl();
        BigInteger changev = MoneyAddRate(ret.addMoneyBuff);

        Debug.Log("升级啦");
        gameEventM.AddGameEvent(new GameUpgradeTips(ret.level, changev));
        return true;
    }

    /// <summary>
    /// Builds 13 goals for PersonalLvl_1 to PersonalLvl_13 in ascending order. The order must match
    /// the rule that the index equals the current level.
    /// </summary>
    private void InitTargetInfoList()
    {
        targetInfoList.Clear();

        {


            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_1;
            tmp.needMoney = new BigInteger("20000");
            tmp.produceList.Add(ProduceType.ProduceType_0, 2);
            tmp.produceList.Add(ProduceType.ProduceType_1, 2);
            tmp.produceList.Add(ProduceType.ProduceType_2, 2);
            tmp.needsw = 10;
            tmp.addMoneyBuff = 2;
            targetInfoList.Add(tmp);
        }


        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_2;
            tmp.needMoney = new BigInteger("100000");
            tmp.produceList.Add(ProduceType.ProduceType_1, 10);
            tmp.produceList.Add(ProduceType.ProduceType_2, 10);
            tmp.produceList.Add(ProduceType.ProduceType_3, 10);
            tmp.produceList.Add(ProduceType.ProduceType_4, 10);
            tmp.needsw = 100;
            tmp.addMoneyBuff = 2;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_3;
            tmp.needMoney = new BigInteger("2000000");
            tmp.produceList.Add(ProduceType.ProduceType_2, 25);
            tmp.produceList.Add(ProduceType.ProduceType_4, 25);
            tmp.produceList.Add(ProduceType.ProduceType_6, 25);
            tmp.needsw = 300;
            tmp.addMoneyBuff = 2;
            targetInfoList.Add(tmp);
        }

        {


            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_4;
            tmp.needMoney = new BigInteger("30000000");
            tmp.produceList.Add(ProduceType.ProduceType_2, 50);
            tmp.produceList.Add(ProduceType.ProduceType_3, 50);
            tmp.produceList.Add(ProduceType.ProduceType_4, 50);
            tmp.produceList.Add(ProduceType.ProduceType_5, 50);
            tmp.needsw = 800;
            tmp.addMoneyBuff = 2;
            targetInfoList.Add(tmp);
        }

        {



            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_5;
            tmp.needMoney = new BigInteger("800000000");
            tmp.produceList.Add(ProduceType.ProduceType_3, 80);
            tmp.produceList.Add(ProduceType.ProduceType_4, 80);
            tmp.produceList.Add(ProduceType.ProduceType_5, 80);
            tmp.produceList.Add(ProduceType.ProduceType_6, 80);
            tmp.needsw = 1500;
            tmp.addMoneyBuff = 3;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_6;
            tmp.needMoney = new BigInteger("88000000000");
            tmp.produceList.Add(ProduceType.ProduceType_4, 100);
            tmp.produceList.Add(ProduceType.ProduceType_5, 100);
            tmp.produceList.Add(ProduceType.ProduceType_6, 100);
            tmp.produceList.Add(ProduceType.ProduceType_7, 100);
            tmp.needsw = 2500;
            tmp.addMoneyBuff = 4;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_7;
            tmp.needMoney = new BigInteger("888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_4, 150);
            tmp.produceList.Add(ProduceType.ProduceType_5, 150);
            tmp.produceList.Add(ProduceType.ProduceType_6, 150);
            tmp.produceList.Add(ProduceType.ProduceType_7, 150);
            tmp.needsw = 4000;
            tmp.addMoneyBuff = 8;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_8;
            tmp.needMoney = new BigInteger("8888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_5, 180);
            tmp.produceList.Add(ProduceType.ProduceType_6, 180);
            tmp.produceList.Add(ProduceType.ProduceType_7, 180);
            tmp.produceList.Add(ProduceType.ProduceType_8, 180);
            tmp.needsw = 6000;
            tmp.addMoneyBuff = 9;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_9;
            tmp.needMoney = new BigInteger("88888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_2, 200);
            tmp.produceList.Add(ProduceType.ProduceType_3, 200);
            tmp.produceList.Add(ProduceType.ProduceType_4, 200);
            tmp.produceList.Add(ProduceType.ProduceType_5, 200);
            tmp.needsw = 9000;
            tmp.addMoneyBuff = 10;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_10;
            tmp.needMoney = new BigInteger("8888888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_6, 230);
            tmp.produceList.Add(ProduceType.ProduceType_7, 230);
            tmp.produceList.Add(ProduceType.ProduceType_8, 230);
            tmp.produceList.Add(ProduceType.ProduceType_9, 100);
            tmp.needsw = 12000;
            tmp.addMoneyBuff = 15;
            targetInfoList.Add(tmp);
        }

        {

            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_11;
            tmp.needMoney = new BigInteger("888888888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_2, 250);
            tmp.produceList.Add(ProduceType.ProduceType_3, 250);
            tmp.produceList.Add(ProduceType.ProduceType_4, 250);
            tmp.produceList.Add(ProduceType.ProduceType_9, 250);
            tmp.needsw = 17000;
            tmp.addMoneyBuff = 20;
            targetInfoList.Add(tmp);
        }

        {
            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_12;
            tmp.needMoney = new BigInteger("88888888888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_0, 280);
            tmp.produceList.Add(ProduceType.ProduceType_3, 280);
            tmp.produceList.Add(ProduceType.ProduceType_8, 280);
            tmp.produceList.Add(ProduceType.ProduceType_9, 280);
            tmp.needsw = 22000;
            tmp.addMoneyBuff = 25;
            targetInfoList.Add(tmp);
        }
        {
            TargetInfo tmp = new TargetInfo();
            tmp.level = PersonalLvl.PersonalLvl_13;
            tmp.needMoney = new BigInteger("8888888888888000000000");
            tmp.produceList.Add(ProduceType.ProduceType_6, 300);
            tmp.produceList.Add(ProduceType.ProduceType_7, 300);
            tmp.produceList.Add(ProduceType.ProduceType_8, 300);
            tmp.produceList.Add(ProduceType.ProduceType_9, 300);
            tmp.needsw = 30000;
            tmp.addMoneyBuff = 35;
            targetInfoList.Add(tmp);
        }
    }



    /// <summary>
    /// Fills a new list with the production entries in their stored order.
    /// </summary>
    public void GetProduceList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();

        foreach (ProduceInfo produceinfo in produceInfoList)
        {
            list.Add(produceinfo);
        }
    }

    /// <summary>
    /// Productions update first, so their earnings count before the upgrade check. At most one
    /// level is gained per call, then the timers and achievements advance.
    /// </summary>
    public void UpdateEvent(float dt)
    {
        int cou = produceInfoList.Count;
        for (int i = 0; i < cou; ++i)
        {
            var produce = produceInfoList[i];
            if (produce.IsOpen)
            {
                produce.UpdateEvent(dt);
            }
        }


        CheckPersonalUpGrade();

        UpdateDoubleJiaSuTime(dt);
        UpdateJiuHuiTime(dt);
        ChengJiuM.UpdateEvent(dt);
    }


    /// <summary>
    /// The same fixed path under Application.persistentDataPath is used by save, load and delete.
    /// </summary>
    private string GetFilePath()
    {

        string str = string.Format("{0}{1}{2}", Application.persistentDataPath, "/personalinfo2", ".xml");
        return str;
    }

#region offline

    private void UpdateDoubleJiaSuTime(float dt)
    {
        // Below the threshold the boost counts as finished and reads 0.
        if (persioninfo.doubleJiaSu < 0.001f)
        {
            persioninfo.doubleJiaSu = 0;
            return;
        }
        // Subtracts the elapsed time and clamps at 0, so a large replay dt simply ends the boost.
        persioninfo.doubleJiaSu -= dt;
        persioninfo.doubleJiaSu = Mathf.Max(persioninfo.doubleJiaSu, 0);
    }

    /// <summary>
    /// The reward is granted in the call where the countdown drops to 0.001 or below. The next call
    /// finds it under 0.001, sets it to 0 and returns early, so each countdown pays out once, using
    /// the level at expiry.
    /// </summary>
    private void UpdateJiuHuiTime(float dt)
    {
        if (persioninfo.jiuhuiTime < 0.001f)
        {
            persioninfo.jiuhuiTime = 0;
            return;
        }

  
        persioninfo.jiuhuiTime -= dt;
        persioninfo.jiuhuiTime = Mathf.Max(persioninfo.jiuhuiTime, 0);

        if(persioninfo.jiuhuiTime <= 0.001f)
        {
            int addsw = GetJiuHuiAddSw();
            SetLastTimeJiuSW(addsw);
            AddShengWang(addsw);
        }
    }


    /// <summary>
    /// Set to true only while OpenFile replays offline time; NewGame sets it to false.
    /// </summary>
    public bool IsGuaJiData { get; set;}


    // 读取文件
    public bool OpenFile()
    {
        // The goals and managers are rebuilt before reading, so the replay and later checks find
        // the goal table. When the file is missing the method returns false and leaves the record
        // as it is.
        ChengJiuM.InitInfo();
        GameEventM.InitInfo();
        InitTargetInfoList();
        string filePath = GetFilePath();


        if (File.Exists(filePath))
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities while
            // loading.
            doc.XmlResolver = null;

            doc.Load(filePath);
            XmlNode rootNode = doc.SelectSingleNode("kakaku");

            // The foreach below casts each child to XmlElement, so a comment or other non-element
            // child throws InvalidCastException.
            var nodeList = doc.SelectSingleNode("kakaku").ChildNodes;
            // Every attribute read in this block must be present: a missing one makes the indexer
            // return null and the load throws.
            PersonalName = rootNode.Attributes["name"].Value;
            string name2;
            
            // 敏感字过滤
            WordFilter.filter(PersonalName, out name2, 2, false, false, "*");
            
            // The filtered name replaces the one read from the file.
            PersonalName = name2;
            PersonLvl = (PersonalLvl)int.Parse(rootNode.Attributes["lvl"].Value);

            persioninfo.money = new BigInteger(rootNode.Attributes["money"].Value);
            PersonShengWang = int.Parse(rootNode.Attributes["sw"].Value);

            persioninfo.ResetZiChanInfo();
            persioninfo.carinfo = rootNode.Attributes["carinfo"].Value;
            persioninfo.shataninfo = rootNode.Attributes["shataninfo"].Value;

            //记录文件创建时间,算离线时间
            persioninfo.lastExitTime = Convert.ToDateTime(rootNode.Attributes["lt"].Value);
            // The saved double-speed time is capped at 18000 s again, just as during play.
            persioninfo.doubleJiaSu = float.Parse(rootNode.Attributes["dt"].Value);
            LimitJiaSuTime();
            persioninfo.jiuhuiTime = float.Parse(rootNode.Attributes["jt"].Value);
            persioninfo.lastTimeJiuHuisw = int.Parse(rootNode.Attributes["ljts"].Value);
            persioninfo.zhuanshi = Int32.Parse(rootNode.Attributes["zs"].Value);
            persioninfo.zs0 = Int32.Parse(rootNode.Attributes["zs0"].Value);
            persioninfo.zs1 = Int32.Parse(rootNode.Attributes["zs1"].Value);
            persioninfo.zs2 = Int32.Parse(rootNode.Attributes["zs2"].Value);
            persioninfo.isadsgj = Int32.Parse(rootNode.Attributes["gj"].Value);

            // The temporary flag mirrors the saved value at load.
            if(persioninfo.isadsgj == 1)
            {
                IsAdsGuaJi_Temp = true;
            }
            else
            {
                IsAdsGuaJi_Temp = false;
            }

            persioninfo.signinday = Int32.Parse(rootNode.Attributes["sign"].Value);
            // Only the producelist element is parsed; other children, such as tail, are just
            // logged. Without a producelist element, the production list keeps its earlier
            // contents.
            foreach (XmlElement item in nodeList)
            {
                if (item.Name == "producelist")
                {
                    OpenProduceList(item);
                }
                else
                {
                    Debug.Log("other node :" + item.Name);
                }                
            }
            
            // 离线时间计算
            TimeSpan timeSpan = Game.Instance.NetWorkTime.GetCurrentTime() - persioninfo.lastExitTime;
            // Seconds since the time stored at the last save, capped at 86400 (one day). A clock
            // earlier than the save gives 0 or less, so no replay runs and OffLineProfit is 0.
            int offLineTime = (int)(timeSpan.TotalSeconds);
            int MaxTime = 3600*24;
            offLineTime = Mathf.Min(MaxTime, offLineTime);
            
            BigInteger oldMoney = persioninfo.money;
            
            // Game.Instance.UpdateEvent is called once with the whole offline span as dt; 7200 s
            // away means one call with dt 7200. The flag lets other code tell replay from live
            // play.
            IsGuaJiData = true;

            if (0 < offLineTime)
            {
                Game.Instance.UpdateEvent(offLineTime);
            }

            string str = string.Format("cur:{0} ,,, last:{1} \n offlinetime:{2}",
                     Game.Instance.NetWorkTime.GetCurrentTime().ToString(),
                     persioninfo.lastExitTime.ToString(),
                     timeSpan.ToString());
            Debug.Log(str);
            IsGuaJiData = false;

            BigInteger newMoney = persioninfo.money;
            // The difference covers every money change during the replay, including any level-up
            // multipliers.
            BigInteger diffMoney = newMoney - oldMoney;

            OffLineTime = offLineTime;
            OffLineProfit = diffMoney;

            return true;
        }
        else
        {
            Debug.Log("File not exists");
        }

        return false;
    }

    /// <summary>
    /// Deletes only this save file; achievements are saved separately by ChengJiuManager.
    /// </summary>
    public void DeleteFile()
    {
        string filePath = GetFilePath();
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }


#endregion


    public void SaveChengJiu()
    {
        ChengJiuM.Save();
    }

    /// <summary>
    /// Writes the player file first, then the achievements.
    /// </summary>
    public void SaveGame()
    {
        SaveFile();
        SaveChengJiu();
    }

    /// <summary>
    /// The XML is built as text: the header opens the root element, then the production list and
    /// the tail, then the closing tag. The whole file is overwritten.
    /// </summary>
    public void SaveFile()
    {
        string filePath = GetFilePath();
        string fileHeader = SaveFileHeader();
        string produceInfos = SaveProduceInfo();
        string fileTail = SaveFileTail();

        Debug.Log("filePath = " + filePath);


        string savefile = string.Format("{0}\n{1}\n{2}\n</kakaku>", fileHeader, produceInfos, fileTail);

        File.WriteAllText(filePath, savefile);
    }

    /// <summary>
    /// Sums the per-second profit of open productions into a long; closed ones add nothing.
    /// </summary>
    public long GetPerSecondProfit()
    {
        long total = 0;
        int cou = produceInfoList.Count;
        for (int i = 0; i < cou; ++i)
        {
            var produce = produceInfoList[i];
            if (produce.IsOpen)
            {
                total += produce.GetPerSecondsProfit();
            }            
        }

        return total;
    }

    private string SaveProduceInfo()
    {
        int cou = produceInfoList.Count;
        string produceStrs = string.Empty;
        for (int i = 0; i < cou; ++i)
        {
            var produce = produceInfoList[i];
            // Only opened productions are written. OpenProduceList recreates the unopened ones on
            // load.
            if (produce.IsOpen)
            {
                string perProduceStr = produce.Save();
                // Each production is appended after a newline, so the result starts with one.
                produceStrs = string.Format("{0}\n{1}", produceStrs, perProduceStr);
            }
        }

        string produceliststr = string.Format("<producelist>{0}\n</producelist>", produceStrs);
        return produceliststr;
    }

    /// <summary>
    /// Rebuilds all ten types fresh; each saved element then loads into the slot named by its type
    /// attribute. A type outside 0 to 9 throws. Types missing from the file stay as new ProduceInfo
    /// objects, without the Lvl 1 NewGame gives.
    /// </summary>
    private void OpenProduceList(XmlElement elm)
    {
        produceInfoList.Clear();
        for (ProduceType type = ProduceType.ProduceType_0; type <= ProduceType.ProduceType_9; type++)
        {
            ProduceInfo produceInfo = new ProduceInfo(type);
            produceInfoList.Add(produceInfo);
        }


        XmlNodeList nodeList = elm.ChildNodes; //获取zlevelNode节点下的所有直接子节点

        foreach (XmlElement itemXmlElm in nodeList)
        {
            ProduceType type = (ProduceType)int.Parse(itemXmlElm.GetAttribute("type"));
            produceInfoList[(int)type].Open(itemXmlElm);
        }
    }

    private string SaveFileHeader()
    {
        // Only the name is escaped; the other values go in as they are. lt gets the current
        // network time, which OpenFile later reads as the last exit time. The date and the floats
        // use current-culture formatting, and OpenFile parses them with current-culture parsers.
        // The attribute names must match the ones OpenFile reads.
        string str = string.Format("<kakaku  官方QQ群=\"{0}\" 郑重声明=\"为了避免存档失效，请勿随意修改存档\" name=\"{1}\" " +
            "lvl=\"{2}\" money=\"{3}\" sw=\"{4}\" " +
            "carinfo=\"{5}\" shataninfo=\"{6}\" " +
            "lt=\"{7}\" dt=\"{8}\" jt=\"{9}\" ljts=\"{10}\" zs=\"{11}\" zs0=\"{12}\" zs1=\"{13}\" zs2=\"{14}\" gj=\"{15}\" sign=\"{16}\">",
            GlobaleData.GetQQString(), System.Security.SecurityElement.Escape(GetPersonName2()),
            (int)PersonLvl, GetPersionMoney().ToString(), PersonShengWang, 
            persioninfo.carinfo, persioninfo.shataninfo,
            Game.Instance.NetWorkTime.GetCurrentTime().ToString(), 
            persioninfo.doubleJiaSu, 
            persioninfo.jiuhuiTime,
            persioninfo.lastTimeJiuHuisw, 
            persioninfo.zhuanshi,
            persioninfo.zs0,
            persioninfo.zs1,
            persioninfo.zs2,
            persioninfo.isadsgj,
            persioninfo.signinday
            );

        return str;
    }

    private string SaveFileTail()
    {
        // Self-closing element that OpenFile skips with a log line.
        string str = string.Format("<tail/>");
        return str;
    }


}

/// <summary>
/// Base type for list rows; goals and productions are passed to lists of this type. By default
/// GetName returns "XXX" and the update methods do nothing until a subclass overrides them.
/// </summary>
public class CellDataInfo     
{  
    public CellDataInfo()  
    {  
          
    }  

    /// <summary>
    /// Static shortcut for subclasses to the game's shared GameDataManager.
    /// </summary>
    public static GameDataManager GameDataManager
    {
        get
        {
            return Game.GameDataManager;
        }
    }

    public virtual string GetName()
    {
        return "XXX";
    }

    public virtual void DailySettlement()
    {
     
    }

    public virtual void UpdateEvent(float dt)
    {

    }
}  
