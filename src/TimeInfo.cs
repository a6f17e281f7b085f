public struct TimeInfo
{
    public int  totalDay;      //游戏开始第0天
    public int year;           //这个地区服务器开始运营的 年份.
    public int month;          //地区月份
    public int day;            //这个月的天数
    public int weekDay;        //周几  0:周日
    public bool IsMonthEnd()
    {
        // Treats day 30 as the end of every month.
        return day == 30;
    }
};
