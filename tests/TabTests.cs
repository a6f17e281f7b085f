/*
 * Drives the game through its menu tabs with scripted calls, clicks and waits, then checks both
 * displayed text and the save files on disk. The tests use members of the shared GameTest base:
 * Player.Start, Run, Value, Restart, EditSave, SavePath and saveDir. Most tests follow one
 * pattern: act, quit or restart, then assert that the change survived. Some tests edit the save
 * between sessions to reach thresholds without playing up to them. Value returns a quoted string
 * for text, a parenthesised descriptor for buttons, and null when nothing is found.
 */
using System.IO;
using System.Linq;
using Xunit;

public class TabTests : GameTest
{
    [Fact]
    public void PartyCostsMoneyRunsAndPaysReputation()
    {
        // A fresh start has 4,100 money. The first party costs 1,600, so starting one leaves
        // 2,500.
        Player.Start();
        Run("call FuncUI.ClickFunc 1");
        Assert.Equal("\"花费:1,600\"", Value("JiuHuiUI/cost"));
        Assert.Equal("\"时长:0:18:00\"", Value("JiuHuiUI/time"));
        Assert.Equal("\"奖励声望:10\"", Value("JiuHuiUI/sw"));
        Assert.Null(Value("cell0/Panel/unlock"));

        Run("call JiuHuiUI.BeginClick", "wait 1");
        Assert.Equal("\"金钱:2,500\"", Value("top/totalMoney"));
        Assert.Equal("\"剩余时间:0:17:59\"", Value("JiuHuiUI/lefttime"));
        // Starting again while a party is still running is rejected and charges nothing, so money
        // stays at 2,500.
        Run("call JiuHuiUI.BeginClick");
        Assert.Equal("\"酒会进行中\"", Value("LogTextUI/Text"));
        Assert.Equal("\"金钱:2,500\"", Value("top/totalMoney"));

        // The earlier wait of 1 plus this wait of 1079 makes 1080 seconds, which is the full
        // 0:18:00 duration, so the reward of 10 is paid. The next start then costs 2,500 − 1,600 =
        // 900.
        Run("wait 1079");
        Assert.Equal("\"声望:10\"", Value("top/shengwang"));
        Assert.Equal("\"上次获得声望:10\"", Value("JiuHuiUI/lastsw"));
        Run("call JiuHuiUI.BeginClick");
        Assert.Equal("\"金钱:900\"", Value("top/totalMoney"));

        // With 900 money, every start in this line is refused because it is below the 1,600 cost.
        // The long waits confirm that no hidden party is running and that the timer stays at zero.
        Run("call JiuHuiUI.BeginClick", "wait 1079.9995", "wait 5", "call JiuHuiUI.BeginClick");
        Assert.Equal("\"金钱不足\"", Value("LogTextUI/Text"));
        Assert.Equal("\"金钱:900\"", Value("top/totalMoney"));
        Assert.Equal("\"剩余时间:0:00:00\"", Value("JiuHuiUI/lefttime"));

        // Switching back to tab 0 removes the party panel's text and shows the unlock control
        // again.
        Run("call FuncUI.ClickFunc 0");
        Assert.Null(Value("JiuHuiUI/cost"));
        Assert.NotNull(Value("cell0/Panel/unlock"));
    }

    [Fact]
    public void AssetsAreBoughtOnceAndKept()
    {
        Player.Start();
        Run("call FuncUI.ClickFunc 2");
        Assert.Equal("\"家用轿车\"", Value("car0/name"));
        Assert.Equal("\"价格:1,000,000\"", Value("car0/price"));
        Assert.Equal("\"未拥有\"", Value("car0/state"));
        Assert.Equal("\"价格:20,000,000,000\"", Value("shatan5/price"));
        Run("click car0/buy");
        // At 4,100 money the 1,000,000 car cannot be bought, and the failed purchase charges
        // nothing.
        Assert.Equal("\"金钱不足\"", Value("LogTextUI/Text"));
        Assert.Equal("\"金钱:4,100\"", Value("top/totalMoney"));

        Restart();
        Run("quit");
        // Giving the save 10,000,000,000,000 money makes every purchase affordable.
        EditSave(new[] { "money", "10000000000000" });
        Player.Start();
        // car1 is clicked twice, but only one purchase is charged. Money ends at
        // 9,999,985,000,000, which means car1 and shatan0 together cost 15,000,000.
        Run("call FuncUI.ClickFunc 2", "click car1/buy", "click car1/buy", "click shatan0/buy");
        Assert.Equal("\"已拥有\"", Value("car1/state"));
        Assert.Equal("\"已拥有\"", Value("shatan0/state"));
        Assert.Equal("\"金钱:9,999,985,000,000\"", Value("top/totalMoney"));

        Restart();
        Run("call FuncUI.ClickFunc 2");
        Assert.Equal("\"已拥有\"", Value("car1/state"));
        Assert.Equal("\"未拥有\"", Value("car0/state"));
        // Ownership is saved as one digit per item. car1 sets the second digit of carinfo, and
        // shatan0 sets the first digit of shatan info.
        Assert.Contains("carinfo=\"01000000000000000000\" shataninfo=\"10000000000000000000\"", File.ReadAllText(SavePath));

        Assert.False(Game.GameDataManager.ChengJiuM.GetChengJiuInfo(ChengJiuType.ChengJiuType_car).IsFinish);
        // Buying car0 and car2 to car5 adds to the car1 already owned, giving six cars. The wait
        // of 1 lets the car achievement be re-evaluated before the check.
        Run("click car0/buy", "click car2/buy", "click car3/buy", "click car4/buy", "click car5/buy", "wait 1");
        Assert.True(Game.GameDataManager.ChengJiuM.GetChengJiuInfo(ChengJiuType.ChengJiuType_car).IsFinish);
    }

    [Fact]
    public void GoalsListEveryRankAndWhichIsReached()
    {
        Player.Start();
        Run("call FuncUI.ClickFunc 3");
        // Exactly thirteen goal ranks are listed, cell0 to cell12, and no cell13 exists.
        Assert.Equal("\"Lv.13 商业之神\"", Value("cell12/name"));
        Assert.Null(Value("cell13/name"));
        Assert.Equal("\"Lv.1 小老板\"", Value("cell0/name"));
        Assert.Equal("\"金钱:20,000\"", Value("cell0/money"));
        Assert.Equal("\"声望:10\"", Value("cell0/sw"));
        Assert.Equal("\"卖蛋糕 Lv.2  卖食物 Lv.2  卖衣服 Lv.2\"", Value("cell0/produce"));
        Assert.Equal("\"金钱增加2倍\"", Value("cell0/buff"));
        Assert.Equal("\"未达成\"", Value("cell0/state"));

        Run("quit");
        // The money and reputation values match cell0's thresholds exactly, so the test checks
        // that meeting the threshold counts as reached. cell1 stays unreached.
        EditSave(new[] { "money", "20000", "sw", "10" }, 2, 2, 2);
        Player.Start();
        Run("call FuncUI.ClickFunc 3");
        Assert.Equal("\"已达成\"", Value("cell0/state"));
        Assert.Equal("\"未达成\"", Value("cell1/state"));
    }

    [Fact]
    public void AchievementsShowProgressAndRewardsAreTakenOnce()
    {
        Player.Start();
        Run("call FuncUI.ClickFunc 4");
        // There are 33 achievements in total.
        Assert.Equal("\"已完成 0/33\"", Value("ChengJiuUI/finish"));
        Assert.Equal("\"晋升Lv.1\"", Value("cell0/name"));
        Assert.Equal("\"等级达到Lv.1\"", Value("cell0/des"));
        Assert.Equal("\"进度 0/1\"", Value("cell0/value"));
        Assert.Equal("\"1,000\"", Value("cell0/reward"));
        Assert.Equal("\"声望之星2\"", Value("cell22/name"));
        Assert.Equal("\"声望达到1000\"", Value("cell22/des"));
        Assert.Equal("\"双倍加速 0:05:00\"", Value("cell25/reward"));
        // cell0's claim button starts disabled, so clicking it leaves the starting diamond count
        // of 4 unchanged.
        Assert.Equal("(button, off)", Value("cell0/get"));
        Run("click cell0/get");
        Assert.Equal("\"钻石:4\"", Value("top/zhuanshi"));

        for (int i = 0; i < 5; ++i)
        {
            // Each pass starts double speed and confirms the popup with button 0. Five passes
            // complete cell13's 5/5 progress.
            Run("call FuncUI.DoubleJiaSuClick", "call PopBox.BtnClick 0");
        }
        Run("wait 1", "call FuncUI.ClickFunc 4");
        Assert.Equal("\"进度 5/5\"", Value("cell13/value"));
        Assert.Equal("(button)", Value("cell13/get"));
        // Claiming cell13 adds one diamond, from 4 to 5. The button is then disabled, and the
        // state survives a restart.
        Run("click cell13/get");
        Assert.Equal("\"钻石:5\"", Value("top/zhuanshi"));
        Assert.Equal("(button, off)", Value("cell13/get"));
        Assert.Equal("\"已领取\"", Value("cell13/get/Text"));

        Restart();
        Run("call FuncUI.ClickFunc 4");
        Assert.Equal("\"已完成 1/33\"", Value("ChengJiuUI/finish"));
        Assert.Equal("\"已领取\"", Value("cell13/get/Text"));
        Assert.Equal("\"钻石:5\"", Value("top/zhuanshi"));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void AllAchievementFinishesOnlyAfterEveryOther(int first, bool isFinish)
    {
        // Range(0, 32) writes entries for types 0 to 31, while Range(1, 31) leaves out type 0. The
        // "all" achievement finishes only when every one of the 32 other types has an entry.
        string entries = string.Concat(Enumerable.Range(first, 32 - first).Select(i => "<chengjiu type=\"" + i + "\" isGet=\"0\"/>"));
        File.WriteAllText(Path.Combine(saveDir, "presonal_chengjiu2.xml"), "<kakaku keyindex=\"123\" cdkindex=\"\"><chengjiulist playads=\"0\" editname=\"0\">" + entries + "</chengjiulist><tail/></kakaku>");
        Player.Start();
        Assert.Equal(isFinish, Game.GameDataManager.ChengJiuM.GetChengJiuInfo(ChengJiuType.ChengJiuType_all).IsFinish);
    }

    [Fact]
    public void SettingsKeepTheKeyStoreTheCodeAndRestart()
    {
        Player.Start();
        Run("call FuncUI.ClickFunc 5");
        string key = Value("SetUI/key");
        // The key is exactly seven digits. It stays the same across restarts, and it must also
        // survive the in-game restart at the end of the test.
        Assert.Matches("^\"密钥:[0-9]{7}\"$", key);
        Restart();
        Run("call FuncUI.ClickFunc 5");
        Assert.Equal(key, Value("SetUI/key"));

        // The name entry is confirmed with button 1 before the code is typed into cdk/InputField
        // and confirmed. The code is stored as cdkindex in the achievement file.
        Run("call FuncUI.EditNameClick", "type InputField cdkxl", "call InputUI.BtnClickEvent 1", "type cdk/InputField ABC123", "call SetUI.CDKSureClick");
        Assert.Contains("cdkindex=\"ABC123\"", File.ReadAllText(Path.Combine(saveDir, "presonal_chengjiu2.xml")));
        Run("quit");
        EditSave(new[] { "zs", "1000" });
        Player.Start();
        Run("call FuncUI.EditNameClick", "type InputField cdkxl", "call InputUI.BtnClickEvent 1", "call FuncUI.ClickFunc 5");
        Assert.Equal("[ABC123]", Value("cdk/InputField"));
        // A stored code alone does not turn on ad removal.
        Assert.False(Game.GameDataManager.ChengJiuM.IsRemoveAds());

        for (int i = 0; i < 5; ++i)
        {
            Run("call FuncUI.DoubleJiaSuClick", "call PopBox.BtnClick 0");
        }
        Run("call FuncUI.OtherClick", "click buff0/buy", "call FuncUI.ClickFunc 1", "call JiuHuiUI.BeginClick");
        // Choosing button 1 in the restart popup cancels it, so the progress made since startup
        // (the buff, the party and the unlock) keeps money at 1,250.
        Run("call FuncUI.ClickFunc 0", "click unlock", "wait 1", "call SetUI.RestartClick", "call PopBox.BtnClick 1");
        Assert.Equal("\"金钱:1,250\"", Value("top/totalMoney"));
        // Choosing button 0 confirms the restart. Money returns to 4,100, unlocks return to their
        // initial state, buffs are lost and the party timer clears. The finished double-speed
        // achievement is kept.
        Run("call SetUI.RestartClick", "call PopBox.BtnClick 0");
        Assert.Equal("\"金钱:4,100\"", Value("top/totalMoney"));
        Assert.Equal("\"赚钱小能手\"", Value("top/hotel"));
        Assert.NotNull(Value("cell0/Panel/unlock"));
        Assert.Null(Value("cell1/Panel/unlock"));
        Assert.Null(Value("SetUI/key"));
        Assert.True(Game.GameDataManager.ChengJiuM.GetChengJiuInfo(ChengJiuType.ChengJiuType_playads_0).IsFinish);
        Assert.Equal("\"双倍加速\"", Value("jiasu/Text"));
        Run("call FuncUI.ClickFunc 1");
        Assert.Equal("\"剩余时间:0:00:00\"", Value("JiuHuiUI/lefttime"));
        Run("call FuncUI.OtherClick");
        Assert.Equal("\"未拥有\"", Value("buff0/state"));
        Run("quit");
        // After quitting, the save holds zeroed zs0 to zs2 and zeroed dt and jt.
        Assert.Contains("zs0=\"0\" zs1=\"0\" zs2=\"0\"", File.ReadAllText(SavePath));
        Assert.Contains("dt=\"0\" jt=\"0\"", File.ReadAllText(SavePath));
        // Substring(4, 7) skips the quote and the three label characters and takes the seven
        // digits. int.Parse then drops any leading zeros to match how keyindex is written.
        Assert.Contains("keyindex=\"" + int.Parse(key.Substring(4, 7)) + "\"", File.ReadAllText(Path.Combine(saveDir, "presonal_chengjiu2.xml")));
    }

    [Fact]
    public void SignInOncePerDay()
    {
        Player.Start();
        Assert.Equal("(button)", Value("FuncUI/signinbtn"));
        Run("call FuncUI.SignInClick");
        Assert.Equal("\"签到成功\"", Value("SignInUI/des"));
        Assert.Null(Value("FuncUI/signinbtn"));
        // Signing in is recorded in the save, so after a restart the button stays hidden and a
        // repeat sign-in is refused.
        Restart();
        Assert.Null(Value("FuncUI/signinbtn"));
        Run("call FuncUI.SignInClick");
        Assert.Equal("\"今天已经签到过了\"", Value("SignInUI/des"));
    }

    [Fact]
    public void DiamondBuffsAreBoughtOnceAndAddProfit()
    {
        Player.Start();
        Run("call FuncUI.OtherClick");
        Assert.Equal("\"资产开发机\"", Value("buff0/name"));
        Assert.Equal("\"花费1,000钻石\"", Value("buff2/cost"));
        Assert.Equal("\"收益加成:25\"", Value("buff2/buff"));
        Run("click buff0/buy");
        // Starting with 4 diamonds, buying buff0 fails and costs nothing.
        Assert.Equal("\"钻石不足\"", Value("LogTextUI/Text"));
        Assert.Equal("\"钻石:4\"", Value("top/zhuanshi"));

        Run("quit");
        EditSave(new[] { "zs", "1000" }, 1);
        Player.Start();
        // With 1,000 diamonds, buff0 costs 300 and leaves 700. cell0's profit then shows a bonus
        // of 25 alongside its base of 5.
        Run("call FuncUI.OtherClick", "click buff0/buy");
        Assert.Equal("\"钻石:700\"", Value("top/zhuanshi"));
        Assert.Equal("\"已拥有\"", Value("buff0/state"));
        Assert.Equal("\"5 + 25\"", Value("cell0/bar/profit"));
        // A second purchase is refused as already owned and charges nothing. Ownership survives a
        // restart.
        Run("click buff0/buy");
        Assert.Equal("\"已拥有\"", Value("LogTextUI/Text"));
        Assert.Equal("\"钻石:700\"", Value("top/zhuanshi"));
        Restart();
        Run("call FuncUI.OtherClick");
        Assert.Equal("\"已拥有\"", Value("buff0/state"));
    }
}
