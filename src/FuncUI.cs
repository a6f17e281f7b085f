/*
 * Runs the main production screen: a top bar with the player's name, level, money and reputation,
 * a reusable scroll list of production items, and the rename, unlock, upgrade and double-speed
 * flows. Init must run before any other method, because they all read the child nodes and
 * components it looks up by name. Actions paid for with an ad go through AdsManager and take
 * effect only in a callback, and only when the ad state is AdsState_playOk. Popup callbacks return
 * 1 to keep their box open. curProduceInfo carries the clicked item into the popup and ad
 * callbacks that follow.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FuncUI : MonoBehaviour, IUIManager
{
    private Transform topNode;
    private Transform downNode;
    private Transform uiNode;
    private Text personNameText;
    private Text totalMoneyText;
    private Text personLvlText;
    private Text personShengWangText;
    private Text personzhuanshiText;
    /// <summary>
    /// Number of bottom tab buttons: Init looks up children fun0 to fun5, and ClickFunc maps
    /// indexes 0 to 5 to game states.
    /// </summary>
    private const int funSize = 6;
    private Button[] funcBtn;
    private Button jiasuBtn;
    private ScroViewList scroViewList;
    private ScrollRect uirect;

    /// <summary>
    /// Name typed into the input box, held here until the ad callback confirms the rename.
    /// </summary>
    private string tempEditName;

    /// <summary>
    /// Item last clicked for unlock or upgrade. Later popup and ad callbacks act on whatever this
    /// holds when they run, so a second click before a callback changes their target.
    /// </summary>
    private ProduceInfo curProduceInfo;

    [SerializeField]
    private Button signinbtn;

    /// <summary>
    /// Index of the tab currently highlighted, set only by UpdateFunState.
    /// </summary>
    private int showIndex;
    private int isfirstInfo = -1;
    /// <summary>
    /// 更新金钱
    /// </summary>
    public void UpdateMoney()
    {
        // Uses the shared two-slot format text (id 46), filled with a label (id 19) and the money
        // string; UpdateShengWang fills the same format for its two lines.
        string lg = LgManager.GetLgById(46);
        string text = string.Format(lg, LgManager.GetLgById(19), Game.GameDataManager.GetPersionMoneyStr());
        totalMoneyText.text = text;
    }
    /// <summary>
    /// 更新声望
    /// </summary>
    public void UpdateShengWang()
    {
        string lg = LgManager.GetLgById(46);
        personShengWangText.text = string.Format(lg, LgManager.GetLgById(112), Game.GameDataManager.PersonShengWang);
        personzhuanshiText.text = string.Format(lg, LgManager.GetLgById(294), Game.GameDataManager.GetZhunshiNum());
    }
    /// <summary>
    /// 更新主角信息
    /// </summary>
    public void UpdatePersonInfo()
    {
        personNameText.text = Game.GameDataManager.GetPersonName2();
        personLvlText.text = Game.GameDataManager.GetPersonLvlStr();
        // Name and level are set here, then the money and reputation lines, so one call refreshes
        // every top-bar field.
        UpdateMoney();
        UpdateShengWang();
    }

    public void Init()
    {
        topNode = transform.Find("top");
        downNode = transform.Find("down");
        uiNode = transform.Find("ui");
        // Each lookup depends on the prefab's child names. A renamed child makes Find return null,
        // and the GetComponent call on it then throws.
        personNameText = topNode.Find("hotel").GetComponent<Text>();
        Button btn = personNameText.transform.Find("editname").GetComponent<Button>();
        totalMoneyText = topNode.Find("totalMoney").GetComponent<Text>();
        personLvlText = topNode.Find("level").GetComponent<Text>();
        personShengWangText = topNode.Find("shengwang").GetComponent<Text>();
        personzhuanshiText = topNode.Find("zhuanshi").GetComponent<Text>();
        uirect = uiNode.GetComponent<ScrollRect>();
        funcBtn = new Button[funSize];
        for (int i = 0; i < funSize; ++i)
        {
            Button item = downNode.Find(string.Format("fun{0}", i)).GetComponent<Button>();
            funcBtn[i] = item;
        }
        jiasuBtn = topNode.Find("jiasu").GetComponent<Button>();
        // Pulses the speed-up button between its own scale and 0.8, one second each way, with a
        // loop count large enough to keep it running while the screen lives.
        jiasuBtn.transform.DOScale(0.8f,1f).SetLoops(999999999, LoopType.Yoyo);

        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.SpaceRow = 40;
        // Every cell the list displays is filled through this delegate, so OnUpdateCellInfo must
        // handle both locked and unlocked items.
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
    }
    /// <summary>
    /// 更新双倍加速状态
    /// </summary>
    public void UpdateDoubleJiaSuState()
    {
        
        Text state = jiasuBtn.transform.Find("Text").GetComponent<Text>();
        Text time = jiasuBtn.transform.Find("time").GetComponent<Text>();
        Image img = jiasuBtn.transform.Find("Image").GetComponent<Image>();
        // Remaining double-speed time in seconds; zero or less is treated as inactive.
        int statetime = Game.GameDataManager.GetDoubleJiaSuTime();
        if (statetime <= 0)
        {
            time.text = string.Empty;
            state.text = LgManager.GetLgById(276);
            img.fillAmount = 0;
        }
        else
        {
            time.text = statetime.TimeToStr();
            state.text = LgManager.GetLgById(277);
            // While active, each call moves the image fill up by 0.05 and wraps it to 0 once it
            // would pass 1. Regular calls from UpdateTime therefore animate a looping ring, and
            // inactivity resets it to empty.
            float fill = img.fillAmount + 0.05F;
            if (1 < fill)
            {
                fill = 0;
            }
            img.fillAmount = fill;
        }
    }
    /// <summary>
    /// 更名
    /// </summary>
    public void EditNameClick()
    {
        string name = Game.GameDataManager.PersonalName;
        // clickEvent is assigned after Show(string), because that overload clears it.
        Game.Instance.InputUI.Show(name);
        Game.Instance.InputUI.clickEvent = EditNameClick;
    }
    /// <summary>
    /// 更名
    /// </summary>
    public int EditNameClick(int type, string newName)
    {
        // Type 0 is the input box's confirm button. The name is stored and a confirmation box
        // offers an ad-paid rename. Returning 1 keeps the input box open underneath; any other
        // type returns 0, which makes InputUI hide itself.
        if (type == 0)
        {
            tempEditName = newName;
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(64);
            info.des = LgManager.GetLgById(156);
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.isShowClose = true;
            info.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(info);
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 更名
    /// </summary>
    private int EditNamePopBoxClick(int type)
    {
        if (type == 0)
        {
            // Confirming plays an ad; the rename itself happens only in PlayAdsCallBack.
            PalyAdsInfo adsInfo=new PalyAdsInfo();
            adsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsInfo,GameUAPP_Event.playads_editname);
            return 1;
        }
        return 0;
    }
    
    private  void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Any ad state other than playOk leaves the name unchanged and both dialogs open.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.EditPersonName(tempEditName);
            Game.GameDataManager.ChengJiuM.AddEditNameCount();
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            UpdatePersonInfo();
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // Cells are reused, so each branch sets the overlay, texts, button state and listeners
        // again instead of relying on earlier contents.
        ProduceInfo info = (ProduceInfo)dataInfo;
        Transform panel = cell.transform.Find("Panel");
        // The overlay panel, which holds the unlock button, is visible only for locked items.
        panel.gameObject.SetActive(!info.IsOpen);
        if (info.IsOpen)
        {
            //已解锁
            Transform img = cell.transform.Find("Image");
            Image iconimg = img.Find("icon").GetComponent<Image>();
            Text lvlText = img.Find("lvl").GetComponent<Text>();
            Text nameText = cell.transform.Find("name").GetComponent<Text>();
            Transform bar = cell.transform.Find("bar");
            Image process = bar.Find("process").GetComponent<Image>();
            Text time = bar.Find("time").GetComponent<Text>();
            Text profit = bar.Find("profit").GetComponent<Text>();
            Sprite icon = Resources.Load(info.GetIconFile(), typeof(Sprite)) as Sprite;

            iconimg.sprite = icon;
            lvlText.text = "lvl." + info.Lvl;
            nameText.text =info.GetName();
            int profitmoney = info.GetProfitMoney();
            float shengwangaddrate = Game.GameDataManager.GetSWAddProfitRate();
            // The profit line shows the base profit plus a bonus made of the reputation share
            // (truncated) and profit times the buff rate. Example: profit 100, rate 0.5, buff 2
            // gives 50 + 200 = 250, shown as "100 + 250".
            int addsw = (int)(profitmoney * shengwangaddrate);
            int zhuanshinum = Game.GameDataManager.GetZhuanShiBuffRate();
            int izhuanshiMoney = profitmoney * zhuanshinum;
            int totalMoney = addsw + izhuanshiMoney;
            string totalMoneyStr = GlobaleData.MoneySplit(totalMoney.ToString());
            profit.text = string.Format("{0} + {1}", GlobaleData.MoneySplit(info.GetProfitMoney().ToString()),totalMoneyStr);
            float ori = info.GetProfitTime();
            int sum = info.GetProfitCD();
            // Remaining time is the cycle length minus elapsed time, rounded up, and the bar shows
            // elapsed over total. Example: cycle 10, elapsed 2.5 gives 8 on the label and a fill
            // of 0.25.
            time.text = ((int)Mathf.Ceil(sum - ori)).TimeToStr();
            process.fillAmount = ori / sum;
            Button upgrade = cell.transform.Find("upgrade").GetComponent<Button>();
            // Removing the handler before adding it stops a reused cell from collecting
            // duplicates, which would run the click handler several times per press.
            upgrade.onClick.RemoveListener(ProduceUpGradeClick);
            upgrade.onClick.AddListener(ProduceUpGradeClick);
            Text text = upgrade.transform.Find("Text").GetComponent<Text>();
            Text leaveText = upgrade.transform.Find("leave").GetComponent<Text>();
            // While an upgrade runs, the button is disabled and the second label shows the
            // remaining seconds, rounded up.
            if (!info.IsUpgradeFinish())
            {
                //这里是正在升级
                upgrade.SetBtnState(false);
                leaveText.SetTextState(BtnState.BtnState_d);
                text.text = LgManager.GetLgById(272);
                int sec = (int)Mathf.Ceil(info.GetUpgradeTime());
                leaveText.text = sec.TimeToStr();
            }
            else
            {
                text.text = LgManager.GetLgById(267);
                int time1 = 0;
                var bigmoney = info.GetUpGradeCostInfo(ref time1);
                // When no upgrade is running, the button is enabled only if current money covers
                // the upgrade cost, and that cost is shown on the label.
                if (Game.GameDataManager.IsEnoughMoney(bigmoney))
                {
                    upgrade.SetBtnState(true);
                    leaveText.SetTextState(BtnState.BtnState_n);
                }
                else
                {
                    upgrade.SetBtnState(false);
                    leaveText.SetTextState(BtnState.BtnState_d);
                }
                leaveText.text = GlobaleData.MoneySplit(bigmoney.ToString());
            }

        }
        else
        {
            Button unlock = panel.Find("unlock").GetComponent<Button>();
            unlock.onClick.RemoveListener(UnLockClick);
            unlock.onClick.AddListener(UnLockClick);
            Text money = unlock.transform.Find("Text").GetComponent<Text>();
            Text moneyText = unlock.transform.Find("money").GetComponent<Text>();
            // A locked item shows its name in the unlock text and is enabled only when money
            // covers the unlock cost.
            var bigmoney = info.GetUnLockMoney();
            money.text = string.Format(LgManager.GetLgById(273), info.GetName());
            moneyText.text = bigmoney.ToString().MoneySplit();
            if (Game.GameDataManager.IsEnoughMoney(bigmoney))
            {
                unlock.SetBtnState(true);
                moneyText.SetTextState(BtnState.BtnState_n);
            }
            else
            {
                unlock.SetBtnState(false);
                moneyText.SetTextState(BtnState.BtnState_d);
            }
        }
    }
    /// <summary>
    /// 获得升级的信息
    /// </summary>
    private void GetUpGradeCost(ProduceInfo info, out string strmoney, out int time)
    {
        int times = 0;
        // Passes the cost out as a base-10 string, which callers parse back into a BigInteger, and
        // passes the duration out as a second count for TimeToStr.
        BigInteger2.BigInteger bignum = info.GetUpGradeCostInfo(ref times);
        strmoney = bignum.ToString();
        time = times;
    }
    /// <summary>
    /// 立即升级减少
    /// </summary>
    public int GetAdsReduceRate()
    {
        // Percentage of upgrade time removed by an ad. The popup text shows it, and UpgradeEvent
        // turns it into a time rate of (100 - 90) / 100 = 0.1.
        return 90;
    }
    /// <summary>
    /// 解锁
    /// </summary>
    private void UnLockClick()
    {
        GameObject sel = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // The clicked button comes from the event system's current selection. Its cell is two
        // parents up (button, Panel, cell), so changing the prefab nesting breaks this cast.
        ScroViewCell scroViewCell = sel.transform.parent.parent.GetComponent<ScroViewCell>();
        ProduceInfo info = (ProduceInfo)scroViewCell.CellData;
        curProduceInfo = info;
        curProduceInfo.UnLockEvent();
        // The list is refreshed so the next locked item becomes visible.
        UpdateProduceList();
    }
    /// <summary>
    /// 升级
    /// </summary>
    private void ProduceUpGradeClick()
    {
        GameObject sel = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // The upgrade button sits directly under the cell, so one parent reaches the ScroViewCell.
        ScroViewCell scroViewCell = sel.transform.parent.GetComponent<ScroViewCell>();
        ProduceInfo info = (ProduceInfo)scroViewCell.CellData;
        curProduceInfo = info;
        string strmoney = string.Empty;
        int time = 0;
        GetUpGradeCost(info, out strmoney, out time);
        int adsReduceRate = GetAdsReduceRate();
        // Ad-shortened time shown in the popup, truncated. For 600 seconds it shows roughly 60.
        int reduceTimeSec = (int)(time * (100 - adsReduceRate) * 0.01f);
        // Upgrades under 40 seconds get one pay button. Longer ones get two buttons, the ad option
        // and pay, and the text includes the reduced time.
        if (time < 40)
        {
            PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
            boxinfo.title = LgManager.GetLgById(267);
            boxinfo.des = string.Format(LgManager.GetLgById(313), info.GetName(), strmoney.MoneySplit(), time.TimeToStr());
            boxinfo.btnTitle[0] = LgManager.GetLgById(270);
            boxinfo.isShowClose = true;
            boxinfo.onClickEvent = UpgradeBoxCallBackLow;
            Game.Instance.PopBox.Show(boxinfo);
        }
        else
        {
            PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
            boxinfo.title = LgManager.GetLgById(267);
            boxinfo.des = string.Format(LgManager.GetLgById(268), info.GetName(), strmoney.MoneySplit(), time.TimeToStr(), adsReduceRate, reduceTimeSec.TimeToStr());
            boxinfo.btnTitle[0] = LgManager.GetLgById(269);
            boxinfo.btnTitle[1] = LgManager.GetLgById(270);
            boxinfo.isShowClose = true;
            boxinfo.onClickEvent = UpgradeBoxCallBack;
            Game.Instance.PopBox.Show(boxinfo);
        }
    }
    /// <summary>
    /// 升级
    /// </summary>
    private int UpgradeBoxCallBackLow(int type)
    {
        // Money is checked again at click time, since it can change while the box is open. On a
        // shortage an error message appears and 1 keeps the box open.
        if (type == 0)
        {
            ProduceInfo info = curProduceInfo;
            string strmoney = string.Empty;
            int time = 0;
            GetUpGradeCost(info, out strmoney, out time);
            BigInteger2.BigInteger m = new BigInteger2.BigInteger(strmoney, 10);
            bool suff = Game.GameDataManager.IsEnoughMoney(m);
            if (!suff)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
            //增加事件
            UpgradeEvent(false);
            return 0;
        }

        return 0;
    }
    /// <summary>
    /// 升级
    /// </summary>
    private int UpgradeBoxCallBack(int nType)
    {
        ProduceInfo info = curProduceInfo;
        // Button 0 is the ad option and button 1 pays at full time. Both need enough money before
        // anything happens.
        if (nType==0||nType==1)
        {
            string strmoney = string.Empty;
            int time = 0;
            GetUpGradeCost(info, out strmoney, out time);
            BigInteger2.BigInteger m = new BigInteger2.BigInteger(strmoney, 10);
            bool suff = Game.GameDataManager.IsEnoughMoney(m);
            if (!suff)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
            //播放广告
            if (nType==0)
            {
                PalyAdsInfo adsInfo=new PalyAdsInfo();
                adsInfo.palyAdsCallBack = PlayAdsCallBackUpgrade;
                AdsManager.Instance.PlayAds(adsInfo,GameUAPP_Event.playads_peixun);
                return 1;
            }
            //增加事件
            UpgradeEvent(false);
        }

        return 0;
    }
    private void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        // Money is not rechecked here: an upgrade that finishes its ad deducts in UpgradeEvent
        // directly.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            UpgradeEvent(true);
        }
    }
    /// <summary>
    /// 升级的事件
    /// </summary>
    private void UpgradeEvent(bool isPlayAds)
    {
        ProduceInfo info = curProduceInfo;
        string strmoney = string.Empty;
        int time = 0;
        // The cost is recomputed rather than taken from the popup, so the amount deducted is the
        // one current at confirmation.
        GetUpGradeCost(info, out strmoney, out time);

        BigInteger2.BigInteger m = new BigInteger2.BigInteger(strmoney, 10);
        float timerate = 1;
        if (isPlayAds)
        {
            timerate = (100 - GetAdsReduceRate()) / 100F;
        }

        // UpgradeEvent makes no money check of its own; both popup callbacks check first. The
        // money is deducted before the timer starts.
        Game.GameDataManager.DeductMoney(m);

        info.BeginUpgrade(timerate);
        UpdateProduceList();
    }

    /// <summary>
    /// 更新列表
    /// </summary>
    public void UpdateProduceList()
    {
        //取得数据
        System.Collections.Generic.List<CellDataInfo> infolist;
        // Shows every open item up to and including the first locked one. Example: open, open,
        // locked, locked gives three entries, so items unlock one at a time in list order.
        Game.GameDataManager.GetProduceList(out infolist);
        int size = infolist.Count;
        List<CellDataInfo> showInfoList = new List<CellDataInfo>();
        for (int i = 0; i < size; ++i)
        {
            ProduceInfo item = (ProduceInfo)infolist[i];
            if (item.IsOpen==false)
            {
                //首先看到第一个没解锁的
                showInfoList.Add(item);
                break;
            }
            showInfoList.Add(item);
        }


        //动态格子更新
        scroViewList.UpdateShow(showInfoList, false);
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        // Opening the screen highlights tab 0, rebuilds the list, moves the scroll view to its
        // (0,0) normalized position and refreshes the speed-up button.
        UpdateFunState(0);
        UpdateProduceList();
        uirect.normalizedPosition = new Vector2(0, 0);
        UpdateDoubleJiaSuState();
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void UpdateTime()
    {
        // Per-tick refresh of the speed-up timer, the top bar and the sign-in button; the ring
        // animation advances once per call.
        UpdateDoubleJiaSuState();
        UpdatePersonInfo();
        UpdateSignInBtn();
    }

    public void UpdateSignInBtn()
    {
        // The sign-in button is visible only while GameDataManager reports that signing in is
        // possible.
        signinbtn.gameObject.SetActive(Game.GameDataManager.IsCanSignIn());
    }

    public void  SignInClick()
    {
        Game.Instance.SignInUI.Show();
    }

    public void OtherClick()
    {
        Game.Instance.OtherUI.Show();
    }

    public void GuaJiClick()
    {
        Game.Instance.GuaJiUI.Show();
    }

    public int GuaJiBox(int type)
    {
        return 0;
    }

    /// <summary>
    /// 双倍加速
    /// </summary>
    public void DoubleJiaSuClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(274);
        info.des = LgManager.GetLgById(275);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowClose = true;
        // The box's confirm button leads to an ad through DoubleJiaSuBox; returning 1 there keeps
        // the box open while the ad plays.
        info.onClickEvent = DoubleJiaSuBox;
        Game.Instance.PopBox.Show(info);
    }

    private int DoubleJiaSuBox(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo adsInfo=new PalyAdsInfo();
            adsInfo.palyAdsCallBack = DoubleJiaSuPlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsInfo,GameUAPP_Event.playads_monthend);
            return 1;
        }

        return 0;
    }

    private void DoubleJiaSuPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState==AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            // After a finished ad, the double-speed time is granted and the timer and top bar are
            // redrawn at once, not on the next tick.
            Game.GameDataManager.DoubleJiaSuTimeEvent();
            UpdateDoubleJiaSuState();
            UpdatePersonInfo();
        }
    }

    private void UpdateFunState(int index)
    {
        showIndex = index;
        for (int i = 0; i < funSize; ++i)
        {
            Button item = funcBtn[i];
            // One tab is shown selected and the rest unselected; an index outside 0 to 5 leaves
            // all six unselected.
            if (showIndex==i)
            {
                item.SetBtnSelState(true);
            }
            else
            {
                item.SetBtnSelState(false);
            }
        }
    }
    public void ClickFunc(int type)
    {
        UpdateFunState(type);
        // Index 0 sets the state for this screen itself. Any other value outside 1 to 5 only
        // changes the tab highlight.
        if (type == 0)
        {
            Game.Instance.SetGameState(GameState.GameState_funcUI);
        }
        else if(type==1)
        {
            Game.Instance.SetGameState(GameState.GameState_JiuHuiUI);
        }
        else if(type==2)
        {
            Game.Instance.SetGameState(GameState.GameState_zichanUI);
        }
        else if(type==3)
        {
            Game.Instance.SetGameState(GameState.GameState_targetUI);
        }
        else if(type==4)
        {
            //成就界面
            Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
        }
        else if(type==5)
        {
            Game.Instance.SetGameState(GameState.GameState_settUI);
        }
    }
}
