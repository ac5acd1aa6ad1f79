// Starts the game as the start command does, in a new data folder or an earlier one (a new
// process: the data manager is created anew), and drives it with the start's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static string DataPath;

    public static void Start(string dataPath = null, float wait = 1.5f)
    {
        DataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        typeof(DataManager).GetField("MyInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SA.Android.Vending.Billing.AN_Billing.AnswerPaid = false;
        Scene.Build();
        Run("wait " + wait);
    }

    public static void Restart()
    {
        Run("quit");
        Start(DataPath);
    }

    public static void Run(params string[] commands)
    {
        foreach (string each in commands) Scene.Run(each);
    }

    public static string Show()
    {
        return Scene.Show();
    }

    public static DataManager Data { get { return DataManager.GetInstance; } }
    public static UserData User { get { return DataManager.GetInstance.m_UserData; } }
    public static UIManager UI { get { return UIManager.GetInstance; } }

    public static List<T> Active<T>() where T : MonoBehaviour
    {
        return Engine.SceneBehaviours(true).OfType<T>().ToList();
    }

    // The road's blocks in their order.
    public static List<Object_Road> Road()
    {
        return Scene.Road();
    }

    // Starts a run from the main screen (the intro already seen) and the first tap.
    public static void StartRun(int seed)
    {
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.SetInt("Intro", 1);
        Run("click UI_Main Start", "click UI_Main GameStartClick", "tap left");
    }

    // Brings the nearest control block ahead into line as a player would: a wrong tap is undone.
    public static void AlignNext()
    {
        Object_Road next = Road().FirstOrDefault(r => r.m_isControl);
        if (next == null) return;
        Run("tap left");
        if (next.m_isControl) Run("tap right", "tap right");
    }

    // Plays for a while, aligning every control block.
    public static void PlayWell(float seconds)
    {
        for (float t = 0; t < seconds && UI.m_Game.gameObject.activeSelf; t += 0.1f)
        {
            AlignNext();
            Run("wait 0.1");
        }
    }

    public static void PlayUntilOver()
    {
        for (int i = 0; i < 60 && UI.m_Game.gameObject.activeSelf; i++) Run("wait 0.5");
        Assert.True(UI.m_GameOver.gameObject.activeSelf);
        Run("wait 2");
    }

    // Lays an item on a block of the run as the road does.
    public static void PutItem(Object_Road road, string name)
    {
        var items = (Dictionary<Object_Road, GameObject>)typeof(GameManager).GetField("m_ItemObjList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameManager.GetInstance);
        if (items.ContainsKey(road)) UnityEngine.Object.Destroy(items[road]);
        GameObject item = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Item/" + name) as GameObject);
        item.transform.SetParent(road.transform);
        items[road] = item;
    }

    public static string Capture(params string[] commands)
    {
        TextWriter old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { Run(commands); } finally { Console.SetOut(old); }
        return text.ToString();
    }
}
