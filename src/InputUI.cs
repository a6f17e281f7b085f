/*
 * Text-input dialog used for naming. Show(string) fills the title, hint and field, and both
 * buttons go through BtnClickEvent to the single clickEvent callback. The entered text is filtered
 * before the callback sees it, and the callback's return decides whether the dialog stays open.
 * Show(string) and Hide both clear clickEvent, so a caller sets it after opening, and it never
 * outlives one showing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入玩家名称
/// </summary>
public class InputUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text contextText;
    private InputField inputfield;
    /// <summary>
    /// Receives the button type and the filtered text. A return of 0 closes the dialog; any other
    /// value keeps it open.
    /// </summary>
    public InputInfoBoxDelegate clickEvent;

    /// <summary>
    /// Text the dialog opened with; a confirm that leaves it unchanged is turned into a cancel.
    /// </summary>
    private string oldStr;

    public void Init()
    {
        Transform planeNode = transform.Find("plane");
        titleText = planeNode.Find("title").GetComponent<Text>();
        Transform inputNode = planeNode.Find("inputNode");
        contextText = inputNode.Find("des").GetComponent<Text>();
        inputfield = inputNode.Find("InputField").GetComponent<InputField>();
        Transform btnlist = planeNode.Find("btnlist");
        Text btn0 = btnlist.Find("0").Find("Text").GetComponent<Text>();
        btn0.text = LgManager.GetLgById(34);
        Text btn1 = btnlist.Find("1").Find("Text").GetComponent<Text>();
        btn1.text = LgManager.GetLgById(35);
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        // SetAsLastSibling draws the dialog above sibling UI.
        transform.SetAsLastSibling();
    }

    public void Show(string defaultStr)
    {
        oldStr = defaultStr;
        titleText.text = LgManager.GetLgById(157);
        contextText.text = LgManager.GetLgById(158);
        clickEvent = null;
        inputfield.text = defaultStr;
        Show();
    }

    public void Hide ()
    {
        transform.gameObject.SetActive(false);
        clickEvent = null;
    }

    void Start()
    {

    }

    /// <summary>
    /// 文字过滤
    /// </summary>
    string GetNewStr(string inputStr)
    {
        // Replaces five characters with a full-width question mark, then returns whatever
        // WordFilter.filter writes to its out parameter.
        inputStr = inputStr.Replace("\'", "？");
        inputStr = inputStr.Replace("\"", "？");
        inputStr = inputStr.Replace("&", "？");
        inputStr = inputStr.Replace("<", "？");
        inputStr = inputStr.Replace(">", "？");

        string _newStr = string.Empty;
        WordFilter.filter(inputStr,out _newStr,2,false,false,"*");
        return _newStr;
    }
    /// <summary>
    /// 格式化处理
    /// </summary>
    public static string FilterSQLStr(string Str)
    {
        // Removes quote characters and the lowercase words delete, update and insert; Replace is
        // case-sensitive, so other casings pass. & is replaced before < and >, so the ampersands
        // those two add are not replaced again.
        Str = Str.Replace("\'", string.Empty);
        Str = Str.Replace("\"", string.Empty);
        Str = Str.Replace("&", "&amp");
        Str = Str.Replace("<", "&lt");
        Str = Str.Replace(">", "&gt");
        Str = Str.Replace("delete", string.Empty);
        Str = Str.Replace("update", string.Empty);
        Str = Str.Replace("insert", string.Empty);
        return Str;
    }

    public void BtnClickEvent(int nType)
    {
        // Cancel with one fixed text in the field calls SetCDKISShow(true), and normal handling
        // continues afterwards.
        if (nType==1&&inputfield.text=="cdkxl")
        {
            Game.Instance.SetUI.SetCDKISShow(true);

        }
        // An empty confirm is ignored and the dialog stays open.
        if (nType==0&&inputfield.text==string.Empty)
        {
            return;
        }
        string newStr = GetNewStr(inputfield.text);
        // Unchanged text becomes a cancel, so FuncUI's rename handler returns 0 and the dialog
        // closes with no rename.
        if (newStr.Equals(oldStr))
        {
            nType = 1;
        }
       
        int bShow = 0;
        // With no callback, bShow stays 0 and the dialog hides.
        if (clickEvent!=null)
        {
            bShow=clickEvent.Invoke(nType, newStr);
        }
        if (bShow==0)
        {
            Hide();
        }

    }
    /// <summary>
    /// 随机名字
    /// </summary>
    public void RandomName()
    {
        // Fills the field with a random name without calling the callback; the player still has to
        // confirm.
        string newname = LgManager.RandomPersonName();
        inputfield.text = newname;
    }
}
