/// <summary>
/// Holds the game's shared enums, a reward record and the callback signatures. Enum values count up
/// from 0, and LgManager turns them into text ids by offset: ProduceType adds 1030, and
/// ChengJiuType is first sorted into name groups by its number. So the order of ChengJiuType
/// members sets their text, through the 12, 19, 24 and 29 limits in LgManager.GetChengJiuGroup.
/// GameState values are the keys Game uses to switch tabs. PopBoxDelegate returns an int that
/// PopBox reads as 0 to close the box, and ScroViewUpdateDelegate is the cell-filling callback that
/// ScroViewList calls.
/// </summary>
public enum ProduceType
{
    ProduceType_0,
    ProduceType_1,
    ProduceType_2,
    ProduceType_3,
    ProduceType_4,
    ProduceType_5,
    ProduceType_6,
    ProduceType_7,
    ProduceType_8,
    ProduceType_9,
}

public enum PersonalLvl
{
    PersonalLvl_0,
    PersonalLvl_1,
    PersonalLvl_2,
    PersonalLvl_3,
    PersonalLvl_4,
    PersonalLvl_5,
    PersonalLvl_6,
    PersonalLvl_7,
    PersonalLvl_8,
    PersonalLvl_9,
    PersonalLvl_10,
    PersonalLvl_11,
    PersonalLvl_12,
    PersonalLvl_13,
}

//成就类型, ChengJiuInfo.GetName 按 0..32 的值分组
public enum ChengJiuType
{
    ChengJiuType_PersonalLvl_1,
    ChengJiuType_PersonalLvl_2,
    ChengJiuType_PersonalLvl_3,
    ChengJiuType_PersonalLvl_4,
    ChengJiuType_PersonalLvl_5,
    ChengJiuType_PersonalLvl_6,
    ChengJiuType_PersonalLvl_7,
    ChengJiuType_PersonalLvl_8,
    ChengJiuType_PersonalLvl_9,
    ChengJiuType_PersonalLvl_10,
    ChengJiuType_PersonalLvl_11,
    ChengJiuType_PersonalLvl_12,
    ChengJiuType_PersonalLvl_13,
    ChengJiuType_playads_0,
    ChengJiuType_playads_1,
    ChengJiuType_playads_2,
    ChengJiuType_playads_3,
    ChengJiuType_playads_4,
    ChengJiuType_playads_5,
    ChengJiuType_playads_6,
    ChengJiuType_sw_0,
    ChengJiuType_sw_1,
    ChengJiuType_sw_2,
    ChengJiuType_sw_3,
    ChengJiuType_sw_4,
    ChengJiuType_editname_0,
    ChengJiuType_editname_1,
    ChengJiuType_editname_2,
    ChengJiuType_editname_3,
    ChengJiuType_editname_4,
    ChengJiuType_car,
    ChengJiuType_shatan,
    ChengJiuType_all,
}

public enum RewardType
{
    RewardType_money,
    RewardType_time,
    RewardType_zhuanshi,
}

public enum GameState
{
    GameState_funcUI,
    GameState_JiuHuiUI,
    GameState_zichanUI,
    GameState_targetUI,
    GameState_chengJiuUI,
    GameState_settUI,
}

public enum LogType
{
    LogType_error,
    LogType_good,
}

public enum BtnState
{
    BtnState_n,
    BtnState_d,
}

public class RewardInfo
{
    public long rewardvalue;
    public RewardType type;
}

public delegate int InputInfoBoxDelegate(int type, string str);

public delegate int PopBoxDelegate(int type);

public delegate void ScroViewUpdateDelegate(ScroViewCell cell, CellDataInfo dataInfo);

public delegate void PalyAdsCallBack(PalyAdsInfo info);
