// 替身: 广告服务。这里没有广告网络: 每个广告都算播放完毕, 计入成就, 然后以 AdsState_playOk 回调。
public enum AdsState
{
    AdsState_playOk,
    AdsState_playFail,
}

public enum GameUAPP_Event
{
    playads_monthend,
    playads_editname,
    playads_peixun,
}

public class PalyAdsInfo
{
    public PalyAdsCallBack palyAdsCallBack;
    public AdsState asdState = AdsState.AdsState_playFail;
}

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void PlayAds(PalyAdsInfo info, GameUAPP_Event gameEvent)
    {
        Game.GameDataManager.ChengJiuM.AddPlayAdsCount();
        info.asdState = AdsState.AdsState_playOk;
        if (info.palyAdsCallBack != null)
        {
            info.palyAdsCallBack(info);
        }
    }
}
