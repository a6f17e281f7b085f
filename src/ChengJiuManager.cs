/*
 * Tracks a fixed set of achievements, two counters and a key pair, and keeps them in an XML file
 * under the persistent data path. InitInfo clears the table, adds one unfinished entry per
 * achievement type and then calls Open, which marks the entries listed in the file as finished.
 * UpdateEvent polls each unfinished entry and sets a dirty flag when one changes, as do the
 * counter methods. SaveCDK writes the file only while that flag is set and then clears it. Save
 * writes the root start tag, the achievement list, a tail element and the closing tag in that
 * order, so Open can find both nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChengJiuManager : IGameManager  
{
    /// <summary>
    /// Dirty flag: set by any change that should be written, cleared only by SaveCDK after it
    /// saves.
    /// </summary>
    private bool isChangeData = false;
    private Dictionary<ChengJiuType, ChengJiuInfo> chengjiuList = new Dictionary<ChengJiuType, ChengJiuInfo>();
    private int playads;
    private int editname; 
    private int keyindex;
    private string cdkey = string.Empty;
    public void InitInfo()
    {
        Reset();
        // Walks the enum by integer value from the first personal-level type up to the overall
        // type, inclusive. Reset runs first so a second InitInfo call does not hit duplicate keys
        // in Add.
        for (ChengJiuType i = ChengJiuType.ChengJiuType_PersonalLvl_1; i <= ChengJiuType.ChengJiuType_all; ++i)
        {
            ChengJiuInfo data = NewChengJiuInfo(i);
            chengjiuList.Add(i, data);
        }
        this.Open();
    }
    private ChengJiuInfo NewChengJiuInfo(ChengJiuType type)
    {
        return new ChengJiuInfo
        {
            ChengJiuType = type,
            IsFinish = false,
        };
    }
    public ChengJiuInfo GetChengJiuInfo(ChengJiuType type)
    {
        ChengJiuInfo result = null;
        chengjiuList.TryGetValue(type,out result);
        return result;
    }
    public void Reset()
    {
        isChangeData = false;
        chengjiuList.Clear();
    }
    /// <summary>
    /// Appends every entry to the caller's list without clearing it, and returns how many of them
    /// are finished.
    /// </summary>
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        int finish = 0;
        foreach (ChengJiuInfo a in chengjiuList.Values)
        {
            if (a.IsFinish)
            {
                finish++;
            }
            infoList.Add(a);
        }
        return finish;
    }
    
    public void UpdateEvent(float dt)
    {
        // Counts entries that are still unfinished after this pass, including the overall entry
        // itself.
        int unfinish = 0;
        foreach (ChengJiuInfo a in chengjiuList.Values)
        {
            if (a.IsFinish == false)
            {
                bool isup = a.CheckUpdate();
                if (isup == true)
                {
                    isChangeData = true;
                }
                else
                {
                    unfinish++;
                }
            }
        }
        // 只剩总成就未完成时完成总成就
        ChengJiuInfo all = GetChengJiuInfo(ChengJiuType.ChengJiuType_all);
        // With three entries, two finished and the overall one still open, unfinish is 1, so only
        // the overall entry remains and it is completed here.
        if (all != null && all.IsFinish == false && unfinish == 1)
        {
            all.IsFinish = true;
            isChangeData = true;
        }
    }
    //存档.......
    private string GetChengJiuPath()
    {
        string savepath = string.Format("{0}{1}{2}", Application.persistentDataPath, "/presonal_chengjiu2", ".xml");
        return savepath;
    }
    public void Save()
    {
        var filePath = GetChengJiuPath();
        var header = SaveFileHeader();
        var infoBlock = SaveChengJiuData();
        var tail = SaveFileTail();
        var content = string.Format("{0}\n{1}\n{2}\n</kakaku>", header, infoBlock, tail);
        File.WriteAllText(filePath, content);
        Debug.Log("保存成就");
    }
    public void Open()
    {
        string savepath = GetChengJiuPath();
        // Entries must already exist. Types missing from the table are skipped, and int.Parse
        // throws if a numeric attribute is malformed.
        if (File.Exists(savepath))
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(savepath);
            XmlElement root = (XmlElement)xml.SelectSingleNode("kakaku");
            XmlElement chengjiuListElm = (XmlElement)root.SelectSingleNode("chengjiulist");
            this.playads = int.Parse(chengjiuListElm.GetAttribute("playads"));
            this.editname = int.Parse(chengjiuListElm.GetAttribute("editname"));
            // The key index and the key are only read when the root carries the index attribute;
            // otherwise the values already held are kept.
            if (root.HasAttribute("keyindex"))
            {
                this.keyindex = int.Parse(root.GetAttribute("keyindex"));
                this.cdkey = root.GetAttribute("cdkindex");
            }
            XmlNodeList list = chengjiuListElm.ChildNodes;
            foreach (XmlElement element in list)
            {
                ChengJiuType type = (ChengJiuType)int.Parse(element.GetAttribute("type"));
                ChengJiuInfo info = GetChengJiuInfo(type);
                if (info != null)
                {
                    info.IsFinish = true;
                    info.Open(element);
                }
            }
        }
    }    
    string SaveChengJiuData()
    {
        string content = string.Empty;
        foreach (ChengJiuInfo info in chengjiuList.Values)
        {
            string sub = info.Save();
            // Entries whose Save returns an empty string are left out of the file.
            if(sub != string.Empty)
            {
                content = string.Format("{0}\n{1}",content,sub);
            }
        }

        var info_block = string.Format("<chengjiulist playads=\"{0}\" editname=\"{1}\" > \n{2}\n</chengjiulist>\n", this.playads,this.editname, content);
        return info_block;
    }
    string SaveFileHeader()
    {
        // Calls GetKeyIndex, so saving creates a key index if none exists yet. The key is escaped
        // so it can sit inside an attribute.
        var header = string.Format("<kakaku  keyindex=\"{0}\" cdkindex=\"{1}\" 官方QQ群=\"{2}\" 郑重声明=\"为了避免成就存档失效，请勿随意修改存档\">",GetKeyIndex(), System.Security.SecurityElement.Escape(GetCDKey()), GlobaleData.GetQQString());
        return header;
    }
    string SaveFileTail()
    {
        var tail = string.Format("<tail/>");
        return tail;
    }
    public void SaveCDK()
    {
        if (isChangeData)
        {
            Save();
            isChangeData = false;
        }
    }
    public int GetKeyIndex()
    {
        if (this.keyindex == 0)
        {
            // Seeds from the current clock second and picks an integer from 99 up to 9999999;
            // Range excludes the upper bound for ints.
            UnityEngine.Random.InitState(DateTime.Now.Second);
            this.keyindex = UnityEngine.Random.Range(99, 10000000);
            this.isChangeData = true;
        }
        return this.keyindex;
    }
    public string GetKeyStr()
    {        
        string str = GlobaleData.GetKeyString(GetKeyIndex());
        return str;
    }
    public void UpdateCDKey(string str)
    {
        this.cdkey = str;
        this.Save();
    }
    public string GetCDKey()
    {
        return this.cdkey;
    }

    public bool IsRemoveAds()
    {      
        return false;
    }
    public void AddPlayAdsCount()
    {
        this.isChangeData = true;
        this.playads++;
    }
    public void AddEditNameCount()
    {
        this.isChangeData = true;
        this.editname++;
    }
    public int GetPlayAdsCount()
    {
        return this.playads;
    }
    public int GetEditNameCount()
    {
        return this.editname;
    }
}
