/*
 * Base for the xUnit game tests. Each test object points Application.persistentDataPath at a new
 * temp folder, and Dispose deletes that folder. Parallel runs are off because that path is one
 * static value. Tests drive the game through Player commands, fail on any output that starts with
 * error or unknown, read node values off Player's text screen, and can rewrite the
 * personalinfo2.xml save so a game starts from chosen money, attributes and line levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 每个测试在新的存档目录里像播放器一样启动游戏
public abstract class GameTest : IDisposable
{
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Application.persistentDataPath = saveDir;
        Directory.CreateDirectory(saveDir);
    }

    public void Dispose()
    {
        Directory.Delete(saveDir, true);
    }

    protected string SavePath
    {
        get
        {
            return Path.Combine(saveDir, "personalinfo2.xml");
        }
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            string output = Player.Execute(line);
            Assert.True(!output.StartsWith("error") && !output.StartsWith("unknown"), line + ": " + output);
        }
    }

    // 画面上路径以 path 结尾的第一个节点的值, 不显示时为 null
    protected string Value(string path)
    {
        // Each screen line is a path, two spaces and a value; for a line ending top/totalMoney
        // followed by "金钱:4,100", Value("top/totalMoney") returns the quoted part after the two
        // spaces.
        string line = Player.Show(string.Empty).Split('\n').FirstOrDefault(l => l.Split("  ")[0].EndsWith(path));
        return line == null ? null : line.Substring(line.IndexOf("  ") + 2);
    }

    protected void Restart()
    {
        Run("quit");
        Player.Start();
    }

    // 改存档的属性, lineLevels 依次给产业设等级, 0 为未打开; lt 默认设为稍后, 不计离线
    protected void EditSave(string[] attrs, params int[] lineLevels)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(SavePath);
        XmlElement root = doc.DocumentElement;
        root.SetAttribute("lt", DateTime.Now.AddMinutes(1).ToString());
        // attrs holds name, value pairs and is applied after the default lt, so a pair can replace
        // it.
        for (int i = 0; i < attrs.Length; i += 2)
        {
            root.SetAttribute(attrs[i], attrs[i + 1]);
        }
        XmlNode list = root.SelectSingleNode("producelist");
        list.RemoveAll();
        for (int i = 0; i < lineLevels.Length; ++i)
        {
            XmlElement produce = doc.CreateElement("produce");
            produce.SetAttribute("type", i.ToString());
            produce.SetAttribute("isopen", lineLevels[i] > 0 ? "1" : "0");
            produce.SetAttribute("pt", "0");
            produce.SetAttribute("ut", "0");
            // A closed line is still written with lvl 1: levels 2, 0 give type 0 open at lvl 2 and
            // type 1 closed at lvl 1.
            produce.SetAttribute("lvl", Math.Max(1, lineLevels[i]).ToString());
            list.AppendChild(produce);
        }
        doc.Save(SavePath);
    }

    // 新游戏存档后按 attrs 和 lineLevels 改好再启动
    protected void StartWith(string[] attrs, params int[] lineLevels)
    {
        Player.Start();
        Run("quit");
        EditSave(attrs, lineLevels);
        Player.Start();
    }
}
