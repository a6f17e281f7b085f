/*
 * Holds static helpers: string extensions for money and time, piecewise linear interpolation,
 * fixed game constants, car and beach-villa entries built from price tables and text ids, and
 * small extensions that set a button's or a text's look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局数据和工具方法
/// </summary>
public static class GlobaleData
{
    //汽车和沙滩别墅的价格(百万), 名字和描述在文字表里
    private static readonly long[] carPrice = { 1, 5, 20, 100, 500, 2000 };
    private static readonly long[] shaTanPrice = { 10, 50, 200, 1000, 5000, 20000 };

    //金钱按千分位加逗号
    public static string MoneySplit(this string money)
    {
        string sign = money.StartsWith("-") ? "-" : string.Empty;
        string digits = money.Substring(sign.Length);
        // Commas are inserted from the right, so earlier positions don't shift. For "-1234567" the
        // sign is cut off, and "1234567" becomes "1234,567" at i=4 and then "1,234,567" at i=1.
        // Because of the 0 < i test, no comma is ever put in front.
        for (int i = digits.Length - 3; 0 < i; i -= 3)
        {
            digits = digits.Insert(i, ",");
        }
        return sign + digits;
    }

    //秒转成 h:mm:ss
    public static string TimeToStr(this int sec)
    {
        // Hours are not wrapped at 24, and 3725 gives "1:02:05".
        return string.Format("{0}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
    }

    //过 (x0,y0) (x1,y1) 两点的直线
    public static float LinearFunc(float x0, float x1, float y0, float y1, float x)
    {
        return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
    }

    //分段直线, 超出两端取端点的值
    public static float GetResultByFunc(List<Vector2> funclist, float x)
    {
        if (x <= funclist[0].x)
        {
            return funclist[0].y;
        }
        for (int i = 1; i < funclist.Count; ++i)
        {
            if (x <= funclist[i].x)
            {
                return LinearFunc(funclist[i - 1].x, funclist[i].x, funclist[i - 1].y, funclist[i].y, x);
            }
        }
        return funclist[funclist.Count - 1].y;
    }

    public static int GetSWLimit()
    {
        return 30000;
    }

    //挂机收益百分比: 普通, 看广告
    public static void GetGuaJiRate(ref int ori, ref int ads)
    {
        ori = 50;
        ads = 100;
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    public static string GetQQString()
    {
        return string.Empty;
    }

    public static string GetKeyString(int keyindex)
    {
        // The key is padded with zeros to seven digits, so 42 gives "0000042".
        return keyindex.ToString("D7");
    }

    public static int GetCarSize()
    {
        return carPrice.Length;
    }

    public static int GetShaTanSize()
    {
        return shaTanPrice.Length;
    }

    public static CarCell GetCarCell(int index)
    {
        // Each entry uses two text ids in a row: the name at 1300+2i and the description at
        // 1301+2i. Index 2 gives ids 1304 and 1305 and a price of 20. Villas use 1400 in the same
        // way.
        return new CarCell(LgManager.GetLgById(1300 + index * 2), carPrice[index], LgManager.GetLgById(1301 + index * 2));
    }

    public static ShaTanCell GetShaTanCell(int index)
    {
        return new ShaTanCell(LgManager.GetLgById(1400 + index * 2), shaTanPrice[index], LgManager.GetLgById(1401 + index * 2));
    }

    public static void SetBtnState(this Button btn, bool b)
    {
        btn.interactable = b;
    }

    public static void SetTextState(this Text text, BtnState state)
    {
        text.color = state == BtnState.BtnState_n ? Color.white : Color.gray;
    }

    //页签选中标记
    public static void SetBtnSelState(this Button btn, bool b)
    {
        btn.transform.Find("sel").gameObject.SetActive(b);
    }
}
