/*
 * Looks up display text by numeric id. On the first call it loads the "lg" text resource and fills
 * a dictionary that all later calls reuse. When an id is missing, the id itself is returned as a
 * string, so missing text shows up as a number. The other methods turn game values into ids by
 * adding fixed offsets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文字表: Resources/lg.txt, 每行 id<TAB>文字
/// </summary>
public static class LgManager
{
    private static Dictionary<int, string> lgList;
    private const int randomNameSize = 10;

    public static string GetLgById(int id)
    {
        if (lgList == null)
        {
            lgList = new Dictionary<int, string>();
            TextAsset asset = Resources.Load("lg", typeof(TextAsset)) as TextAsset;
            foreach (string line in asset.text.Split('\n'))
            {
                // Trimming '\r' lets CRLF files load. Lines that don't split into exactly two
                // tab-separated parts are skipped, a repeated id keeps its last text, and an id
                // that isn't a number makes int.Parse throw.
                string[] item = line.TrimEnd('\r').Split('\t');
                if (item.Length == 2)
                {
                    lgList[int.Parse(item[0])] = item[1];
                }
            }
        }
        string res;
        if (lgList.TryGetValue(id, out res))
        {
            return res;
        }
        return id.ToString();
    }

    //称号
    public static string GetPeoChengHao(int level)
    {
        return GetLgById(1010 + level);
    }

    public static string GetPersonalLvlStr(int level)
    {
        return string.Format(GetLgById(1003), level, GetPeoChengHao(level));
    }

    public static string GetPersonalLvlStr2(int level)
    {
        return string.Format(GetLgById(1004), level);
    }

    // 同一组的成就共用一个名字和描述: 等级, 广告(各自), 声望, 改名, 汽车, 沙滩, 全部
    private static int GetChengJiuGroup(ChengJiuType type)
    {
        // Values 0 to 12 (the levels) give 0, and 13 to 19 (ads) each get their own group, 1 to 7.
        // Values 20 to 24 give 8 and 25 to 29 give 9, while 30, 31 and 32 give 10, 11 and 12. So
        // names use ids 1100 to 1112 and descriptions use 1120 to 1132.
        int index = (int)type;
        if (index <= 12)
        {
            return 0;
        }
        if (index <= 19)
        {
            return index - 12;
        }
        if (index <= 24)
        {
            return 8;
        }
        if (index <= 29)
        {
            return 9;
        }
        return index - 20;
    }

    public static string GetChengJiuName(ChengJiuType type)
    {
        return GetLgById(1100 + GetChengJiuGroup(type));
    }

    public static string GetChengJiuDes(ChengJiuType type)
    {
        return GetLgById(1120 + GetChengJiuGroup(type));
    }

    public static string GetProduceName(ProduceType type)
    {
        return GetLgById(1030 + (int)type);
    }

    public static string RandomPersonName()
    {
        // Random.Range with int bounds leaves out the upper one, so ids 1200 to 1209 are chosen.
        return GetLgById(1200 + Random.Range(0, randomNameSize));
    }
}
