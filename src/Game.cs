/*
 * Game is the root component and the hub that other classes reach through the static Instance and
 * GameDataManager. Awake sets both statics, finds each panel by its child name and registers the
 * five tab panels by state. Start initialises every panel, loads the save or starts a new game,
 * opens the main tab and may show an offline-earnings popup. Update passes each frame's time to
 * the data manager, refreshes the clock and produce list about once a second, turns every queued
 * upgrade event into a log message and calls SaveCDK.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏入口: 引擎启动的组件, 持有数据和各个界面
/// </summary>
public class Game : MonoBehaviour
{
    private float updateTime = 0;
    /// <summary>
    /// Holds only the tab panels. FuncUI is missing on purpose, because SetGameState treats it as
    /// the frame that stays visible.
    /// </summary>
    private Dictionary<GameState, IUIManager> stateUIList = new Dictionary<GameState, IUIManager>();

    public static Game Instance
    {
        get;
        private set;
    }

    public static GameDataManager GameDataManager
    {
        get;
        private set;
    }

    public NetWorkTime NetWorkTime { get; private set; }
    public FuncUI FuncUI { get; private set; }
    public InputUI InputUI { get; private set; }
    public PopBox PopBox { get; private set; }
    public LogTextUI LogTextUI { get; private set; }
    public GuaJiUI GuaJiUI { get; private set; }
    public SignInUI SignInUI { get; private set; }
    public OtherUI OtherUI { get; private set; }
    public JiuHuiUI JiuHuiUI { get; private set; }
    public ZiChanUI ZiChanUI { get; private set; }
    public TargetUI TargetUI { get; private set; }
    public ChengJiuUI ChengJiuUI { get; private set; }
    public SetUI SetUI { get; private set; }

    void Awake()
    {
        // Set first, because the panels' Init and click handlers reach the other panels and the
        // data through Game.Instance.
        Instance = this;
        GameDataManager = GetComponent<GameDataManager>();
        NetWorkTime = new NetWorkTime();
        FuncUI = transform.Find("FuncUI").GetComponent<FuncUI>();
        JiuHuiUI = transform.Find("JiuHuiUI").GetComponent<JiuHuiUI>();
        ZiChanUI = transform.Find("ZiChanUI").GetComponent<ZiChanUI>();
        TargetUI = transform.Find("TargetUI").GetComponent<TargetUI>();
        ChengJiuUI = transform.Find("ChengJiuUI").GetComponent<ChengJiuUI>();
        SetUI = transform.Find("SetUI").GetComponent<SetUI>();
        SignInUI = transform.Find("SignInUI").GetComponent<SignInUI>();
        OtherUI = transform.Find("OtherUI").GetComponent<OtherUI>();
        GuaJiUI = transform.Find("GuaJiUI").GetComponent<GuaJiUI>();
        InputUI = transform.Find("InputUI").GetComponent<InputUI>();
        PopBox = transform.Find("PopBox").GetComponent<PopBox>();
        LogTextUI = transform.Find("LogTextUI").GetComponent<LogTextUI>();
        stateUIList.Add(GameState.GameState_JiuHuiUI, JiuHuiUI);
        stateUIList.Add(GameState.GameState_zichanUI, ZiChanUI);
        stateUIList.Add(GameState.GameState_targetUI, TargetUI);
        stateUIList.Add(GameState.GameState_chengJiuUI, ChengJiuUI);
        stateUIList.Add(GameState.GameState_settUI, SetUI);
    }

    void Start()
    {
        // Every panel must finish Init before SetGameState below, since Show relies on the fields
        // Init caches.
        IUIManager[] uiList = { FuncUI, JiuHuiUI, ZiChanUI, TargetUI, ChengJiuUI, SetUI, SignInUI, OtherUI, GuaJiUI, InputUI, PopBox, LogTextUI };
        foreach (IUIManager ui in uiList)
        {
            ui.Init();
        }
        // When OpenFile returns false, no save was loaded and a new game starts with an empty
        // name.
        if (!GameDataManager.OpenFile())
        {
            GameDataManager.NewGame(string.Empty);
        }
        SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();
        //离线收益
        if (0 < GameDataManager.OffLineTime)
        {
            int ori = 0, ads = 0;
            GlobaleData.GetGuaJiRate(ref ori, ref ads);
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(1000);
            info.des = string.Format(LgManager.GetLgById(1001), GameDataManager.OffLineTime.TimeToStr(), GameDataManager.OffLineProfit.ToString().MoneySplit())
                + string.Format(LgManager.GetLgById(304), GameDataManager.IsAdsGuaJi_Temp ? ads : ori);
            info.btnTitle[0] = LgManager.GetLgById(34);
            PopBox.Show(info);
        }
        // The flag is reset whether or not a popup was shown, so it counts only for the offline
        // time just settled.
        GameDataManager.SetIsAdsGuaJi(false);
    }

    void Update()
    {
        UpdateEvent(Time.deltaTime);
        // The timer is reset to 0 instead of having 1 subtracted, so any extra time is dropped.
        // With frames of 0.7 s the sum goes 0.7 and then 1.4, the refresh fires and the sum
        // restarts at 0, so the refresh runs every 1.4 s.
        updateTime += Time.deltaTime;
        if (1 <= updateTime)
        {
            updateTime = 0;
            FuncUI.UpdateTime();
            FuncUI.UpdateProduceList();
            // The party panel is refreshed only while visible, which makes its remaining time
            // count down on screen.
            if (JiuHuiUI.gameObject.activeSelf)
            {
                JiuHuiUI.UpdateShow();
            }
        }
        //升级提示
        GameUpgradeTips tips = GameDataManager.GameEventM.GetGameEvent();
        // All upgrade events queued so far are drained in one frame. LogTextUI keeps one text, so
        // when several arrive together only the last message stays visible.
        while (tips != null)
        {
            UpdatePersonShowInfo();
            LogTextUI.Show(string.Format(LgManager.GetLgById(1002), LgManager.GetPersonalLvlStr((int)tips.level), tips.addMoney.ToString().MoneySplit()), LogType.LogType_good);
            tips = GameDataManager.GameEventM.GetGameEvent();
        }
        GameDataManager.ChengJiuM.SaveCDK();
    }

    void OnApplicationQuit()
    {
        GameDataManager.SaveGame();
    }

    public void UpdateEvent(float dt)
    {
        GameDataManager.UpdateEvent(dt);
    }

    public void UpdatePersonShowInfo()
    {
        FuncUI.UpdatePersonInfo();
    }

    /// <summary>
    /// FuncUI 一直作为框架(顶栏, 页签); 选中的页签界面显示, 其他隐藏
    /// </summary>
    public void SetGameState(GameState state)
    {
        // Only the main state shows FuncUI's own scroll list. In that state no key in stateUIList
        // matches, so every tab panel is hidden.
        FuncUI.transform.Find("Scroll View").gameObject.SetActive(state == GameState.GameState_funcUI);
        foreach (KeyValuePair<GameState, IUIManager> item in stateUIList)
        {
            if (item.Key == state)
            {
                item.Value.Show();
            }
            else
            {
                item.Value.Hide();
            }
        }
        if (state == GameState.GameState_funcUI)
        {
            FuncUI.Show();
        }
    }
}
