/*
 * Checks the main screen end to end through Player commands and values read off the rendered text:
 * unlocking and paying a line, upgrades with and without the ad, renaming, double speed, idle
 * quit, offline pay, save and reload, ranking up and the settings tab. Most expected amounts are
 * exact and build on one another, so a change to prices, payouts or timings shows up here.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainScreenTests : GameTest
{
    [Fact]
    public void NewGameUnlocksTheFirstLineAndItPays()
    {
        Player.Start();
        Assert.Equal("\"赚钱小能手\"", Value("top/hotel"));
        Assert.Equal("\"金钱:4,100\"", Value("top/totalMoney"));
        Assert.Equal("\"钻石:4\"", Value("top/zhuanshi"));
        Assert.Equal("\"声望:0\"", Value("top/shengwang"));
        Assert.Equal("\"1,250\"", Value("cell0/Panel/unlock/money"));
        Assert.Null(Value("cell1/Panel/unlock"));

        Run("click unlock");
        // 4,100 minus the 1,250 unlock price shown for cell0 leaves 2,850.
        Assert.Equal("\"金钱:2,850\"", Value("top/totalMoney"));
        Assert.Equal("\"lvl.1\"", Value("cell0/Image/lvl"));
        Assert.Equal("\"5 + 0\"", Value("cell0/bar/profit"));
        Assert.Equal("(button, off)", Value("cell1/Panel/unlock"));

        Run("wait 9");
        Assert.Equal("\"金钱:2,850\"", Value("top/totalMoney"));
        Run("wait 21");
        // Nothing is paid by 9 seconds; by 30 seconds 15 has come in, three payouts of the 5 shown
        // as profit.
        Assert.Equal("\"金钱:2,865\"", Value("top/totalMoney"));

        // 新游戏用输入的名字
        Game.GameDataManager.Reset();
        Game.GameDataManager.NewGame("大老板");
        Assert.Equal("大老板", Game.GameDataManager.PersonalName);
    }

    [Fact]
    public void UpgradeAsksDeductsCountsDownAndRaisesTheLevel()
    {
        Player.Start();
        Run("click unlock", "click upgrade");
        Assert.Equal("\"升级卖蛋糕需要41金钱，耗时0:00:15\"", Value("PopBox/plane/des"));

        Run("call PopBox.BtnClick 0");
        Assert.Null(Value("PopBox/plane/des"));
        // 2,850 minus the 41 upgrade price leaves 2,809, and the price is gone once button 0 of
        // the box is pressed.
        Assert.Equal("\"金钱:2,809\"", Value("top/totalMoney"));
        Assert.Equal("(button, off)", Value("cell0/upgrade"));
        Assert.Equal("\"升级中\"", Value("cell0/upgrade/Text"));
        Assert.Equal("\"0:00:15\"", Value("cell0/upgrade/leave"));

        Run("wait 15");
        Assert.Equal("\"lvl.2\"", Value("cell0/Image/lvl"));
    }

    [Fact]
    public void UpgradeCostAboveTheMoneyDisablesTheButton()
    {
        StartWith(new[] { "money", "36" }, 1);
        Assert.Equal("(button, off)", Value("cell0/upgrade"));
        Run("click upgrade");
        Assert.Null(Value("PopBox/plane/des"));
        Assert.Equal("\"金钱:36\"", Value("top/totalMoney"));

        // 钱正好等于价格时可以升级
        Run("wait 10");
        // One payout of 5 within 10 seconds brings 36 to 41, exactly the price, and the upgrade
        // leaves 0.
        Assert.Equal("(button)", Value("cell0/upgrade"));
        Run("click upgrade", "call PopBox.BtnClick 0");
        Assert.Equal("\"金钱:0\"", Value("top/totalMoney"));
        Assert.Equal("\"升级中\"", Value("cell0/upgrade/Text"));
    }

    [Fact]
    public void LongUpgradeOffersTheAdThatCutsTheTimeToATenth()
    {
        StartWith(new[] { "money", "100000" }, 6);
        Run("click upgrade");
        Assert.Equal("\"升级卖蛋糕需要524金钱，耗时0:01:00。观看广告可减少90%的时间，只需0:00:06。\"", Value("PopBox/plane/des"));

        Run("call PopBox.BtnClick 0");
        Assert.Null(Value("PopBox/plane/des"));
        // 100,000 minus 524 gives 99,476, and button 0 takes the ad choice, so the countdown
        // starts at 0:00:06, a tenth of the minute.
        Assert.Equal("\"金钱:99,476\"", Value("top/totalMoney"));
        Assert.Equal("\"0:00:06\"", Value("cell0/upgrade/leave"));
        Run("wait 6");
        Assert.Equal("\"lvl.7\"", Value("cell0/Image/lvl"));

        // 高等级的价格超出 int 也不变负, 直接升级扣掉这么多
        StartWith(new[] { "money", "5000000000" }, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1532);
        Run("click cell9/upgrade");
        Assert.StartsWith("\"升级卖石油需要2,724,755,968金钱，耗时15:19:54。", Value("PopBox/plane/des"));
        Run("call PopBox.BtnClick 1");
        // 2,724,755,968 is above the int maximum of 2,147,483,647, and 5,000,000,000 minus it is
        // exactly 2,275,244,032, so the full long price was taken.
        Assert.Equal("\"金钱:2,275,244,032\"", Value("top/totalMoney"));
    }

    [Fact]
    public void RenameFiltersTheNameAndNeedsTheAd()
    {
        Player.Start();
        Run("call FuncUI.EditNameClick", "type InputField", "call InputUI.BtnClickEvent 0");
        // An empty name is refused: the field stays open with empty text and no ad box appears.
        Assert.Equal("[]", Value("InputUI/plane/inputNode/InputField"));
        Assert.Null(Value("PopBox/plane/des"));

        Run("type InputField 老板<\"A\">", "call InputUI.BtnClickEvent 0");
        Assert.Equal("\"观看一段广告后即可改名\"", Value("PopBox/plane/des"));
        Run("call PopBox.BtnClick 0");
        // Each of the four characters <, ", " and > becomes ？, turning 老板<"A"> into 老板？？A？？; the
        // name changes only after the ad box is confirmed.
        Assert.Equal("\"老板？？A？？\"", Value("top/hotel"));
        Assert.Null(Value("InputUI/plane/inputNode/InputField"));
        Assert.Equal(1, Game.GameDataManager.ChengJiuM.GetEditNameCount());

        Run("call FuncUI.EditNameClick", "call InputUI.RandomName");
        string name = Value("InputField").Trim('[', ']');
        // A random name is one of the ten texts 1200 to 1209.
        Assert.Contains(name, Enumerable.Range(1200, 10).Select(LgManager.GetLgById));
    }

    [Fact]
    public void DoubleSpeedCountsDownAndPaysTwiceAsFast()
    {
        Player.Start();
        Run("click unlock", "call FuncUI.DoubleJiaSuClick", "call PopBox.BtnClick 0", "wait 1");
        Assert.Equal("\"加速中\"", Value("jiasu/Text"));
        Assert.Equal("\"0:59:59\"", Value("jiasu/time"));
        Run("wait 9");
        // 2,850 plus 10 within 10 seconds is two payouts of 5, where single speed paid nothing in
        // its first 9.
        Assert.Equal("\"金钱:2,860\"", Value("top/totalMoney"));
        Run("wait 3589.9995", "wait 5");
        Assert.Equal("\"双倍加速\"", Value("jiasu/Text"));
        Assert.Equal("\"\"", Value("jiasu/time"));
    }

    [Fact]
    public void IdleShowsTheRateCountsDownAndQuitsWithTheSave()
    {
        Player.Start();
        Run("call FuncUI.GuaJiClick");
        Assert.Equal("\"挂机收益100%\"", Value("GuaJiUI/destext"));
        Run("click isSelAdsNode", "call GuaJiUI.IsSelPlayAds False");
        // Leaving the ad unselected halves the idle rate from 100% to 50%.
        Assert.Equal("\"挂机收益50%\"", Value("GuaJiUI/destext"));

        Run("click isSelAdsNode", "call GuaJiUI.SureClick");
        // Confirming hides the button and starts a 3 second countdown; the game quits one second
        // after it shows 0, and quitting writes gj=1 to the save.
        Assert.Equal("\"3秒后退出游戏\"", Value("GuaJiUI/destext"));
        Assert.Null(Value("GuaJiUI/surbtn"));
        Run("wait 1");
        Assert.Equal("\"2秒后退出游戏\"", Value("GuaJiUI/destext"));
        Run("wait 2");
        Assert.Equal("\"0秒后退出游戏\"", Value("GuaJiUI/destext"));
        Assert.False(EngineLoop.IsQuit);
        Run("wait 1");
        Assert.True(EngineLoop.IsQuit);
        Assert.Contains("gj=\"1\"", File.ReadAllText(SavePath));
    }

    [Theory]
    [InlineData("1", "挂机收益100%", "金钱:6,450")]
    [InlineData("0", "挂机收益50%", "金钱:4,650")]
    public void OfflineTimeIsPaidAtTheIdleRate(string gj, string rate, string money)
    {
        Player.Start();
        Run("click unlock", "quit");
        // lt two hours back makes 7,200 seconds offline; at 5 every 10 seconds that pays 3,600 at
        // 100%, giving 2,850 + 3,600 = 6,450, or 1,800 at 50%, giving 4,650.
        EditSave(new[] { "gj", gj, "lt", DateTime.Now.AddHours(-2).ToString() }, 1);
        Player.Start();
        Assert.Equal("\"离线收益\"", Value("PopBox/plane/title"));
        Assert.StartsWith("\"离线2:00:0", Value("PopBox/plane/des"));
        Assert.EndsWith(rate + "\"", Value("PopBox/plane/des"));
        Assert.Equal("\"" + money + "\"", Value("top/totalMoney"));
        Run("quit");
        Assert.Contains("gj=\"0\"", File.ReadAllText(SavePath));
    }

    [Fact]
    public void OfflineTimeIsCappedAtOneDayAndPaidInFull()
    {
        Player.Start();
        Run("quit");
        EditSave(new[] { "lt", DateTime.Now.AddDays(-3).ToString(), "money", "5000000000" }, 0, 0, 0, 0, 0, 0, 0, 0, 0, 250);
        Player.Start();
        Assert.Equal(86400, Game.GameDataManager.OffLineTime);
        Assert.Equal("\"离线24:00:00，获得金钱1,257,759,000。挂机收益50%\"", Value("PopBox/plane/des"));
        // At the reported 50%, 5,000,000,000 plus the 1,257,759,000 earned gives 6,257,759,000.
        Assert.Equal("\"金钱:6,257,759,000\"", Value("top/totalMoney"));
    }

    [Fact]
    public void SaveAndLoadKeepTheGame()
    {
        Player.Start();
        Run("click unlock", "call FuncUI.EditNameClick", "type InputField 大老板", "call InputUI.BtnClickEvent 0", "call PopBox.BtnClick 0", "quit");
        EditSave(new[] { "lvl", "3", "sw", "250" }, 4, 2);
        Player.Start();
        // Restart after the edited load saves and loads once more, so the checks below cover a
        // full round trip through the game's own save.
        Restart();
        Assert.Equal("\"大老板\"", Value("top/hotel"));
        Assert.Equal("\"金钱:2,850\"", Value("top/totalMoney"));
        Assert.Equal("\"Lv.3 经理\"", Value("top/level"));
        Assert.Equal("\"声望:250\"", Value("top/shengwang"));
        Assert.Equal("\"lvl.4\"", Value("cell0/Image/lvl"));
        Assert.Equal("\"lvl.2\"", Value("cell1/Image/lvl"));
        Assert.NotNull(Value("cell2/Panel/unlock"));
    }

    [Fact]
    public void MeetingTheGoalRanksUpOnTheFirstFrame()
    {
        StartWith(new[] { "money", "20000", "sw", "10" }, 2, 2, 2);
        Assert.Equal("\"Lv.1 小老板\"", Value("top/level"));
        // Three lines at level 2 with 20,000 money and 10 reputation meet the rank 1 target on the
        // first frame, which adds 40,000 to reach 60,000.
        Assert.Equal("\"金钱:60,000\"", Value("top/totalMoney"));
        Assert.Equal("\"升到Lv.1 小老板，金钱增加40,000\"", Value("LogTextUI/Text"));
    }

    [Fact]
    public void GoalNotMetWhenALineIsShort()
    {
        StartWith(new[] { "money", "20000", "sw", "10" }, 2, 2, 1);
        Assert.Equal("\"Lv.0 摆摊小贩\"", Value("top/level"));
        Assert.Equal("\"金钱:20,000\"", Value("top/totalMoney"));
    }

    [Fact]
    public void SettingsTabOpensAndTheCodeTrickShowsItsBox()
    {
        Player.Start();
        Run("call FuncUI.ClickFunc 5");
        Assert.NotNull(Value("SetUI/key"));
        Assert.Null(Value("cell0/Panel/unlock"));
        Assert.Null(Value("SetUI/cdk/InputField"));
        Run("call FuncUI.ClickFunc 0");
        Assert.Null(Value("SetUI/key"));
        Assert.NotNull(Value("cell0/Panel/unlock"));

        Run("call FuncUI.EditNameClick", "type InputField cdkxl", "call InputUI.BtnClickEvent 1", "call FuncUI.ClickFunc 5");
        // Typing cdkxl in the rename box and pressing button 1 closes the box, and once the
        // settings tab opens, its cdk input field shows.
        Assert.NotNull(Value("SetUI/cdk/InputField"));
        Assert.Null(Value("InputUI/plane/inputNode/InputField"));
    }
}
