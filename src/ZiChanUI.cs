/*
 * Sells cars and beach villas from GlobaleData's two lists, each item drawn in a prebuilt cell
 * named car0, car1 and so on, or shatan0 and so on. Init binds each cell's buy button to BuyClick
 * with the item's kind and index. Show redraws all cells from GameDataManager's ownership flags,
 * and a purchase deducts the price, records ownership and redraws.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 资产: 购买汽车和沙滩别墅
/// </summary>
public class ZiChanUI : MonoBehaviour, IUIManager
{
    private Transform carNode;
    private Transform shaTanNode;

    public void Init()
    {
        carNode = transform.Find("carlist");
        shaTanNode = transform.Find("shatanlist");
        for (int i = 0; i < GlobaleData.GetCarSize(); ++i)
        {
            // Each pass copies i, so every listener keeps its own index; a lambda capturing i
            // itself would see its final value, one past the last cell.
            int index = i;
            InitCell(carNode.Find(string.Format("car{0}", i)), () => BuyClick(true, index));
        }
        for (int i = 0; i < GlobaleData.GetShaTanSize(); ++i)
        {
            int index = i;
            InitCell(shaTanNode.Find(string.Format("shatan{0}", i)), () => BuyClick(false, index));
        }
        Hide();
    }

    private void InitCell(Transform cell, UnityAction buyEvent)
    {
        Button buy = cell.Find("buy").GetComponent<Button>();
        buy.onClick.AddListener(buyEvent);
        buy.transform.Find("Text").GetComponent<Text>().text = LgManager.GetLgById(1514);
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

    private void UpdateShow()
    {
        for (int i = 0; i < GlobaleData.GetCarSize(); ++i)
        {
            CarCell car = GlobaleData.GetCarCell(i);
            // The cell is looked up by the same name Init used, so car i on screen always shows
            // GlobaleData car i and its ownership flag.
            UpdateCell(carNode.Find(string.Format("car{0}", i)), car.name, car.des, car.Price(), Game.GameDataManager.IsGetCar(i));
        }
        for (int i = 0; i < GlobaleData.GetShaTanSize(); ++i)
        {
            ShaTanCell shatan = GlobaleData.GetShaTanCell(i);
            UpdateCell(shaTanNode.Find(string.Format("shatan{0}", i)), shatan.name, shatan.des, shatan.Price(), Game.GameDataManager.IsGetShaTan(i));
        }
    }

    private void UpdateCell(Transform cell, string name, string des, long price, bool isGet)
    {
        cell.Find("name").GetComponent<Text>().text = name;
        cell.Find("des").GetComponent<Text>().text = des;
        cell.Find("price").GetComponent<Text>().text = string.Format(LgManager.GetLgById(46), LgManager.GetLgById(1511), price.ToString().MoneySplit());
        cell.Find("state").GetComponent<Text>().text = LgManager.GetLgById(isGet ? 1512 : 1513);
        cell.Find("buy").GetComponent<Button>().SetBtnState(!isGet);
    }

    /// <summary>
    /// 购买: 已拥有不做处理, 金钱不足提示
    /// </summary>
    private void BuyClick(bool isCar, int index)
    {
        GameDataManager data = Game.GameDataManager;
        if (isCar ? data.IsGetCar(index) : data.IsGetShaTan(index))
        {
            return;
        }
        long price = isCar ? GlobaleData.GetCarCell(index).Price() : GlobaleData.GetShaTanCell(index).Price();
        // Ownership is recorded only when DeductMoney returns true; on false, error text 69 is
        // logged and nothing changes.
        if (!data.DeductMoney(price))
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            return;
        }
        if (isCar)
        {
            data.SetGetCar(index);
        }
        else
        {
            data.SetGetShaTan(index);
        }
        // Redraws every cell, so the bought item's state text and button follow the new ownership
        // flag.
        UpdateShow();
    }
}
