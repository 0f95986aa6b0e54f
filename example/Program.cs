// The Unity host's part and no more: builds the scene that the scripts expect, plays it and takes
// its arguments as the player's actions ("refresh", "clean" or a button's name), printing the
// panel and the spinner after each.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Хост вместо Unity: сцена, кадры и действия игрока
/// </summary>
public static class Program
{
    static GameObject[] scene;

    /// <summary>
    /// Панель, в которой строятся строки сетей
    /// </summary>
    public static GameObject AdsPanel;

    /// <summary>
    /// Объект вращающегося индикатора загрузки
    /// </summary>
    public static GameObject Spinner;

    /// <summary>
    /// Панель управления рекламой
    /// </summary>
    public static ControlPanelScript ControlPanel;

    /// <summary>
    /// Очистка данных игры
    /// </summary>
    public static CleanData Cleaner;

    /// <summary>
    /// Сцена, затем по секунде игры перед каждым действием и печать после него
    /// </summary>
    public static void Main(string[] args)
    {
        BuildScene();
        foreach (var action in args)
        {
            Play(60);
            if (action == "refresh")
            {
                ControlPanel.Refresh();
            }
            else if (action == "clean")
            {
                Cleaner.Clean();
            }
            else
            {
                GameObject.Find(action).GetComponent<Button>().onClick.Invoke();
            }
            Print(action);
        }
    }

    /// <summary>
    /// Построить сцену, заполнить поля как в инспекторе и послать Start
    /// </summary>
    public static void BuildScene()
    {
        AdsPanel = new GameObject("AdsPanel");
        var controlPanel = new GameObject("ControlPanel");
        ControlPanel = controlPanel.AddComponent<ControlPanelScript>();
        ControlPanel.AdsPanel = AdsPanel;
        ControlPanel.ButtonAvailableColor = new Color { g = 1 };
        ControlPanel.TextAvailableColor = new Color { r = 1, g = 1, b = 1 };
        ControlPanel.ButtonNotAvailableColor = new Color { r = 0.5f, g = 0.5f, b = 0.5f };
        ControlPanel.TextNotAvailableColor = new Color { r = 0.2f, g = 0.2f, b = 0.2f };
        Spinner = new GameObject("LoadingCircle");
        Spinner.AddComponent<LoadingCircleScript1>();
        var cleaner = new GameObject("CleanData");
        Cleaner = cleaner.AddComponent<CleanData>();
        scene = new[] { AdsPanel, controlPanel, Spinner, cleaner };
        foreach (var item in scene)
        {
            item.SendMessage("Start");
        }
    }

    /// <summary>
    /// Сыграть кадры по 1/60 секунды, посылая Update каждому объекту
    /// </summary>
    public static void Play(int frames)
    {
        Time.deltaTime = 1f / 60;
        for (var i = 0; i < frames; i++)
        {
            foreach (var item in scene)
            {
                item.SendMessage("Update");
            }
        }
    }

    static void Print(string action)
    {
        Console.WriteLine($"after {action}:");
        for (var i = 0; i < AdsPanel.transform.childCount; i++)
        {
            var row = AdsPanel.transform.GetChild(i);
            var line = "  " + row.GetComponent<Text>().text + ":";
            for (var j = 0; j < row.childCount; j++)
            {
                var button = row.GetChild(j);
                var available = button.GetComponent<Image>().color == ControlPanel.ButtonAvailableColor;
                line += $" [{button.GetChild(0).GetComponent<Text>().text}: {(available ? "available" : "not available")}]";
            }
            Console.WriteLine(line);
        }
        Console.WriteLine($"  spinner Z angle: {Spinner.transform.eulerAngles.z:F1}");
    }
}
