// Stand-in for the ad networks' Java classes of the mediation SDK (com.mediation.sdk), reached
// through AndroidJavaClass. An ad service is not rebuilt: each network only keeps which formats
// are loaded (a load is ready at once) and whether its banner shows, and writes each ad it shows
// to standard output.
using System;
using System.Collections.Generic;

namespace com.mediation.sdk
{
    /// <summary>
    /// Состояние SDK
    /// </summary>
    public static class UserManager
    {
        /// <summary>
        /// Признак инициализированного SDK
        /// </summary>
        public static bool done = true;
    }

    /// <summary>
    /// Рекламная сеть: у каждого класса-наследника своё состояние
    /// </summary>
    public class AdNetwork<T> where T : AdNetwork<T>
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        static bool bannerShown;

        /// <summary>
        /// Загружен ли межстраничный
        /// </summary>
        public static bool isReadyI() => loaded.Contains("Interstitial");

        /// <summary>
        /// Загружено ли видео с наградой
        /// </summary>
        public static bool isReadyR() => loaded.Contains("RewardedVideo");

        /// <summary>
        /// Загружено ли видео
        /// </summary>
        public static bool isReadyV() => loaded.Contains("Video");

        /// <summary>
        /// Загружен ли баннер
        /// </summary>
        public static bool isReadyB() => loaded.Contains("Banner");

        /// <summary>
        /// Загрузить межстраничный
        /// </summary>
        public static void LoadI() => loaded.Add("Interstitial");

        /// <summary>
        /// Загрузить видео с наградой
        /// </summary>
        public static void LoadR() => loaded.Add("RewardedVideo");

        /// <summary>
        /// Загрузить видео
        /// </summary>
        public static void LoadV() => loaded.Add("Video");

        /// <summary>
        /// Загрузить баннер
        /// </summary>
        public static void LoadB() => loaded.Add("Banner");

        /// <summary>
        /// Показать загруженный межстраничный
        /// </summary>
        public static void ShowI() => Show("Interstitial", "");

        /// <summary>
        /// Показать загруженное видео с наградой
        /// </summary>
        public static void ShowR() => Show("RewardedVideo", "");

        /// <summary>
        /// Показать загруженное видео
        /// </summary>
        public static void ShowV() => Show("Video", "");

        /// <summary>
        /// Показать загруженный баннер в положении position; он остаётся показанным
        /// </summary>
        public static void ShowB(int position) => bannerShown |= Show("Banner", " at position " + position);

        /// <summary>
        /// Скрыть баннер
        /// </summary>
        public static void HideB() => bannerShown = false;

        /// <summary>
        /// Показан ли баннер
        /// </summary>
        public static bool isShowedB() => bannerShown;

        static bool Show(string format, string where)
        {
            if (!loaded.Remove(format))
            {
                return false;
            }
            Console.WriteLine($"{typeof(T).Name}: {format} shown{where}");
            return true;
        }
    }

    /// <summary>AdColony</summary>
    public class Unity_adcolony : AdNetwork<Unity_adcolony> { }
    /// <summary>ChartBoost</summary>
    public class Unity_chartboost : AdNetwork<Unity_chartboost> { }
    /// <summary>AdMob</summary>
    public class Unity_admob : AdNetwork<Unity_admob> { }
    /// <summary>Appodeal</summary>
    public class Unity_appodeal : AdNetwork<Unity_appodeal> { }
    /// <summary>UnityAds</summary>
    public class Unity_unityads : AdNetwork<Unity_unityads> { }
    /// <summary>AppBrain</summary>
    public class Unity_appbrain : AdNetwork<Unity_appbrain> { }
    /// <summary>Applovin</summary>
    public class Unity_applovin : AdNetwork<Unity_applovin> { }
    /// <summary>Appnext</summary>
    public class Unity_appnext : AdNetwork<Unity_appnext> { }
    /// <summary>Fyber</summary>
    public class Unity_fyber : AdNetwork<Unity_fyber> { }
    /// <summary>RevMob</summary>
    public class Unity_revmob : AdNetwork<Unity_revmob> { }
    /// <summary>StartApp</summary>
    public class Unity_startapp : AdNetwork<Unity_startapp> { }
    /// <summary>Vungle</summary>
    public class Unity_vungle : AdNetwork<Unity_vungle> { }
}
