/*
 * Holds one income-producing business of a given ProduceType, with a level, an open flag and two
 * timers. UpdateEvent advances the profit timer and pays through ProfitEvent once per completed
 * GetProfitCD cycle. It also counts down the upgrade timer started by BeginUpgrade and raises Lvl
 * when that timer reaches zero. Cycle pay, cycle length, upgrade cost, upgrade duration and unlock
 * price are all derived from the level and type-specific constants. Save and Open round-trip the
 * flag, the timers and the level as attributes of a produce element.
 */
using BigInteger2;
using UnityEngine;
using System.Xml;

//资产 协议书
public class ProduceInfo : CellDataInfo
{
    /// <summary>
    /// Set only by the constructor. Open does not read it back, so the instance must be built with
    /// the right type before loading.
    /// </summary>
    private ProduceType produceType;
    
    /// <summary>
    /// Time accumulated toward the next payout, with double-speed time counted twice. After each
    /// payout it keeps only the remainder under one cycle.
    /// </summary>
    private float profittime = 0; //收益时间
    /// <summary>
    /// Time left on an upgrade in progress; 0 means no upgrade is running.
    /// </summary>
    private float upgradetime = 0; //升级时间

    /// <summary>
    /// A new business starts closed, at level 1, with both timers empty.
    /// </summary>
    public ProduceInfo(ProduceType type)
    {
        produceType = type;
        IsOpen = false;
        Lvl = 1;
        profittime = 0;
        upgradetime = 0;
    }

    public int Lvl
    {
        set;get;
    }

    public bool IsOpen
    {
        set;get;
    }


    public override string GetName()
    {
        return LgManager.GetProduceName(produceType);
    }
    
    /// <summary>
    /// Estimates income per second: cycle pay with both bonus rates added together, divided by the
    /// cycle length clamped to at least 1. For example, pay 100 with rates 0.5 and 1 gives 250, and
    /// over a cycle of 10 that is 25 per second.
    /// </summary>
    public long GetPerSecondsProfit()
    {
        long money = GetProfitMoney_int(Lvl);
        float shengwangaddrate = GameDataManager.GetSWAddProfitRate(); //声望加成
        float zhuanshiswaddrate = GameDataManager.GetZhuanShiBuffRate(); //转世声望加成
        money = (long)(money + money * (shengwangaddrate + zhuanshiswaddrate));
        float timecd = GetProfitCD(Lvl);
        timecd = Mathf.Max(1,timecd);
        return (long)(money/timecd);
    }
    
    /// <summary>
    /// Any type not listed falls back to the ProduceType_0 icon.
    /// </summary>
    public string GetIconFile()
    {
        switch(produceType)
        {
            case ProduceType.ProduceType_0:
                return "produce/dangao";
            case ProduceType.ProduceType_1:
                return "produce/chaoshi";
            case ProduceType.ProduceType_2:
                return "produce/fuzhuang";
            case ProduceType.ProduceType_3:
                return "produce/game";
            case ProduceType.ProduceType_4:
                return "produce/hotel";
            case ProduceType.ProduceType_5:
                return "produce/yiyuan";
            case ProduceType.ProduceType_6:
                return "produce/xuexiao";
            case ProduceType.ProduceType_7:
                return "produce/paoche";
            case ProduceType.ProduceType_8:
                return "produce/meikuang";
            case ProduceType.ProduceType_9:
                return "produce/shiyou";
        }
        return "produce/dangao";
    }
    
    public ProduceType GetProduceType()
    {
        return produceType;
    }
    
    /// <summary>
    /// Starts the countdown at the upgrade duration scaled by timerate, truncated and at least 1.
    /// For example, 40 with rate 0.5 gives 20, and rate 0 gives 1. No money is taken here.
    /// </summary>
    public void BeginUpgrade(float timerate)
    {
        int time = GetUpGradeCD();
        time = (int) (timerate*time);
        time = Mathf.Max(1,time);
        upgradetime = time;
    }

    public float GetUpgradeTime()
    {
        return upgradetime;
    }

    /// <summary>
    /// The small tolerance means the 0 that UpdateUpgradeTime clamps to counts as finished.
    /// </summary>
    public bool IsUpgradeFinish()
    {
        return upgradetime < 0.01f;
    }

    /// <summary>
    /// Only the part of dt covered by the remaining double-speed time counts twice. For example, dt
    /// 3 with 2 left adds 2*2 + 1 = 5. With none left, speednum stays 1, leftjiasu is 0 and the
    /// full dt is added.
    /// </summary>
    public void UpdateProfitTime(float dt)
    {
        int left = GameDataManager.GetDoubleJiaSuTime();
        int speednum = 1;
		if(0<left)
		{
			speednum = 2;
		}
		float leftjiasu = Mathf.Min(dt,left);
		
		float leftdt = dt - left;
		leftdt = Mathf.Max(0,leftdt);
		profittime += (leftjiasu*speednum + leftdt); 
        int cd = GetProfitCD();
        // All whole cycles are paid in one ProfitEvent call and their time is removed, so a long
        // dt can pay several cycles. GetProfitCD returns at least 3, so the divisor is never zero.
        int num = (int) (profittime / cd);
        if(0 < num)
        {
            ProfitEvent(num);
            profittime = profittime - num*cd;
        }
    }

    public void UpdateUpgradeTime(float dt)
    {
        // Does nothing when no upgrade is running, so Lvl only rises after BeginUpgrade.
        if(upgradetime < 0.001f)
        {
            return;
        }
        upgradetime -= dt;
        
        // Crossing zero raises the level by exactly one and discards any overshoot.
        if(upgradetime <= 0.0f)
        {
            upgradetime =0.0f;
            Lvl++;
        }
    }

    public float GetProfitTime()
    {
        return profittime;
    }

    /// <summary>
    /// Pays n cycles at the current level plus both bonuses, summed in long arithmetic.
    /// </summary>
    private void ProfitEvent(int n)
    {
        if(0 < n)
        {
            long money = GetProfitMoney_int(Lvl);
            money *= n;
            float shengwangaddrate = GameDataManager.GetSWAddProfitRate(); //声望加成
            // The reputation bonus is a float rate times money, truncated, while the zhuanshi rate
            // is an integer multiplier. For example, 3 cycles of 100 with rates 0.2 and 1 give 300
            // + 60 + 300 = 660.
            long addsw = (long)(money * shengwangaddrate);
            int zhuanshiswaddrate = GameDataManager.GetZhuanShiBuffRate(); //转世声望加成
            long addzhuanshisw = money * zhuanshiswaddrate;
            long addsw1 = addsw + addzhuanshisw;
            long profitmoney = money + addsw1;
            
            // In this GuaJi case without ads, the total is cut to gjnum1 percent using integer
            // division; for example, 50 turns 660 into 330.
            if(GameDataManager.IsGuaJiData  == true && GameDataManager.IsAdsGuaJi()==false)
			{
				int gjnum1= 0;
				int gjnum2 = 0;
				GlobaleData.GetGuaJiRate(ref gjnum1, ref gjnum2);
				profitmoney = profitmoney * gjnum1 / 100;
			}
            
            
            GameDataManager.AddMoney(profitmoney);
        }
    }



    /// <summary>
    /// Profit runs before the upgrade step, so the frame in which an upgrade completes still pays
    /// at the old level.
    /// </summary>
    public override void UpdateEvent(float dt)
    {
        UpdateProfitTime(dt);
        UpdateUpgradeTime(dt);
    }

    public BigInteger GetUpGradeCostInfo(ref int time)
    {
        // Reports the unscaled duration from GetUpGradeCD, not the timerate-scaled one that
        // BeginUpgrade uses.
        time = GetUpGradeCD();
        BigInteger num = GetUpGradeMoney();
        return num;
    }

    //现在升级到templvl 后面再升级1级的金钱
    public int GetProfitMoney_int(int templvl)
    {
        // Types not listed use 5 for both bounds.
        int min = 5;
        int max = 5;
        switch(produceType)
        {
            case ProduceType.ProduceType_0:
            {
                min = 5;
                max = 20;
            }
                break;
            case ProduceType.ProduceType_1:
            {
                min = 15;
                max = 35;
            }
                break;
            case ProduceType.ProduceType_2:
            {
                min = 50;
                max = 100;
            }
                break;
            case ProduceType.ProduceType_3:
            {
                min = 100;
                max = 700;
            }
                break;
            case ProduceType.ProduceType_4:
            {
                min = 375;
                max = 900;
            }
                break;
            case ProduceType.ProduceType_5:
            {
                min = 500;
                max = 1000;
            }
                break;
            case ProduceType.ProduceType_6:
            {
                min = 500;
                max = 1200;
            }
                break;
            case ProduceType.ProduceType_7:
            {
                min = 600;
                max = 1500;
            }
                break;
            case ProduceType.ProduceType_8:
            {
                min = 810;
                max = 2000;
            }
                break;
            case ProduceType.ProduceType_9:
            {
                min = 1555;
                max = 2800;
            }
                break;
        }

        int endmax = min + max;
        // The level is capped at 1000. The values passed on are 1, 2, min, min+max and the level;
        // for example, ProduceType_0 passes 5 and 25.
        templvl = Mathf.Min(1000,templvl);
        int num = (int) GlobaleData.LinearFunc(1, 2,min,endmax,templvl);
        return num;
    }

    //单次金钱,真是的应该除以时间
    public int GetProfitMoney()
    {
        int money = GetProfitMoney_int(Lvl);
        return money;
    }
    
    public int GetProfitCD(int templvl)
    {
        int max = 20;
        int min = 1;
        switch(produceType)
        {
            case ProduceType.ProduceType_0:
            {
                max = 10;
                min = 1; //卖蛋糕
            }
                break;
            case ProduceType.ProduceType_1:
            {
                max = 14;
                min =1; //卖食物
            }
                break;
            case ProduceType.ProduceType_2:
            {
                max = 18;
                min = 1; //卖衣服
            }
                break;
            case ProduceType.ProduceType_3:
            {
                max = 22;
                min = 1; //玩游戏
            }
                break;
            case ProduceType.ProduceType_4:
            {
                max = 26;
                min = 1; //开酒店
            }
                break;
            case ProduceType.ProduceType_5:
            {
                max = 30;
                min = 1; //开医院
            }
                break;
            case ProduceType.ProduceType_6:
            {
                max = 34;
                min = 1; //开学校
            }
                break;
            case ProduceType.ProduceType_7:
            {
                max = 38;
                min = 1; //卖汽车
            }
                break;
            case ProduceType.ProduceType_8:
            {
                max = 40;
                min = 1; //卖煤矿
            }
                break;
            case ProduceType.ProduceType_9:
            {
                max = 46;
                min = 1;//卖石油
            }
                break;
        }

        int num = 1;
        int endmin = max - min;
        // Integer division: for example, 10 / 3 = 3 for ProduceType_0, so that type's cycle never
        // drops below 3.
        int maxmin =  max / 3;
		// Levels up to 4 are passed directly. Above that, the input grows by one every 13 levels.
		// For example, level 12 gives 4 + 0 = 4, the same as level 4, and level 30 gives 4 + 2 =
		// 6.
		if(templvl<=4)
		{
			num = (int)GlobaleData.LinearFunc(1,2,max,endmin,templvl);		
		}
		else
		{
			
			int temp = 4 + (templvl / 13);
			num = (int)GlobaleData.LinearFunc(1,2,max,endmin,temp);
		}
		
        num = Mathf.Max(maxmin,num); //不能比最大时间 的1/3短
        return num;
    }
    
    public int GetProfitCD()
    {
        int cd = GetProfitCD(Lvl);
        return cd;
    }

    //1级到2级升级所需的金钱
    public BigInteger GetUpGradeMoney()
    {
        //接下来2级收益1/3  3级及后的收益1/4
        int tempvalue1 = Lvl / 3 + 1;
        // Multipliers for the current-level and next-level pay. For example, Lvl 6 gives 6/3+1 = 3
        // and 6/4+2 = 3. Above level 10 they grow faster; Lvl 12 gives 12/2+2 = 8 and 12/3+3 = 7.
        int tempvalue2 = Lvl / 4 + 2;
        if(Lvl > 10)
        {
            //接下来的 2级收益1/2  3级及后的收益1/3
            tempvalue1 = Lvl / 2 + 2;
            tempvalue2 = Lvl / 3 + 3;
        }

        // The cost is a number of cycles at this level plus a number at the next level, scaled by
        // 0.76; the products and the sum are taken in long so they do not overflow at high levels.
        long profit1 = (long)GetProfitMoney_int(Lvl) * tempvalue1;
        long profit2 = (long)GetProfitMoney_int(Lvl + 1) * tempvalue2;
        // For example, pay of 100 now and 110 at the next level, with multipliers 3 and 3, gives
        // (300 + 330) * 0.76 = 478.8, truncated to 478.
        long  totalmoney =(long)(( profit1+ profit2)*0.76f);
        BigInteger num = new BigInteger(totalmoney);
        return num;
    }
    
    //1级到2级所需要的时间
    public int GetUpGradeCD()
    {
        // The base times always come from levels 1 and 2, whatever Lvl is. Lvl only picks the band
        // and is the last argument to GlobaleData.LinearFunc.
        int time1 = GetProfitCD(1);
        int time2 = GetProfitCD(2);
        int templen = Mathf.Abs(time2 - time1);
        // The gap is at least 2, so in every band maxtime exceeds mintime.
        templen = Mathf.Max(templen,2);
        int mintime = (time1 + 35);
        int maxtime = mintime + 50*templen;
        // Higher level bands use a larger offset and span. For example, Lvl 30 uses time1 + 15 and
        // a span of 5 times the gap.
        if(Lvl<=5)
        {
            mintime = (time1 + 5);
            maxtime = mintime + 3 *templen;
        }
        else if(Lvl<= 20)
        {
            mintime = (time1 + 10);
            maxtime = mintime + 4 *templen;
        }
        else if(Lvl<= 50)
        {
            mintime = (time1 + 15);
            maxtime = mintime + 5 *templen;
        }
        else if(Lvl<= 100)
        {
            mintime = (time1 + 20);
            maxtime = mintime + 9 *templen;
        }
        else if(Lvl<= 200)
        {
            mintime = (time1 + 26);
            maxtime = mintime + 14 *templen;
        }
        else
        {
            mintime = (time1 + 32);
            maxtime = mintime + 18 *templen;
        }
        
        int num = (int) GlobaleData.LinearFunc(1, 2,mintime, maxtime,Lvl);
        return num;
    }

    //解锁需要的钱
    public BigInteger GetUnLockMoney()
    {
        // The unlock price is level-2 pay times a per-type multiplier, with 10 for types not
        // listed. The product is taken in int before the BigInteger is built.
        int num = GetProfitMoney_int(2);
        int mul = 10;
        switch(produceType)
        {
            case ProduceType.ProduceType_0:
                mul = 50;
                break;
            case ProduceType.ProduceType_1:
                mul = 80;
                break;
            case ProduceType.ProduceType_2:
                mul = 90;
                break;
            case ProduceType.ProduceType_3:
                mul = 120;
                break;
            case ProduceType.ProduceType_4:
                mul = 212;
                break;
            case ProduceType.ProduceType_5:
                mul = 412;
                break;
            case ProduceType.ProduceType_6:
                mul = 872;
                break;
            case ProduceType.ProduceType_7:
                mul = 1901;
                break;
            case ProduceType.ProduceType_8:
                mul = 3777;
                break;
            case ProduceType.ProduceType_9:
                mul = 5555;
                break;
        }
        return new BigInteger(num*mul);
    }
    
    public void UnLockEvent()
    {
        // Deducts the full unlock price with DeductMoney2, then marks the business open.
        BigInteger needmoney = GetUnLockMoney();
        GameDataManager.DeductMoney2(needmoney);
        IsOpen = true;
    }
    
    
    public string Save()
    {
         // Both timers are written as floats, so a partial cycle and a running upgrade resume
         // where they stopped.
         string res = string.Format("<produce type=\"{0}\" isopen=\"{1}\" pt=\"{2}\" ut=\"{3}\" lvl=\"{4}\"></produce>",
        ((int)GetProduceType()),IsOpen==true?1:0,profittime,upgradetime,Lvl);
        return res;
    }
    
    public void Open(XmlElement elm)
    {
        // Each attribute goes through int.Parse or float.Parse, which throw if the attribute is
        // missing or malformed.
        IsOpen = (int.Parse(elm.GetAttribute("isopen"))==1);
        profittime = float.Parse(elm.GetAttribute("pt"));
        upgradetime = float.Parse(elm.GetAttribute("ut"));
        Lvl = int.Parse(elm.GetAttribute("lvl"));
    }
}
