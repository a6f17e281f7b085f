/*
 * Plain record for one save slot: hotel name, level, money, reputation, day and time, flags, plus
 * settable Index and IsNull properties.
 */
using System;
using UnityEngine;


//存档数据
public class FileInfo : CellDataInfo
{    
    public string hotelName;
    public int lvl = 0;
    public long money = 0;
    public int shengwang = 0;
    public int day = 0;
    public string time;
    public long timeLong = 0;
    public bool isNew = false;
    public bool isUnLock = false;
    
    public FileInfo()
    {
        
    }
    
    //自定义
    public int Index
    {
        set;get;
    }
    
    public bool IsNull
    {
        set;get;
    }
}
