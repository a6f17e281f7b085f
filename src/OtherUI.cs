/*
 * Shows three buff offers paid with diamonds, in children named buff0 to buff2. Init gives each
 * buy button a handler that keeps its own index. UpdateShow fills the name, cost, effect and
 * bought state of each cell. Cell i reads its cost and effect with index i+3 but its bought state
 * with index i. BuyClick refuses when the buff is already bought or the diamonds are short;
 * otherwise it subtracts the cost, marks the state, and refreshes the player info, the produce
 * list and this panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石购买转世效果: 状态 0..2 对应效果 3..5
/// </summary>
public class OtherUI : MonoBehaviour, IUIManager
{
    private const int buffSize = 3;

    public void Init()
    {
        for (int i = 0; i < buffSize; ++i)
        {
            // A fresh copy is made on each pass, so every lambda keeps its own index. If the
            // lambdas captured i itself, all three buttons would call BuyClick(3), the value the
            // loop ends on.
            int index = i;
            Button buy = transform.Find(string.Format("buff{0}", i)).Find("buy").GetComponent<Button>();
            buy.onClick.AddListener(() => BuyClick(index));
            buy.transform.Find("Text").GetComponent<Text>().text = LgManager.GetLgById(1514);
        }
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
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

    private void UpdateShow()
    {
        GameDataManager data = Game.GameDataManager;
        for (int i = 0; i < buffSize; ++i)
        {
            Transform cell = transform.Find(string.Format("buff{0}", i));
            cell.Find("name").GetComponent<Text>().text = LgManager.GetLgById(1560 + i);
            cell.Find("cost").GetComponent<Text>().text = string.Format(LgManager.GetLgById(1563), data.GetZhuanShiCost(i + 3).ToString().MoneySplit());
            cell.Find("buff").GetComponent<Text>().text = string.Format(LgManager.GetLgById(46), LgManager.GetLgById(1564), data.GetZhuanShiBuff(i + 3));
            // A state above 0 shows text 1512, the same text BuyClick uses when the buff is
            // already bought; otherwise text 1513 is shown.
            cell.Find("state").GetComponent<Text>().text = LgManager.GetLgById(0 < data.GetZhunshiState(i) ? 1512 : 1513);
        }
    }

    private void BuyClick(int index)
    {
        GameDataManager data = Game.GameDataManager;
        int cost = data.GetZhuanShiCost(index + 3);
        // The bought check comes first, so an owned buff reports 1512 even when the diamonds would
        // be short.
        if (0 < data.GetZhunshiState(index))
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(1512), LogType.LogType_error);
            return;
        }
        if (data.GetZhunshiNum() < cost)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(1566), LogType.LogType_error);
            return;
        }
        data.AddZhunShi(-cost);
        data.SetZhunshiState(index);
        Game.Instance.UpdatePersonShowInfo();
        Game.Instance.FuncUI.UpdateProduceList();
        UpdateShow();
    }
}
