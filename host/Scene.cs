// The start: plays Unity's part. It builds the scene in code (a managers' and windows' objects, each
// serialized field filled with a child object of its name that carries the field's component),
// registers the prefabs the code loads, runs the frames and carries out the input commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run once before Run or Show, because every command finds its targets among the
/// behaviours that Build created and filled.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each simulated frame advances this much time, so "wait 1" runs 60 frames and "wait 0.01"
    /// rounds 0.6 up to one frame.
    /// </summary>
    public const float FrameTime = 1.0f / 60.0f;

    static readonly Type[] Managers = { typeof(GameManager), typeof(UIManager), typeof(RPGSoundManager), typeof(AndroidManager), typeof(AdsManager) };

    static readonly Type[] Windows =
    {
        typeof(UI_Logo), typeof(UI_Load), typeof(UI_Main), typeof(UI_Game), typeof(UI_Intro), typeof(UI_Option),
        typeof(UI_Market), typeof(UI_Clear), typeof(UI_Board), typeof(UI_GameOver), typeof(UI_Message),
        typeof(UI_PauseMessage), typeof(UI_PopupMessage), typeof(UI_Coin), typeof(UI_Pause),
    };

    // Objects that the scene keeps off until the code turns them on.
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "m_SelectWingImg", "m_SelectRocketImg", "m_SelectLadderImg", "m_BuyBtn", "m_BuyImage",
        "m_HighScoreEffect", "m_HighScoreImg", "m_VideoBtn", "m_VideoCoinImg", "m_IconGroup", "m_StartGroup", "m_TextAfterAd",
        "m_IconCha", "m_IconLadder", "m_IconWing", "m_IconRocket", "m_MaxBG", "m_MaxItemBG", "m_MaxFontBG",
        "m_SuccessBGImg", "m_SuccessCoinBgImg", "m_NormalBgImg", "m_NormalCoinBgImg",
        "m_TermTextImage", "m_ReviewTextImage", "m_InfTextImage", "m_HelpTextImage", "m_MyInfoTextImage",
        "m_TermObj", "m_HelpObj", "m_PrivacyObj", "Myinfo", "m_Intro2", "m_LadderObj",
    };

    static string SheetFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "json"); } }

    // Builds the scene, calls Awake on everything and runs the first frame (GameManager.Start).
    public static void Build()
    {
        // The invariant culture makes number parsing and formatting the same on every machine,
        // including the seconds of a wait command.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();

        var owners = new List<Component>();
        foreach (Type type in Managers.Concat(Windows))
        {
            var obj = new GameObject(type.Name);
            obj.SetActive(!Windows.Contains(type));
            owners.Add(obj.AddComponent(type));
        }
        // Filling waits until every owner exists, because a script-typed field is resolved by
        // searching the scene and would miss a script made later in the loop.
        foreach (Component owner in owners) Fill(owner);

        UI_Main main = owners.OfType<UI_Main>().First();
        bool first = true;
        // One model per chardata row goes under the main window's character group, named by its
        // charid; only the first row's model starts active. The row's resourcesid also registers a
        // bare character prefab.
        foreach (JsonElement row in Sheet("chardata"))
        {
            var model = new GameObject(row.GetProperty("charid").GetString());
            model.transform.SetParent(main.m_CharImgGroup.transform);
            model.SetActive(first);
            first = false;
            Prefab("Prefab/Character/" + row.GetProperty("resourcesid").GetString(), null);
        }
        owners.OfType<UI_GameOver>().First().m_VideoBtn.gameObject.AddComponent<BoxDirect>();

        foreach (string row in new[] { "ClearPrefab", "MarketPrefab", "AppPrefab", "CoinPrefab" })
        {
            // The component type is found by the row's name in the Game assembly; when
            // Type.GetType finds none it returns null and the prefab stays bare.
            GameObject prefab = Prefab("Prefab/UI/" + row, Type.GetType(row + ", Game"));
            prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(0, 100);
        }
        GameObject road = Prefab("Prefab/Game/Road", typeof(Object_Road));
        // Fill replaces each entry of the road's existing m_NormalBlock array with a child, so the
        // array's length comes from the script; each such block then gets a box collider.
        foreach (GameObject block in road.GetComponent<Object_Road>().m_NormalBlock) block.AddComponent<BoxCollider>();
        foreach (JsonElement row in Sheet("itemdata")) Prefab("Prefab/Item/" + row.GetProperty("Name").GetString(), null);

        // Awake is sent only after every object is made and filled, so no Awake sees an empty
        // field.
        foreach (MonoBehaviour each in Engine.SceneBehaviours(false)) Engine.Send(each, "Awake");
        Engine.Frame(FrameTime);
    }

    static JsonElement.ArrayEnumerator Sheet(string name)
    {
        // The file's root must be a JSON array; any other root makes EnumerateArray throw.
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(SheetFolder, name + ".json"))).RootElement.EnumerateArray();
    }

    static GameObject Prefab(string path, Type type)
    {
        // The object is named by the path's last segment, so "Prefab/UI/ClearPrefab" becomes
        // "ClearPrefab", and it is registered under the full path.
        var prefab = new GameObject(Path.GetFileName(path));
        if (type != null) Fill(prefab.AddComponent(type));
        Resources.Register(path, prefab);
        return prefab;
    }

    // Each public field of the game's own that holds an engine object gets a child of its name;
    // a field typed as another script of the scene points at that script's object.
    static void Fill(Component owner)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields declared by the engine's own classes are skipped, so only the game's script
            // fields are touched.
            if (field.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            Type type = field.FieldType;
            if (type.IsArray && IsEngine(type.GetElementType()))
            {
                var array = (Array)field.GetValue(owner);
                // Each array element becomes a child named by the field and its position, so a
                // two-entry m_NormalBlock gives m_NormalBlock0 and m_NormalBlock1.
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(owner, field.Name + i, type.GetElementType()), i);
            }
            else if (IsEngine(type))
            {
                field.SetValue(owner, Make(owner, field.Name, type));
            }
            else if (typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                // A script-typed field gets the first matching behaviour in the scene, or null
                // when there is none.
                field.SetValue(owner, Engine.SceneBehaviours(false).FirstOrDefault(type.IsInstanceOfType));
            }
        }
    }

    static bool IsEngine(Type type)
    {
        // Game scripts also derive from UnityEngine.Object, so the assembly test keeps them out
        // and sends them to Fill's script branch instead of giving them a new child.
        return typeof(UnityEngine.Object).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly;
    }

    static UnityEngine.Object Make(Component owner, string name, Type type)
    {
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        var child = new GameObject(name);
        child.transform.SetParent(owner.transform);
        // A child starts active unless its name is in Hidden; a GameObject or Transform field gets
        // the child itself, and any other engine type is added to it as a component.
        child.SetActive(!Hidden.Contains(name));
        if (type == typeof(GameObject)) return child;
        if (type == typeof(Transform)) return child.transform;
        return child.AddComponent(type);
    }

    // Carries out one input command; false after quit.
    public static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
                break;
            case "click":
                // Everything after the method name is joined back with single spaces into one
                // argument; the end-of-frame step runs but no frame time passes.
                Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                Engine.EndOfFrame();
                break;
            case "tap":
                // Left presses at a quarter of the screen width and any other word at three
                // quarters, so GameManager's half-width test reads left and right; a frame then
                // runs so Update sees the press.
                Input.Touch(words[1] == "left" ? Screen.width * 0.25f : Screen.width * 0.75f);
                Engine.Frame(FrameTime);
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                Engine.Quit();
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    // What a button bound in the scene does: the public method on the N-th active component.
    static void Click(string target, string method, string argument)
    {
        string[] parts = target.Split('#');
        // "UI_Market#1" means the second active UI_Market and a bare name the first; the part
        // after # must be an integer or int.Parse throws.
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        List<MonoBehaviour> found = Engine.SceneBehaviours(true).Where(b => b.GetType().Name == parts[0] && b.gameObject.activeInHierarchy).ToList();
        if (index >= found.Count)
        {
            Console.WriteLine("no active " + target);
            return;
        }
        // Only public instance methods are found; an overloaded name makes GetMethod throw
        // AmbiguousMatchException.
        MethodInfo info = found[index].GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
        if (info == null)
        {
            Console.WriteLine("no method " + method + " on " + parts[0]);
            return;
        }
        ParameterInfo[] parameters = info.GetParameters();
        // The command's argument is converted to the first parameter's type with the invariant
        // culture, so "3" becomes int 3 for an int parameter.
        object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            info.Invoke(found[index], args);
        }
        catch (TargetInvocationException error)
        {
            Console.WriteLine("error: " + error.InnerException);
        }
    }

    // Each active window, then indented each active object under it, with its text; then the road
    // that Unity would draw: each laid block by index, the side a control block stands off its
    // place, and the item lying on it.
    public static string Show()
    {
        var text = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            MonoBehaviour window = root.GetComponent<MonoBehaviour>();
            // A root counts as a window only when it is active itself and its first behaviour's
            // type is in Windows, so manager roots are never listed.
            if (!root.activeSelf || window == null || !Windows.Contains(window.GetType())) continue;
            text.AppendLine(root.name);
            ShowChildren(root.transform, 1, text);
        }
        List<Object_Road> road = Road();
        if (road.Count > 0) text.AppendLine("Road");
        foreach (Object_Road block in road)
        {
            text.Append("  ").Append(block.m_Index);
            if (block.m_isControl)
            {
                // The side is read from the first active control piece: an x beyond the block's
                // own position prints right, anything else, an equal x included, prints left.
                float x = block.m_ControlBlock.First(b => b.activeSelf).transform.position.x;
                text.Append(" control ").Append(x > block.GetPosition().x ? "right" : "left");
            }
            for (int i = 0; i < block.transform.childCount; i++)
            {
                string name = block.transform.GetChild(i).gameObject.name;
                // Only instantiated children, whose names end in (Clone), are printed, through
                // their sheet name.
                if (name.EndsWith("(Clone)")) text.Append(' ').Append(RPGCommon.RPGDefine.ItemObjectNameToSheetName(name));
            }
            text.AppendLine();
        }
        return text.ToString();
    }

    // The run's laid blocks in road order.
    public static List<Object_Road> Road()
    {
        return Engine.SceneBehaviours(true).OfType<Object_Road>().OrderBy(r => r.m_Index).ToList();
    }

    static void ShowChildren(Transform parent, int depth, StringBuilder text)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            // An inactive child is skipped with its whole subtree, so nothing under a hidden
            // object is listed.
            if (!child.activeSelf) continue;
            Text label = child.GetComponent<Text>();
            text.Append(' ', depth * 2).Append(child.name);
            if (label != null) text.Append(": ").Append(label.text);
            text.AppendLine();
            ShowChildren(child.transform, depth + 1, text);
        }
    }
}
