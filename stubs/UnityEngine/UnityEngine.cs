// 引擎替身: Unity 引擎 (UnityEngine) 的简单替身, 只有游戏调用的成员。
// 没有场景文件, 所以替身代替场景: Find 创建缺少的子节点, GetComponent 添加缺少的组件,
// AddComponent 用同名子节点填充空的 [SerializeField] 组件字段。EngineLoop 运行帧。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine tied to this behaviour and stops it when the GameObject is
            // deactivated; here nothing is returned and the routine keeps running after
            // deactivation.
            EngineLoop.StartCoroutine(routine);
        }
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.roots.Add(transform);
        }

        public bool activeSelf
        {
            get
            {
                return active;
            }
        }

        public void SetActive(bool b)
        {
            // Unity sends OnEnable or OnDisable when this changes; the stub only stores the flag.
            active = b;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component comp = (Component)Activator.CreateInstance(type);
            comp.gameObject = this;
            components.Add(comp);
            // 场景的作用: 空的 [SerializeField] 字段指向同名子节点
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(SerializeFieldAttribute)) && typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(comp) == null)
                {
                    field.SetValue(comp, transform.Find(field.Name).gameObject.GetComponent(field.FieldType));
                }
            }
            // Unity runs Awake only for an active GameObject and puts it off until activation;
            // here Awake runs at once, even on an inactive object.
            EngineLoop.SendMessage(comp, "Awake");
            return comp;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component comp in components)
            {
                if (type.IsInstanceOfType(comp))
                {
                    return comp;
                }
            }
            // Where Unity would return null, this adds the type and runs its Awake, and its empty
            // [SerializeField] fields get filled too.
            return AddComponent(type);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();

        // 路径可以用 '/' 分隔; 缺少的子节点被创建
        public Transform Find(string path)
        {
            // Unity's Find returns null for a missing path; this one never returns null.
            Transform cur = this;
            foreach (string name in path.Split('/'))
            {
                Transform next = cur.children.Find(t => t.gameObject.name == name);
                if (next == null)
                {
                    next = new GameObject(name).transform;
                    EngineLoop.roots.Remove(next);
                    next.parent = cur;
                    cur.children.Add(next);
                }
                cur = next;
            }
            return cur;
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get
            {
                return new Color(1, 1, 1);
            }
        }

        public static Color gray
        {
            get
            {
                return new Color(0.5f, 0.5f, 0.5f);
            }
        }

        public static Color red
        {
            get
            {
                return new Color(1, 0, 0);
            }
        }

        public static Color green
        {
            get
            {
                return new Color(0, 1, 0);
            }
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static int Abs(int v)
        {
            return Math.Abs(v);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Unity sends this to its console and log file; here it goes to standard error.
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        private static string dataPath;

        // 存档目录: 环境变量 GAME_SAVE_DIR, 否则 ~/.local/share/idle-tycoon
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                    if (string.IsNullOrEmpty(dataPath))
                    {
                        dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "idle-tycoon");
                    }
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath is read-only; this setter lets a caller pick the folder,
            // and a later get still creates that folder.
            set
            {
                dataPath = value;
            }
        }

        public static void Quit()
        {
            if (EngineLoop.IsQuit)
            {
                return;
            }
            EngineLoop.IsQuit = true;
            // Unlike Unity, nothing closes: quitting only sets IsQuit, which halts Step, Run and
            // coroutine advances, once OnApplicationQuit has gone to active components.
            EngineLoop.ForEachComponent(true, comp => EngineLoop.SendMessage(comp, "OnApplicationQuit"));
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public string name;
    }

    public static class Resources
    {
        // Resources/<path>.txt 为 TextAsset, Resources/<path>.png 为 Sprite; 没有时返回 null
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type == typeof(TextAsset) && File.Exists(file + ".txt"))
            {
                return new TextAsset { text = File.ReadAllText(file + ".txt") };
            }
            if (type == typeof(Sprite) && File.Exists(file + ".png"))
            {
                return new Sprite { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    // 替身专用: 播放器和测试用它运行帧 (Start, Update, 协程)
    public static class EngineLoop
    {
        public static readonly List<Transform> roots = new List<Transform>();
        public static bool IsQuit;
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

        public static void Clear()
        {
            roots.Clear();
            started.Clear();
            coroutines.Clear();
            IsQuit = false;
        }

        public static void SendMessage(Component comp, string message)
        {
            MethodInfo method = comp.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(comp, null);
            }
        }

        public static void ForEachComponent(bool activeOnly, Action<Component> action)
        {
            foreach (Transform root in roots.ToArray())
            {
                ForEachComponent(root, activeOnly, action);
            }
        }

        private static void ForEachComponent(Transform node, bool activeOnly, Action<Component> action)
        {
            if (activeOnly && !node.gameObject.activeSelf)
            {
                return;
            }
            foreach (Component comp in node.gameObject.components.ToArray())
            {
                action(comp);
            }
            foreach (Transform child in node.children.ToArray())
            {
                ForEachComponent(child, activeOnly, action);
            }
        }

        public static void StartCoroutine(IEnumerator routine)
        {
            coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, 0));
            Advance(coroutines.Count - 1, 0);
        }

        // 等待结束时协程运行到下一个 yield, 每帧至多一次
        private static void Advance(int index, float dt)
        {
            IEnumerator routine = coroutines[index].Key;
            float wait = coroutines[index].Value - dt;
            if (0 < wait)
            {
                coroutines[index] = new KeyValuePair<IEnumerator, float>(routine, wait);
                return;
            }
            if (IsQuit || !routine.MoveNext())
            {
                coroutines[index] = new KeyValuePair<IEnumerator, float>(null, 0);
                return;
            }
            WaitForSeconds seconds = routine.Current as WaitForSeconds;
            coroutines[index] = new KeyValuePair<IEnumerator, float>(routine, seconds == null ? 0 : seconds.seconds);
        }

        // 一帧: 未开始的组件先 Start, 然后 Update, 然后协程
        public static void Step(float dt)
        {
            if (IsQuit)
            {
                return;
            }
            Time.deltaTime = dt;
            ForEachComponent(true, comp =>
            {
                if (started.Add(comp))
                {
                    SendMessage(comp, "Start");
                }
            });
            ForEachComponent(true, comp => SendMessage(comp, "Update"));
            int count = coroutines.Count;
            for (int i = 0; i < count; ++i)
            {
                if (coroutines[i].Key != null)
                {
                    Advance(i, dt);
                }
            }
            coroutines.RemoveAll(c => c.Key == null);
        }

        // 运行 seconds 秒, 每帧至多一秒
        public static void Run(float seconds)
        {
            while (0 < seconds && !IsQuit)
            {
                float dt = Math.Min(1, seconds);
                Step(dt);
                seconds -= dt;
            }
        }
    }
}
