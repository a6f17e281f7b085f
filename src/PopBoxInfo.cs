/// <summary>
/// 弹框信息; onClickEvent 返回 0 关闭, 返回 1 保持打开
/// </summary>
public class PopBoxInfo
{
    public string title = string.Empty;
    public string des;
    public string[] btnTitle = new string[2];
    public bool isShowClose;
    public PopBoxDelegate onClickEvent;

    public PopBoxInfo(string des)
    {
        this.des = des;
    }
}
