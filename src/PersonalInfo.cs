/*
 * Holds the player's profile as public fields: name, level, reputation, currencies, timers, a
 * BigInteger money balance and two asset strings. ResetZiChanInfo restores both asset strings to
 * the shared default they start with. lastExitTime starts at DateTime.MinValue.
 */
using System;
using UnityEngine;

/// <summary>
/// 个人信息
/// </summary>
public class PersonalInfo
{
    public string name;
    public PersonalLvl personalLvl = PersonalLvl.PersonalLvl_0;
    public int shengwang = 0; //声望
    public float doubleJiaSu = 0; //免费双倍加速时间(秒)
    public int zhuanshi = 0;
    public int zs0 = 0;
    public int zs1 = 0;
    public int zs2 = 0;
    public float jiuhuiTime = 0;
    public int lastTimeJiuHuisw = 0;
    public int isadsgj = 0;
    public int signinday = 0;

    public BigInteger2.BigInteger money = new BigInteger2.BigInteger();
    public string carinfo = modestr;
    public string shataninfo = modestr;
    public DateTime lastExitTime = DateTime.MinValue;

    public void ResetZiChanInfo()
    {
        carinfo = modestr;
        shataninfo = modestr;
    }

    static string modestr = "00000000000000000000";
}
