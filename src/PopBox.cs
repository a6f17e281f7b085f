/*
 * Shows one shared modal box with a title, a description, up to two buttons and an optional close
 * button. Show(info) keeps the info, fills the texts, shows only the buttons that have a title and
 * brings the box to the front. BtnClick passes the clicked button's index to the info's callback
 * and hides the box when the callback returns 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹框
/// </summary>
public class PopBox : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text desText;
    private Button[] btnList = new Button[2];
    private Button closeBtn;
    private PopBoxInfo info;

    public void Init()
    {
        Transform planeNode = transform.Find("plane");
        titleText = planeNode.Find("title").GetComponent<Text>();
        desText = planeNode.Find("des").GetComponent<Text>();
        for (int i = 0; i < btnList.Length; ++i)
        {
            btnList[i] = planeNode.Find("btnlist").Find(i.ToString()).GetComponent<Button>();
        }
        closeBtn = planeNode.Find("close").GetComponent<Button>();
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Show(PopBoxInfo boxInfo)
    {
        info = boxInfo;
        titleText.text = info.title;
        desText.text = info.des;
        for (int i = 0; i < btnList.Length; ++i)
        {
            //没有标题的按钮不显示
            btnList[i].gameObject.SetActive(!string.IsNullOrEmpty(info.btnTitle[i]));
            btnList[i].transform.Find("Text").GetComponent<Text>().text = info.btnTitle[i];
        }
        closeBtn.gameObject.SetActive(info.isShowClose);
        Show();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BtnClick(int type)
    {
        // The current info is kept before the callback runs. If the callback opens another box
        // through Show, the info field changes, the check below fails and the new box stays open.
        PopBoxInfo clickInfo = info;
        int bShow = 0;
        if (clickInfo.onClickEvent != null)
        {
            // Without a callback, bShow stays 0 and any button simply closes the box.
            bShow = clickInfo.onClickEvent.Invoke(type);
        }
        //回调中打开了新的弹框时不关闭
        if (bShow == 0 && info == clickInfo)
        {
            Hide();
        }
    }

    public void CloseClick()
    {
        Hide();
    }
}
