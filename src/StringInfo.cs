/*
 * Cell data record holding four free-form strings, each starting empty.
 */
using UnityEngine;


//字符串数据
public class StringInfo : CellDataInfo
{    
    public string str1 = "";
    public string str2 = "";
    public string str3 = "";
    public string str4 = "";

    public StringInfo()
    {
        
    }
}
