/*
 * Shows the achievement list with a finished-count header. Init caches the header text and the
 * list, sets OnUpdateCellInfo as the callback that fills each cell, and hides the panel. Show
 * makes it visible and rebuilds everything: GameDataManager.GetChengJiuList fills a fresh list and
 * returns how many are finished, and the list then fills one cell per achievement. Every cell's
 * claim button runs the same GetClick, which finds its achievement through the selected object's
 * parent cell; claiming grants the reward, saves, refreshes the player info and redraws the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就: 进度和领取奖励
/// </summary>
public class ChengJiuUI : MonoBehaviour, IUIManager
{
    private Text finishText;
    private ScroViewList scroViewList;

    public void Init()
    {
        finishText = transform.Find("finish").GetComponent<Text>();
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        UpdateShow();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    private void UpdateShow()
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        int finish = Game.GameDataManager.GetChengJiuList(list);
        // Text 1530 gets the finished count as argument 0 and the total number of achievements as
        // argument 1.
        finishText.text = string.Format(LgManager.GetLgById(1530), finish, list.Count);
        scroViewList.UpdateShow(list, false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        ChengJiuInfo info = (ChengJiuInfo)dataInfo;
        long cur = 0;
        long max = 0;
        info.GetCurValue(ref cur, ref max);
        cell.transform.Find("name").GetComponent<Text>().text = info.GetName();
        cell.transform.Find("des").GetComponent<Text>().text = info.GetDes();
        cell.transform.Find("value").GetComponent<Text>().text = string.Format(LgManager.GetLgById(1531), cur, max);
        cell.transform.Find("reward").GetComponent<Text>().text = info.GetRewardStr();
        Button get = cell.transform.Find("get").GetComponent<Button>();
        // Cells are reused on every refresh, so the listener is removed before it is added;
        // otherwise each refresh would stack one more GetClick on the same button.
        get.onClick.RemoveListener(GetClick);
        get.onClick.AddListener(GetClick);
        // The button is enabled only when the achievement is finished and not yet claimed; its
        // label is text 1533 once claimed and 1532 otherwise.
        get.SetBtnState(info.IsFinish && !info.IsGet);
        get.transform.Find("Text").GetComponent<Text>().text = LgManager.GetLgById(info.IsGet ? 1533 : 1532);
    }

    /// <summary>
    /// 领取: 只有完成且未领取的成就
    /// </summary>
    private void GetClick()
    {
        GameObject sel = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // This works only if the "get" button is a direct child of the cell and the clicked object
        // was made the current selection before onClick runs, as the player's Click does.
        ChengJiuInfo info = (ChengJiuInfo)sel.transform.parent.GetComponent<ScroViewCell>().CellData;
        // The same condition as the button state is checked again, so a call that skips the
        // button's interactable flag still can't claim twice.
        if (!info.IsFinish || info.IsGet)
        {
            return;
        }
        info.GetReward();
        Game.GameDataManager.SaveGame();
        Game.Instance.UpdatePersonShowInfo();
        UpdateShow();
    }
}
