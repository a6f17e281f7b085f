// 播放器: 引擎的部分。建立 Game 根节点, 运行帧, 把画面打印成文字, 每行读一个命令。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.Write(Start());
        string line;
        // The quit flag is checked before each read, so once it is set the loop stops without
        // waiting for another line.
        while (!EngineLoop.IsQuit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Execute(line));
        }
        Application.Quit();
    }

    // 建立 Game 并运行第一帧, 返回画面
    public static string Start()
    {
        EngineLoop.Clear();
        new GameObject("Game").AddComponent<Game>();
        // The first frame runs with zero elapsed time, and then the whole active tree is printed,
        // since the filter is empty.
        EngineLoop.Step(0);
        return Show(string.Empty);
    }

    public static string Execute(string line)
    {
        // Splitting drops empty parts, so extra spaces between words don't matter. A command
        // missing its argument throws on words[1], and the catch below turns that into an error
        // line.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        try
        {
            switch (words[0])
            {
                case "show":
                    return Show(words.Length < 2 ? string.Empty : words[1]);
                case "click":
                    Click(FindNode(words[1]));
                    return string.Empty;
                case "call":
                    Call(words[1], words.Skip(2).ToArray());
                    return string.Empty;
                case "type":
                    // The text after the path is joined again with single spaces, so "type name a
                    // b" sets the field to "a b".
                    FindNode(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    return string.Empty;
                case "wait":
                    // Parsing uses the invariant culture, so "0.5" means half a second on any
                    // machine.
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return string.Empty;
                case "quit":
                    Application.Quit();
                    return string.Empty;
            }
            return "unknown command: " + words[0] + "\n";
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by the invoked method in
            // TargetInvocationException, so it is unwrapped here to report the real message.
            Exception inner = e is TargetInvocationException ? e.InnerException : e;
            return "error: " + inner.Message + "\n";
        }
    }

    private static string GetPath(Transform node)
    {
        // The path is built from the root down, for example "Game/SetUI/cdk".
        return node.parent == null ? node.gameObject.name : GetPath(node.parent) + "/" + node.gameObject.name;
    }

    // 激活的节点, 按树的顺序
    private static IEnumerable<Transform> ActiveNodes(Transform node)
    {
        if (!node.gameObject.activeSelf)
        {
            yield break;
        }
        yield return node;
        // The children are copied to an array because this enumeration is lazy, and callers may
        // change the tree between items.
        foreach (Transform child in node.children.ToArray())
        {
            foreach (Transform item in ActiveNodes(child))
            {
                yield return item;
            }
        }
    }

    private static IEnumerable<Transform> AllActiveNodes()
    {
        return EngineLoop.roots.ToArray().SelectMany(ActiveNodes);
    }

    private static Transform FindNode(string path)
    {
        // A "/" is put in front of both strings, so the match must start at a segment boundary.
        // "cdk/sure" matches "Game/SetUI/cdk/sure", but "ure" doesn't. The first match in tree
        // order wins.
        Transform node = AllActiveNodes().FirstOrDefault(t => ("/" + GetPath(t)).EndsWith("/" + path));
        if (node == null)
        {
            throw new ArgumentException("no active object " + path);
        }
        return node;
    }

    public static string Show(string path)
    {
        StringBuilder builder = new StringBuilder();
        foreach (Transform node in AllActiveNodes())
        {
            string nodePath = GetPath(node);
            // Wrapping both sides in slashes lets a filter match whole segments anywhere in the
            // path, including descendants. "SetUI" matches "Game/SetUI/key" but not "Game/SetUIx".
            // An empty filter would become "//", which never matches, so it is let through
            // explicitly.
            if (!("/" + nodePath + "/").Contains("/" + path + "/") && path != string.Empty)
            {
                continue;
            }
            List<string> values = new List<string>();
            // Each node gives at most one line, and only if it has a component listed here. Images
            // print their fill with two decimals, such as fill=0.50.
            foreach (Component comp in node.gameObject.components)
            {
                if (comp is Text)
                {
                    values.Add("\"" + ((Text)comp).text + "\"");
                }
                else if (comp is InputField)
                {
                    values.Add("[" + ((InputField)comp).text + "]");
                }
                else if (comp is Button)
                {
                    values.Add(((Button)comp).interactable ? "(button)" : "(button, off)");
                }
                else if (comp is Toggle)
                {
                    values.Add(((Toggle)comp).isOn ? "(toggle, on)" : "(toggle, off)");
                }
                else if (comp is Image)
                {
                    values.Add("fill=" + ((Image)comp).fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
            }
            if (0 < values.Count)
            {
                builder.Append(nodePath).Append("  ").Append(string.Join(" ", values)).Append('\n');
            }
        }
        return builder.ToString();
    }

    // 点击: 设为当前选中, 可按的按钮调用 onClick, 开关翻转
    private static void Click(Transform node)
    {
        // The selection is set before onClick runs, because handlers such as ChengJiuUI.GetClick
        // find the clicked cell through currentSelectedGameObject. A disabled button is still
        // selected but doesn't fire.
        UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject = node.gameObject;
        Button button = node.gameObject.components.OfType<Button>().FirstOrDefault();
        if (button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
        Toggle toggle = node.gameObject.components.OfType<Toggle>().FirstOrDefault();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
    }

    // 编辑器里按钮连接的方法: UI.Method 参数
    private static void Call(string target, string[] args)
    {
        // The method is found by name and argument count only, and the first public match is
        // taken. A target without a dot fails on names[1] and is reported as an error.
        string[] names = target.Split('.');
        Component comp = null;
        EngineLoop.ForEachComponent(false, c =>
        {
            if (comp == null && c.GetType().Name == names[0])
            {
                comp = c;
            }
        });
        if (comp == null)
        {
            throw new ArgumentException("no component " + names[0]);
        }
        MethodInfo method = comp.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; ++i)
        {
            // Each argument is converted to the parameter's type with the invariant culture, so
            // "call PopBox.BtnClick 0" passes the int 0.
            values[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
        }
        method.Invoke(comp, values);
    }
}
