using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// One process is one play session, as in Unity: AdsController keeps static state and
// GameObject.Find sees every object made, so the tests run one at a time, by name.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("Tests.ByName", "Tests")]

namespace Tests
{
    /// <summary>
    /// Порядок тестов по имени
    /// </summary>
    public class ByName : ITestCaseOrderer
    {
        /// <summary>
        /// Тесты по имени метода
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(y => y.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Работы скриптов на сцене примера, построенной один раз
    /// </summary>
    public class SceneTests
    {
        static SceneTests()
        {
            Program.BuildScene();
        }

        static string Output(Action action)
        {
            var writer = new StringWriter();
            var console = Console.Out;
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return writer.ToString();
        }

        static List<Transform> Children(Transform parent)
        {
            return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToList();
        }

        static List<Transform> Buttons()
        {
            return Children(Program.AdsPanel.transform).SelectMany(Children).ToList();
        }

        [Fact]
        public void Job1_AdsPanelNotSet_LogsAndBuildsNothing()
        {
            var script = new GameObject("NoPanel").AddComponent<ControlPanelScript>();

            var output = Output(() => script.gameObject.SendMessage("Start"));

            Assert.Equal("UNITY: AdsPanel is not set", output.Trim());
        }

        [Fact]
        public void Job1_InitView_BuildsOneRowPerNetworkWithNotAvailableButtons()
        {
            var rows = Children(Program.AdsPanel.transform);

            Assert.Equal(12, rows.Count);
            Assert.Equal("AdColony", rows[0].GetComponent<Text>().text);
            Assert.Equal(new[] { "AdMob Interstitial", "AdMob Banner" }, Children(rows[2]).Select(y => y.gameObject.name));
            Assert.Equal(28, Buttons().Count);
            Assert.All(Buttons(), button =>
            {
                var label = button.GetChild(0).GetComponent<Text>();
                Assert.Equal(button.gameObject.name, label.text);
                Assert.Equal(Program.ControlPanel.TextNotAvailableColor, label.color);
                Assert.Equal(Program.ControlPanel.ButtonNotAvailableColor, button.GetComponent<Image>().color);
                Assert.NotNull(button.GetComponent<Button>());
            });
        }

        [Fact]
        public void Job8_Spinner_TurnsRotateFactorDegreesASecondAboutZ()
        {
            var before = Program.Spinner.transform.eulerAngles.z;

            Program.Play(60);

            Assert.Equal(before - 100, Program.Spinner.transform.eulerAngles.z, 3);
        }
    }
}
