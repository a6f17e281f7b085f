using UnityEngine;

/// <summary>
/// 列表格子
/// </summary>
public class ScroViewCell : MonoBehaviour
{
    public CellDataInfo CellData
    {
        set;get;
    }
}
