using Assets.Mediation;
using Assets.MivaNixModule;
using com.mediation.sdk;
using com.uap.gamedatacleaner;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// One process is one play session, as in Unity: AdsController keeps static state and
// GameObject.Find sees every object made, so the tests run one at a time, in the order written.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("Tests.InOrderWritten", "Tests")]

namespace Tests
{
    /// <summary>
    /// Порядок тестов, в котором они написаны
    /// </summary>
    public class InOrderWritten : ITestCaseOrderer
    {
        /// <summary>
        /// Тесты в порядке объявления методов
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            // Method metadata tokens follow the order the test methods are declared in the class,
            // so sorting by them keeps that order.
            return testCases.OrderBy(y => ((IReflectionMethodInfo)y.TestMethod.Method).MethodInfo.MetadataToken);
        }
    }

    /// <summary>
    /// Работы скриптов на сцене примера, построенной один раз
    /// </summary>
    public class SceneTests
    {
        /// <summary>
        /// Runs once, before the first test, so every test sees the same AdsPanel, ControlPanel,
        /// Spinner and Cleaner.
        /// </summary>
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
                // Restored in finally so a throwing action does not leave later tests writing into
                // a stale writer.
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
            // Each row's children are its buttons, so flattening the rows gives all buttons in row
            // order.
            return Children(Program.AdsPanel.transform).SelectMany(Children).ToList();
        }

        static int AvailableButtons()
        {
            // A button counts only when both its image and its label carry the available colours,
            // so a half-updated button is not counted.
            return Buttons().Count(y => y.GetComponent<Image>().color == Program.ControlPanel.ButtonAvailableColor
                && y.GetChild(0).GetComponent<Text>().color == Program.ControlPanel.TextAvailableColor);
        }

        static void Click(string button)
        {
            // Find returns the first object created with that name, and a missing name throws
            // NullReferenceException here.
            GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Два обновления: первое запрашивает загрузку недоступного, второе делает всё доступным
        /// </summary>
        static void RefreshTwice()
        {
            Program.ControlPanel.Refresh();
            Program.ControlPanel.Refresh();
        }

        [Fact]
        public void AdsPanelNotSet_LogsAndBuildsNothing()
        {
            // This object is not in Program's scene array, so Play never sends it Update; only the
            // Start below reaches it.
            var script = new GameObject("NoPanel").AddComponent<ControlPanelScript>();

            var output = Output(() => script.gameObject.SendMessage("Start"));

            Assert.Equal("UNITY: AdsPanel is not set", output.Trim());
        }

        [Fact]
        public void InitView_BuildsOneRowPerNetworkWithNotAvailableButtons()
        {
            // Must run before any Refresh, while every button still has the not-available colours
            // set by Start.
            var rows = Children(Program.AdsPanel.transform);

            // One row per SponsorName value (12); the 28 buttons are the formats the rows offer,
            // and the AdMob row has only Interstitial and Banner.
            Assert.Equal(12, rows.Count);
            Assert.Equal("AdColony", rows[0].GetComponent<Text>().text);
            Assert.NotNull(rows[0].GetComponent<Text>().font);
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
        public void Refresh_FirstRequestsLoadsThenEveryFormatIsAvailable()
        {
            Assert.Null(AdsController.GetAvailableSponsors());

            Program.ControlPanel.Refresh();
            Assert.Empty(AdsController.AvailableSponsors);
            Assert.Equal(0, AvailableButtons());

            Program.ControlPanel.Refresh();
            Assert.Equal(28, AvailableButtons());
        }

        [Fact]
        public void SdkNotInitialised_KeepsAvailableSponsorsAndButtons()
        {
            RefreshTwice();
            // Showing Fyber's interstitial consumes that load, leaving 27 available buttons before
            // the SDK is marked not initialised.
            Click("Fyber Interstitial");
            var before = AdsController.AvailableSponsors;
            UserManager.done = false;
            try
            {
                Program.ControlPanel.Refresh();
                Program.ControlPanel.Refresh();
            }
            finally
            {
                // Restored in finally so the tests that follow run against an initialised SDK.
                UserManager.done = true;
            }

            // Same instance, not merely equal contents: the list is expected to be left untouched.
            Assert.Same(before, AdsController.AvailableSponsors);
            Assert.Equal(27, AvailableButtons());
        }

        [Fact]
        public void Click_ShowsTheAdOnceAndTurnsTheButtonBack()
        {
            RefreshTwice();

            var output = Output(() => Click("Vungle Interstitial"));

            Assert.Contains("Unity_vungle: Interstitial shown", output);
            Assert.Equal(Program.ControlPanel.ButtonNotAvailableColor, GameObject.Find("Vungle Interstitial").GetComponent<Image>().color);
            Assert.DoesNotContain("Vungle Interstitial", AdsController.GetAvailableSponsors());
            Assert.Contains("Vungle RewardedVideo", AdsController.GetAvailableSponsors());
            Assert.Empty(Output(() => Click("Vungle Interstitial")));
        }

        [Fact]
        public void ShowRandomAd_ShowsAnAvailableBannerAtItsPosition()
        {
            // With no list at all, ShowRandomAd is expected to return quietly for both Any and
            // Video.
            AdsController.AvailableSponsors = null;
            Assert.Null(Record.Exception(() => AdsController.ShowRandomAd(AdType.Any)));
            Assert.Null(Record.Exception(() => AdsController.ShowRandomAd(AdType.Video)));
            RefreshTwice();

            var output = Output(() => AdsController.ShowRandomAd(AdType.Banner, AdPosition.Top));

            // AdPosition.Top is the second enum value, so it reaches Java as 1; the group captures
            // the lower-case network name after "Unity_".
            var network = Regex.Match(output, @"Unity_(\w+): Banner shown at position 1").Groups[1].Value;
            Assert.Contains(network, new[] { "admob", "appodeal", "applovin" });
            // Entries read like "AdMob Banner", so lower-casing them matches the captured network
            // name followed by " banner".
            Assert.DoesNotContain(AdsController.GetAvailableSponsors(), y => y.ToLower() == network + " banner");
            Assert.Equal(27, AdsController.GetAvailableSponsors().Count);

            AdsController.AvailableSponsors = new List<Sponsors>
            {
                new Sponsors { Sponsor = SponsorName.Vungle, AdTypes = new List<AdType> { AdType.RewardedVideo } }
            };
            // Only a RewardedVideo entry is available, so asking for Video is expected to show
            // nothing.
            Assert.DoesNotContain("shown", Output(() => AdsController.ShowRandomAd(AdType.Video)));
        }

        [Fact]
        public void GetAvailableSponsors_ListsSponsorAndAdType()
        {
            RefreshTwice();

            var list = AdsController.GetAvailableSponsors();

            Assert.Equal(28, list.Count);
            Assert.Contains("Applovin RewardedVideo", list);
        }

        [Fact]
        public void Banner_ShowingUntilHidden()
        {
            RefreshTwice();

            AdsController.ShowAd("AdMob Banner", AdPosition.Bottom);
            Assert.True(AdsController.ShowingBanner(SponsorName.AdMob));

            AdsController.HideBanner(SponsorName.AdMob);
            Assert.False(AdsController.ShowingBanner(SponsorName.AdMob));
        }

        [Fact]
        public void ShowAd_PicksShowRForRewardedVideoAndShowVForVideo()
        {
            RefreshTwice();

            var rewarded = Output(() => AdsController.ShowAd("RevMob RewardedVideo"));
            var video = Output(() => AdsController.ShowAd("RevMob Video"));

            Assert.Contains("Unity_revmob: RewardedVideo shown", rewarded);
            // Guards against the rewarded request also reaching ShowV.
            Assert.DoesNotContain(": Video shown", rewarded);
            Assert.Contains("Unity_revmob: Video shown", video);
        }

        [Fact]
        public void UpdateSponsorsActivity_LeavesOutANetworkWithNothingReady()
        {
            RefreshTwice();
            AdsController.ShowAd("AppBrain Interstitial");

            // After its interstitial is shown, AppBrain is expected to have no ready format and
            // drop out, while Vungle, still loaded, stays.
            AdsController.UpdateSponsorsActivity();

            Assert.DoesNotContain(AdsController.AvailableSponsors, y => y.Sponsor == SponsorName.AppBrain);
            Assert.Contains(AdsController.AvailableSponsors, y => y.Sponsor == SponsorName.Vungle);
        }

        [Fact]
        public void Clean_EmptiesTheDataFolderAndKeepsIt()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "save.dat"), "level 3");
            Directory.CreateDirectory(Path.Combine(folder, "slots"));
            File.WriteAllText(Path.Combine(folder, "slots", "1.dat"), "coins 10");
            DataCleaner.DataPath = folder;
            try
            {
                Program.Cleaner.Clean();

                Assert.True(Directory.Exists(folder));
                // Both the file and the subfolder with its content must be gone while the folder
                // itself remains.
                Assert.Empty(Directory.EnumerateFileSystemEntries(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Spinner_TurnsRotateFactorDegreesASecondAboutZ()
        {
            var before = Program.Spinner.transform.eulerAngles.z;

            Program.Play(60);

            // 60 frames of 1/60 s make one simulated second, over which Z is expected to fall by
            // 100 degrees, compared to 3 decimal places.
            Assert.Equal(before - 100, Program.Spinner.transform.eulerAngles.z, 3);
        }
    }
}
