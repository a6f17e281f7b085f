/*
 * Lists every rank target in a scroll view: the money, reputation and line levels each one needs,
 * its money buff and whether the player's level has reached it. Show pulls a fresh list from
 * GameDataManager each time it opens and hands it to the ScroViewList, which calls
 * OnUpdateCellInfo to fill each cell. Init has to run first to find the view and hook that
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 目标: 每个等级需要的金钱, 声望和产业等级
/// </summary>
public class TargetUI : MonoBehaviour, IUIManager
{
    private ScroViewList scroViewList;

    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        List<CellDataInfo> list;
        Game.GameDataManager.GetTargetInfoList(out list);
        scroViewList.UpdateShow(list, true);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        TargetInfo info = (TargetInfo)dataInfo;
        string lg = LgManager.GetLgById(46);
        cell.transform.Find("name").GetComponent<Text>().text = info.GetTargetName();
        cell.transform.Find("money").GetComponent<Text>().text = string.Format(lg, LgManager.GetLgById(19), info.needMoney.ToString().MoneySplit());
        cell.transform.Find("sw").GetComponent<Text>().text = string.Format(lg, LgManager.GetLgById(112), info.needsw);
        List<string> produceList = new List<string>();
        foreach (KeyValuePair<ProduceType, int> item in info.produceList)
        {
            produceList.Add(string.Format(LgManager.GetLgById(1520), LgManager.GetProduceName(item.Key), item.Value));
        }
        cell.transform.Find("produce").GetComponent<Text>().text = string.Join("  ", produceList);
        cell.transform.Find("buff").GetComponent<Text>().text = string.Format(LgManager.GetLgById(1521), info.addMoneyBuff);
        // Reached means at or below the player's level: a level 2 target shows text 1522 at
        // PersonLvl 2 or 3 and text 1523 at PersonLvl 1.
        bool isReach = info.level <= Game.GameDataManager.PersonLvl;
        cell.transform.Find("state").GetComponent<Text>().text = LgManager.GetLgById(isReach ? 1522 : 1523);
    }
}
