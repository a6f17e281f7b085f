/*
 * Opens a sign-in panel that, on each Show, records the sign-in, saves and refreshes FuncUI's
 * sign-in button when GameDataManager allows a sign-in, then shows text 1551; otherwise it shows
 * text 1552. Init has to run before Show, as it caches the description Text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到: 打开时当天没签到就签到
/// </summary>
public class SignInUI : MonoBehaviour, IUIManager
{
    private Text desText;

    public void Init()
    {
        transform.Find("title").GetComponent<Text>().text = LgManager.GetLgById(1550);
        desText = transform.Find("des").GetComponent<Text>();
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        if (Game.GameDataManager.IsCanSignIn())
        {
            Game.GameDataManager.SetSignInDay(true);
            Game.GameDataManager.SaveGame();
            Game.Instance.FuncUI.UpdateSignInBtn();
            desText.text = LgManager.GetLgById(1551);
        }
        else
        {
            desText.text = LgManager.GetLgById(1552);
        }
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }
}
