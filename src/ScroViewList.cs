/*
 * Fills a list of cells that already exist as children named cell0, cell1 and so on under
 * Viewport/Content; InitInfo must run first to find that node. UpdateShow looks up and caches
 * cells only when the list grows beyond those seen so far. It shows and fills one cell per item
 * through onUpdateDelegate and hides any extra cells.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动态列表: 每项一个格子, 格子由 onUpdateDelegate 填写
/// </summary>
public class ScroViewList : MonoBehaviour
{
    private Transform content;
    private List<ScroViewCell> cellList = new List<ScroViewCell>();
    public ScroViewUpdateDelegate onUpdateDelegate;

    public float SpaceRow
    {
        set;get;
    }

    public void InitInfo()
    {
        content = transform.Find("Viewport/Content");
    }

    public void UpdateShow(List<CellDataInfo> infoList, bool isResetPos)
    {
        for (int i = 0; i < infoList.Count; ++i)
        {
            if (cellList.Count <= i)
            {
                // Cells are only looked up, never created, so Content must already hold a cell for
                // every index. A list of 33 achievements needs cell0 to cell32.
                cellList.Add(content.Find(string.Format("cell{0}", i)).GetComponent<ScroViewCell>());
            }
            ScroViewCell cell = cellList[i];
            cell.gameObject.SetActive(true);
            // The data is set before the callback, so click handlers can read it back from the
            // cell, as ChengJiuUI.GetClick does.
            cell.CellData = infoList[i];
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell, infoList[i]);
            }
        }
        for (int i = infoList.Count; i < cellList.Count; ++i)
        {
            cellList[i].gameObject.SetActive(false);
        }
    }
}
