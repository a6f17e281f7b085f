/*
 * Describes a goal: a level, an int per ProduceType, the money and reputation it needs, and a
 * money buff. GetTargetName formats it; for example, level 3 gives "Lv.3 " followed by
 * LgManager.GetPeoChengHao(3).
 */
using BigInteger2;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 目标
/// </summary>
public class TargetInfo : CellDataInfo
{
    public PersonalLvl level = PersonalLvl.PersonalLvl_0;
    public Dictionary<ProduceType, int> produceList = new Dictionary<ProduceType, int>();
    public BigInteger needMoney;
    public int needsw = 0;
    public int addMoneyBuff = 0;

    public string GetTargetName()
    {
        string res = string.Format("Lv.{0} {1}",(int)level,LgManager.GetPeoChengHao((int)level));
        return res;
    }
}
