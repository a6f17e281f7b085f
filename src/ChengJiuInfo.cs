/*
 * Models one achievement, whose ChengJiuType decides everything else: its display name and
 * description, the progress counter and threshold read by GetCurValue, and the reward from
 * GetRewardInfo. CheckUpdate compares the counter with the threshold and latches IsFinish.
 * GetReward then sets IsGet and credits the reward through GameDataManager. GetCurValue also
 * stores the threshold in MaxValue, so MaxValue only holds a real threshold after GetCurValue,
 * GetDes or CheckUpdate has run. Save writes finished achievements as a chengjiu element, and Open
 * restores the claim flag from such an element.
 */
using UnityEngine;
using BigInteger2;
using UnityEngine.UI;
using System.Xml;

//成就数据
public class ChengJiuInfo : CellDataInfo
{
    public int desId;
	
	public ChengJiuInfo()
	{
		
	}
	
	/// <summary>
	/// Selects every branch below. A value outside all switch cases gets the default 10000 money
	/// reward, a progress of 0 and the unformatted name.
	/// </summary>
	public ChengJiuType ChengJiuType
	{
		set;get;
	}
	
	public override string GetName()
	{
		// The personal-level tiers format with the level name one above the cast, so PersonalLvl_1
		// (cast 0) shows level 1's name.
		if(ChengJiuType.ChengJiuType_PersonalLvl_1<= ChengJiuType && ChengJiuType<=ChengJiuType.ChengJiuType_PersonalLvl_13)
		{
			return string.Format(LgManager.GetChengJiuName(ChengJiuType),LgManager.GetPersonalLvlStr2((int)ChengJiuType+1));
		}
		else if( ChengJiuType.ChengJiuType_playads_0<= ChengJiuType && ChengJiuType<=ChengJiuType.ChengJiuType_playads_6)
		{
			return LgManager.GetChengJiuName(ChengJiuType);
		}
		else if( ChengJiuType.ChengJiuType_sw_0<= ChengJiuType && ChengJiuType<=ChengJiuType.ChengJiuType_sw_4)
		{
			// The reputation tiers pass a zero-based tier index into the format string, e.g. sw_2
			// formats with 2; the range checks must track the enum ordering.
			return string.Format(LgManager.GetChengJiuName(ChengJiuType),ChengJiuType-ChengJiuType.ChengJiuType_sw_0);
		}
		else if(ChengJiuType.ChengJiuType_editname_0<=ChengJiuType && ChengJiuType<=ChengJiuType.ChengJiuType_editname_4)
		{
			// Edit-name tiers are formatted the same way, with their zero-based tier index; for
			// example, editname_3 formats with 3.
			return string.Format(LgManager.GetChengJiuName(ChengJiuType),ChengJiuType-ChengJiuType.ChengJiuType_editname_0);
		}
		// The ad tiers and anything after editname_4 use the name text unformatted.
		return LgManager.GetChengJiuName(ChengJiuType);
	}
	
	
	/// <summary>
	/// Builds the description text. Personal-level tiers insert the level name, as GetName does.
	/// Every other type inserts its threshold from GetCurValue; for example, playads_3 formats with
	/// 512 and sw_4 with 20000.
	/// </summary>
	public string GetDes()
	{
		long curvalue = 0;
		long maxvalue = 100;
		// This call is needed for maxvalue, which always replaces the 100 set above. As a side
		// effect it also refreshes MaxValue.
		GetCurValue(ref curvalue,ref maxvalue);
		if(ChengJiuType.ChengJiuType_PersonalLvl_1<= ChengJiuType && ChengJiuType<=ChengJiuType.ChengJiuType_PersonalLvl_13)
		{
			return string.Format(LgManager.GetChengJiuDes(ChengJiuType),LgManager.GetPersonalLvlStr2((int)ChengJiuType+1));
		}
		else
		{
			return string.Format(LgManager.GetChengJiuDes(ChengJiuType),maxvalue);
		}
	}
	
	/// <summary>
	/// CheckUpdate latches this once the counter reaches its threshold. Nothing in this class sets
	/// it back to false.
	/// </summary>
	public bool IsFinish
	{
		set;get;
	}
	
	/// <summary>
	/// Whether the reward has been claimed. GetReward sets it, and Open restores it.
	/// </summary>
	public bool IsGet
	{
		set;get;
	}
	
	/// <summary>
	/// Threshold for the current type. Only GetCurValue writes it, so it stays 0 until that method
	/// first runs.
	/// </summary>
	public long MaxValue
	{
		private set;get;
	}
	
	/// <summary>
	/// Marks the reward as claimed, then credits it by type. Money goes to AddMoney as is, while
	/// time and zhuanshi amounts are cast to int before they are passed on. Any other reward type
	/// only sets the flag.
	/// </summary>
	public void GetReward()
	{
		IsGet = true;
		RewardInfo _info = GetRewardInfo();
		
		if(_info.type == RewardType.RewardType_money)
		{
			GameDataManager.AddMoney(_info.rewardvalue);
		}
		else if(_info.type == RewardType.RewardType_time)
		{
			GameDataManager.AddDoubleJiaSuTimeEvent((int)_info.rewardvalue);
		}
		else if(_info.type == RewardType.RewardType_zhuanshi)
		{
			GameDataManager.AddZhunShi((int)_info.rewardvalue);
		}
	}
	
	/// <summary>
	/// Returns an empty string for an unfinished achievement, so only finished ones are written.
	/// The type is stored as its integer enum value and isGet as 1 or 0.
	/// </summary>
	public string Save()
	{
		string res = string.Empty;
		if(IsFinish==true)
		{
		    res = string.Format("<chengjiu type=\"{0}\" isGet=\"{1}\"/>"
		        ,(int)ChengJiuType,IsGet==true?1:0);
		}
		return res;
	}
	
	public void Open(XmlElement elm)
	{
		// Only isGet is read here, with 1 meaning claimed. int.Parse throws if the attribute is
		// missing or is not an integer.
		IsGet = int.Parse(elm.GetAttribute("isGet")) == 1;
	}
	
	/// <summary>
	/// Formats the reward from GetRewardInfo for display. Money goes through
	/// GlobaleData.MoneySplit. Time gets LgManager text 276 in front of GlobaleData.TimeToStr.
	/// Zhuanshi gets text 294 in front of the raw amount. Any other type yields an empty string.
	/// </summary>
	public string GetRewardStr()
	{
		string res = string.Empty;
       
        RewardInfo _info = GetRewardInfo();
		if(_info.type == RewardType.RewardType_money)
		{
			res = string.Format("{0}",GlobaleData.MoneySplit(_info.rewardvalue.ToString()));
		}
		else if(_info.type == RewardType.RewardType_time)
		{
			res = string.Format("{0} {1}",LgManager.GetLgById(276),GlobaleData.TimeToStr((int)_info.rewardvalue));
		}
		else if(_info.type == RewardType.RewardType_zhuanshi)
		{
			res = string.Format("{0} {1}",LgManager.GetLgById(294),_info.rewardvalue);
		}
		return res;
	}
	
	/// <summary>
	/// Maps each type to a fixed amount and reward type. The defaults set first, 10000 money, apply
	/// to any type not listed. Time amounts are written as minutes times 60; for example, 10*60
	/// gives 600.
	/// </summary>
	public RewardInfo GetRewardInfo()
	{
		RewardInfo _info = new RewardInfo();
		_info.rewardvalue = 10000;
		_info.type = RewardType.RewardType_money;
		switch(ChengJiuType)
		{
			case ChengJiuType.ChengJiuType_PersonalLvl_1:
			{
				_info.rewardvalue = 1000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_2:
			{
				_info.rewardvalue = 2*10000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_3:
			{
				_info.rewardvalue = 10*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_4:
			{
				_info.rewardvalue = 20*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_5:
			{
				_info.rewardvalue = 30*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_6:
			{
				_info.rewardvalue = 50*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_7:
			{
				_info.rewardvalue = 60*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_8:
			{
				// From PersonalLvl_8 onward, the personal tiers pay zhuanshi instead of time.
				_info.rewardvalue = 10;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_9:
			{
				_info.rewardvalue = 20;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_10:
			{
				_info.rewardvalue = 30;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_11:
			{
				_info.rewardvalue = 50;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_12:
			{
				_info.rewardvalue = 100;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_13:
			{
				_info.rewardvalue = 500;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
            case ChengJiuType.ChengJiuType_playads_0:
            {
                _info.rewardvalue = 1;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_1:
            {
                _info.rewardvalue = 5;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_2:
            {
                _info.rewardvalue = 10;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_3:
            {
                _info.rewardvalue = 20;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_4:
            {
                _info.rewardvalue = 100;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_5:
            {
                _info.rewardvalue = 300;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_6:
            {
                _info.rewardvalue = 600;
                _info.type = RewardType.RewardType_zhuanshi;
            }
                break;
			// Reputation tiers pay money, rising from 100000 at sw_0 to 55000000 at sw_4.
			case ChengJiuType.ChengJiuType_sw_0:
			{
				_info.rewardvalue = 100000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_1:
			{
				_info.rewardvalue = 500000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_2:
			{
				_info.rewardvalue = 900000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_3:
			{
				_info.rewardvalue = 5500000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_4:
			{
				_info.rewardvalue = 55000000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_0:
			{
				_info.rewardvalue = 5*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_1:
			{
				_info.rewardvalue = 15*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_2:
			{
				_info.rewardvalue = 30*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_3:
			{
				_info.rewardvalue = 50*60;
				_info.type = RewardType.RewardType_time;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_4:
			{
				_info.rewardvalue = 8880000000;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_car:
			{
				_info.rewardvalue = 888888888;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_shatan:
			{
				_info.rewardvalue = 88888888888;
				_info.type = RewardType.RewardType_money;
			}
				break;
			case ChengJiuType.ChengJiuType_all:
			{
				_info.rewardvalue = 1000;
				_info.type = RewardType.RewardType_zhuanshi;
			}
				break;
		}
		return _info;
	}
	
	
	/// <summary>
	/// Reads the live counter for the type and sets MaxValue to its threshold, then copies both
	/// into the ref parameters. The incoming values are ignored, so a caller's starting max of 100
	/// is always overwritten. A type that is not in the switch reports a cur of 0 and whatever
	/// MaxValue already holds.
	/// </summary>
	public void GetCurValue(ref long cur,ref long max)
	{
		long curvalue = 0;
		switch(ChengJiuType)
		{
			case ChengJiuType.ChengJiuType_PersonalLvl_1:
			{
				// Personal tiers compare the level's integer enum value with the tier number. For
				// example, PersonalLvl_5 is met once (int)PersonLvl is 5 or more.
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 1;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_2:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 2;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_3:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 3;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_4:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 4;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_5:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 5;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_6:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 6;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_7:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 7;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_8:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 8;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_9:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 9;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_10:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 10;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_11:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 11;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_12:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 12;
			}
				break;
			case ChengJiuType.ChengJiuType_PersonalLvl_13:
			{
				curvalue = (int)GameDataManager.PersonLvl;
				MaxValue = 13;
			}
				break;
            case ChengJiuType.ChengJiuType_playads_0:
            {
                // All ad tiers share one watch count and differ only in threshold, so one rise in
                // the count can complete several tiers at once.
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 5;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_1:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 10;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_2:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 100;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_3:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 512;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_4:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 666;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_5:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 888;
            }
                break;
            case ChengJiuType.ChengJiuType_playads_6:
            {
                curvalue = GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 1314;
            }
                break;
			case ChengJiuType.ChengJiuType_sw_0:
			{
				// Reputation tiers compare GameDataManager.PersonShengWang against thresholds from
				// 100 to 20000.
				curvalue = GameDataManager.PersonShengWang;
				MaxValue = 100;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_1:
			{
				curvalue = GameDataManager.PersonShengWang;
				MaxValue = 500;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_2:
			{
				curvalue = GameDataManager.PersonShengWang;
				MaxValue = 1000;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_3:
			{
				curvalue =GameDataManager.PersonShengWang;
				MaxValue = 5000;
			}
				break;
			case ChengJiuType.ChengJiuType_sw_4:
			{
				curvalue = GameDataManager.PersonShengWang;
				MaxValue = 20000;
			}
				break;
			
			case ChengJiuType.ChengJiuType_editname_0:
			{
				// All edit-name tiers share the single count from GetEditNameCount.
				curvalue = GameDataManager.ChengJiuM.GetEditNameCount();
				MaxValue = 5;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_1:
			{
				curvalue = GameDataManager.ChengJiuM.GetEditNameCount();
				MaxValue = 15;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_2:
			{
				curvalue = GameDataManager.ChengJiuM.GetEditNameCount();
				MaxValue = 50;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_3:
			{
				curvalue = GameDataManager.ChengJiuM.GetEditNameCount();
				MaxValue = 100;
			}
				break;
			case ChengJiuType.ChengJiuType_editname_4:
			{
				curvalue = GameDataManager.ChengJiuM.GetEditNameCount();
				MaxValue = 300;
			}
				break;
			case ChengJiuType.ChengJiuType_car:
			{
				// This threshold comes from GlobaleData.GetCarSize each time the method runs, not
				// from a constant; the shatan case below works the same way.
				curvalue = GameDataManager.GetTotalCarSize();
				MaxValue = GlobaleData.GetCarSize();
			}
				break;
			case ChengJiuType.ChengJiuType_shatan:
			{
				curvalue =GameDataManager.GetTotalShaTanSize();
				MaxValue = GlobaleData.GetShaTanSize();
			}
				break;
			case ChengJiuType.ChengJiuType_all:
			{
				// The overall achievement reports its own flag; ChengJiuManager.UpdateEvent finishes
				// it once every other achievement is finished.
				curvalue = IsFinish==true?1:0;
				MaxValue = 1;
			}
				break;
		}
		
		cur = curvalue;
		max = MaxValue;
	}
	
	/// <summary>
	/// Finishes the achievement once the counter reaches or passes the threshold. For example, sw_1
	/// with reputation 620 finishes because 500 &lt;= 620. It returns the latched flag, so the
	/// result stays true even if the counter later drops.
	/// </summary>
	public bool CheckUpdate()
	{
		long curvalue = 0;
		long maxvalue = 100;
		GetCurValue(ref curvalue,ref maxvalue);
		if(maxvalue<=curvalue)
		{
			IsFinish = true;
		}
		return IsFinish;
	}
}
