/*
 * Shows the party panel and starts a party. Init sets the fixed labels, caches the five value
 * texts and hides the panel. UpdateShow builds each line from text 46 with a label and a value
 * from GameDataManager: cost, duration, reputation gain, remaining time and the previous gain.
 * Game.Update calls UpdateShow once a second while the panel is visible, so the remaining time
 * counts down. BeginClick refuses to start while a party is running or when the money can't be
 * taken; otherwise it starts the party event and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 酒会: 花钱举办, 结束时获得声望
/// </summary>
public class JiuHuiUI : MonoBehaviour, IUIManager
{
    private Text costText;
    private Text needTimeText;
    private Text addSwText;
    private Text leftTimeText;
    private Text lastSwText;

    public void Init()
    {
        transform.Find("title").GetComponent<Text>().text = LgManager.GetLgById(1500);
        costText = transform.Find("cost").GetComponent<Text>();
        needTimeText = transform.Find("time").GetComponent<Text>();
        addSwText = transform.Find("sw").GetComponent<Text>();
        leftTimeText = transform.Find("lefttime").GetComponent<Text>();
        lastSwText = transform.Find("lastsw").GetComponent<Text>();
        transform.Find("begin").Find("Text").GetComponent<Text>().text = LgManager.GetLgById(1506);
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

    public void UpdateShow()
    {
        GameDataManager data = Game.GameDataManager;
        string lg = LgManager.GetLgById(46);
        // Text 46 is a pattern with the label as argument 0 and the value as argument 1. Each line
        // passes its own label id from 1501 to 1505.
        costText.text = string.Format(lg, LgManager.GetLgById(1501), data.GetJiuHuiCost().ToString().MoneySplit());
        needTimeText.text = string.Format(lg, LgManager.GetLgById(1502), data.GetJiuHuiNeedTime().TimeToStr());
        addSwText.text = string.Format(lg, LgManager.GetLgById(1503), data.GetJiuHuiAddSw());
        leftTimeText.text = string.Format(lg, LgManager.GetLgById(1504), data.GetJiuHuiTime().TimeToStr());
        lastSwText.text = string.Format(lg, LgManager.GetLgById(1505), data.GetLastTimeJiuSW());
    }

    /// <summary>
    /// 举办酒会
    /// </summary>
    public void BeginClick()
    {
        GameDataManager data = Game.GameDataManager;
        // A positive remaining time means a party is already running, so text 1507 is shown and
        // nothing is charged.
        if (0 < data.GetJiuHuiTime())
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(1507), LogType.LogType_error);
            return;
        }
        // This check comes after the running check, so money is taken only when a party can start.
        // A false return means nothing was deducted, and text 69 is shown.
        if (!data.DeductMoney(data.GetJiuHuiCost()))
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            return;
        }
        data.BeginJiuHuiEvent(1);
        UpdateShow();
    }
}
