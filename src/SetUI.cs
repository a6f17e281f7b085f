/*
 * Shows the settings: the key, a code-entry section and a restart button. Init sets the fixed
 * labels, hides the code section and hides the panel. Each Show refreshes the key text and fills
 * the input with the current code from ChengJiuM. The confirm button passes the typed text to
 * ChengJiuM.UpdateCDKey. Restart asks first through PopBox, and only the first button goes on to
 * wipe and start a new game.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置: 密钥, 兑换码, 重新开始
/// </summary>
public class SetUI : MonoBehaviour, IUIManager
{
    private Text keyText;
    private Transform cdkNode;
    private InputField cdkInput;

    public void Init()
    {
        keyText = transform.Find("key").GetComponent<Text>();
        cdkNode = transform.Find("cdk");
        cdkNode.Find("title").GetComponent<Text>().text = LgManager.GetLgById(1542);
        cdkInput = cdkNode.Find("InputField").GetComponent<InputField>();
        cdkNode.Find("sure").Find("Text").GetComponent<Text>().text = LgManager.GetLgById(34);
        transform.Find("restart").Find("Text").GetComponent<Text>().text = LgManager.GetLgById(1543);
        SetCDKISShow(false);
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        // These values are read again on every Show, so changes made while the panel was hidden
        // appear on screen.
        keyText.text = string.Format(LgManager.GetLgById(46), LgManager.GetLgById(1541), Game.GameDataManager.ChengJiuM.GetKeyStr());
        cdkInput.text = Game.GameDataManager.ChengJiuM.GetCDKey();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void SetCDKISShow(bool b)
    {
        cdkNode.gameObject.SetActive(b);
    }

    public void CDKSureClick()
    {
        Game.GameDataManager.ChengJiuM.UpdateCDKey(cdkInput.text);
    }

    public void RestartClick()
    {
        PopBoxInfo info = new PopBoxInfo(LgManager.GetLgById(1544));
        info.title = LgManager.GetLgById(1543);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.btnTitle[1] = LgManager.GetLgById(35);
        info.onClickEvent = RestartBoxClick;
        Game.Instance.PopBox.Show(info);
    }

    /// <summary>
    /// 重新开始: 删除存档, 成就保留
    /// </summary>
    private int RestartBoxClick(int type)
    {
        // Type 0 is the first button, labelled with text 34. The save file is deleted first, then
        // the data is reset and a new game is started, and finally the view goes to the first tab
        // and the player info is refreshed.
        if (type == 0)
        {
            Game.GameDataManager.DeleteFile();
            Game.GameDataManager.Reset();
            Game.GameDataManager.NewGame(string.Empty);
            Game.Instance.FuncUI.ClickFunc(0);
            Game.Instance.UpdatePersonShowInfo();
        }
        // Returning 0 always lets PopBox close the box, whichever button was pressed.
        return 0;
    }
}
