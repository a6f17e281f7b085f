// 替身: 网络时钟 (NetWorkTime); 这里用本机时钟。
public class NetWorkTime
{
    public System.DateTime GetCurrentTime()
    {
        return System.DateTime.Now;
    }
}
