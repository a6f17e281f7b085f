/*
 * Confirmation dialog that saves the game and quits after a short countdown, with an optional ad.
 * The toggle is switched on each time the dialog opens. Its state picks which of the two GuaJi
 * rates is shown and is stored through SetIsAdsGuaJi. With the toggle on, confirming plays an ad
 * and proceeds only if it finishes; with it off, confirming proceeds at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuaJiUI : MonoBehaviour,IUIManager
{
    [SerializeField]
    private Text destext;
    [SerializeField]
    private Transform surbtn;
    [SerializeField]
    private Transform closebtn;
    [SerializeField]
    private Toggle isSelAdsNode;

    public void Init()
    {
        Hide();
    }
    public bool IsShowing()
    {
        return transform.gameObject.activeSelf;
    }
    public void Show()
    {
        transform.gameObject.SetActive(true);
        // Every opening starts with the ad option selected, and the text is then redrawn to show
        // the ad rate.
        isSelAdsNode.isOn = true;
        UpdateShow();
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
    public void CloseClick()
    {
        Hide();
    }
    public void SureClick()
    {
        if (isSelAdsNode.isOn)
        {
            PalyAdsInfo adsInfo=new PalyAdsInfo();
            adsInfo.palyAdsCallBack = PlayAdsCallBack;
            //播放广告
            AdsManager.Instance.PlayAds(adsInfo,GameUAPP_Event.playads_monthend);
        }
        else
        {
            GuaJi();
        }
    }
    
    private  void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState==AdsState.AdsState_playOk)
        {
            GuaJi();
        }
    }
    private void GuaJi()
    {
        // Hiding both buttons and the toggle stops the choice from being changed or confirmed
        // twice during the countdown. SetAsLastSibling draws the dialog above its siblings.
        surbtn.gameObject.SetActive(false);
        closebtn.gameObject.SetActive(false);
        transform.SetAsLastSibling();
       
        isSelAdsNode.transform.gameObject.SetActive(false);
        // The toggle is read after it is deactivated; deactivating an object leaves isOn
        // unchanged, so the player's choice is still recorded.
        bool isAds = isSelAdsNode.isOn;
        //退出游戏
        Game.GameDataManager.SetIsAdsGuaJi(isAds);
        // The game is saved before the countdown starts, so the data is written before QuitGame
        // runs.
        Game.GameDataManager.SaveGame();
        StartCoroutine(BeginGuaJi());
    }

    private void SetGuaJiDes(int sec)
    {

        destext.text = string.Format(LgManager.GetLgById(307), sec);
    }

    public void IsSelPlayAds(bool b)
    {
        UpdateShow();
    }

    private IEnumerator BeginGuaJi()
    {
        // Counts 3, 2, 1, 0 one second apart, then quits about 0.1 s later, roughly 3.1 s in all.
        // The coroutine runs on this MonoBehaviour, so deactivating this object would stop it.
        SetGuaJiDes(3);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(2);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(1);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(0);
        yield return new WaitForSeconds(0.1F);
        GlobaleData.QuitGame();
    }
    private void UpdateShow()
    {
        bool b = isSelAdsNode.isOn;
        int ori = 0, ads = 0;
        // Fills two rates: ori for the no-ad choice and ads for the ad choice.
        GlobaleData.GetGuaJiRate(ref ori, ref ads);
        int rate = ori;
        if (b)
        {
            rate = ads;
        }
        destext.text = string.Format(LgManager.GetLgById(304), rate);
    }
}
