/*
 * Keeps a static catalogue of ad sponsors and the ad types each one offers, asks Android Java
 * classes under com.mediation.sdk which of those are ready, and shows ads through them.
 * Initialization fills SponsorList once. UpdateSponsorsActivity then rebuilds AvailableSponsors
 * from per-sponsor readiness checks, but only after InitSDK reports the Java side done. Ads are
 * addressed by query strings of the form "Sponsor AdType", which GetAvailableSponsors produces and
 * ShowAd and RemoveSponsor parse back. Showing an ad removes that entry from AvailableSponsors, so
 * it is offered again only after a later update finds it ready.
 */
using Assets.Mediation;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Assets.MivaNixModule
{
    /// <summary>
    /// Расширения Java-класса для проверки готовности рекламы
    /// </summary>
    public static class JavaExtensions
    {
        /// <summary>
        /// Проверка готовности рекламы по объявлениям
        /// </summary>
        /// <param name="ad">Тип объявления</param>
        /// <returns>Истина, если объявление готово</returns>
        public static bool isReady(this AndroidJavaClass javaClass, AdType ad)
        {
            // Each type maps by its initial letter to a pair of Java methods: isReadyX answers
            // readiness, and when it says no, LoadX is called so that a later check may succeed.
            // The method then falls through to return false.
            try
            {
                if (ad == AdType.Interstitial)
                {
                    if (javaClass.CallStatic<bool>("isReadyI")) return true;
                    else
                        javaClass.CallStatic("LoadI");
                }
                if (ad == AdType.RewardedVideo)
                {
                    if (javaClass.CallStatic<bool>("isReadyR")) return true;
                    else
                        javaClass.CallStatic("LoadR");
                }
                if (ad == AdType.Video)
                {
                    if (javaClass.CallStatic<bool>("isReadyV")) return true;
                    else
                        javaClass.CallStatic("LoadV");
                }
                // Types with no branch here, such as Any, make no Java call and give false, as
                // does any exception thrown across the Java bridge.
                if (ad == AdType.Banner)
                {
                    if (javaClass.CallStatic<bool>("isReadyB")) return true;
                    else
                        javaClass.CallStatic("LoadB");
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

    }
    /// <summary>
    /// Класс, хранящий рекламной провайдер и доступные объяаления
    /// </summary>
    public class Sponsors
    {
        /// <summary>
        /// Провайждер
        /// </summary>
        public SponsorName Sponsor { get; set; }

        /// <summary>
        /// Доступные типы
        /// </summary>
        public List<AdType> AdTypes { get; set; }  
    }

    /// <summary>
    /// Статический контроллер для управления рекламой
    /// </summary>
    public class AdsController 
    {

        /// <summary>
        /// Признак выполненной инициализации
        /// </summary>
        static bool initialized = false;
        /// <summary>
        /// Доступные провайдеры
        /// </summary>
        public static List<Sponsors> AvailableSponsors { get; set; }
        /// <summary>
        /// Список провайдеров
        /// </summary>
        public static List<Sponsors> SponsorList = null;

        /// <summary>
        /// Инициализация
        /// </summary>
        public static void Initialization()
        {
            // The flag makes repeat calls do nothing, so SponsorList keeps its first contents and
            // both InitView and UpdateSponsorsActivity can call this freely.
            if (initialized) return; 
            initialized = true;
            SponsorList = new List<Sponsors>();

            #region INIT AdsList
            // Twelve sponsors are registered below. Their lists are the full set of types ever
            // checked for readiness, and ControlPanelScript builds its buttons from them.
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.AdColony,

                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo
                }
            });

            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.ChartBoost,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.AdMob,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.Banner
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.Appodeal,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo,
                    AdType.Banner
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.UnityAds,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.AppBrain,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.Applovin,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo,
                    AdType.Video,
                    AdType.Banner
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.Appnext,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.Fyber,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.RevMob,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo,
                    AdType.Video
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.StartApp,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial,
                    AdType.RewardedVideo,
                    AdType.Video
                }
            });
            SponsorList.Add(new Sponsors
            {
                Sponsor = SponsorName.Vungle,
                AdTypes = new List<AdType>()
                {
                    AdType.Interstitial, 
                    AdType.RewardedVideo
                }
            });
            #endregion
        }

        /// <summary>
        /// Обновление доступных объявленй
        /// </summary>
        public static void UpdateSponsorsActivity()
        {
            // Runs first so that SponsorList exists even when this is the first call.
            Initialization();
            // When the Java side is not done, AvailableSponsors is left as it was, which is null
            // before the first successful update.
            if (InitSDK())
            {
                // A fresh list replaces the old one, so entries removed by earlier shows come back
                // if their sponsor reports them ready again.
                AvailableSponsors = new List<Sponsors>();

                SponsorList.ForEach(y =>
                {
                    var result = CheckAvailableSponsors(y);
                    // Sponsors whose check threw (null) or that have no ready type are left out,
                    // so every kept entry has at least one type.
                    if (result != null && result.AdTypes.Any())
                    {
                        AvailableSponsors.Add(result);
                    }
                });
            }
        }
        /// <summary>
        /// Проверка инициализации
        /// </summary>
        public static bool InitSDK()
        {
            try
            {
                // Reads the static field done from the Java UserManager class. A missing class or
                // field ends in the catch and counts as not initialized.
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.mediation.sdk.UserManager"))
                {
                    return javaClass.GetStatic<bool>("done");
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Получить все доступные объявления (Запрос для показа: "SponsorName AdType" - vungle interstitial)
        /// </summary>
        /// <returns>Список объявлений</returns>
        public static List<string> GetAvailableSponsors()
        {
            try
            {
                var response = new List<string>();

                // Example: AvailableSponsors holding Vungle with Interstitial and RewardedVideo
                // yields "Vungle Interstitial" and "Vungle RewardedVideo". If AvailableSponsors is
                // still null, ForEach throws and the catch makes the result null.
                AvailableSponsors.ForEach(y =>
                {
                    y.AdTypes.ForEach(x =>
                    {
                        response.Add($"{y.Sponsor} {x}");
                    });
                });
                return response;
            }
            catch
            {

            }
            return null;
        }

  
        /// <summary>
        /// Показать объявлекние
        /// </summary>
        /// <param name="query">Запрос</param>
        public static void ShowAd(string query, AdPosition bannerPos = AdPosition.Default)
        {
            // The query must be two words split by a single space, sponsor first. The lower-cased
            // sponsor word picks the Java class, so "AdMob Banner" gives
            // com.mediation.sdk.Unity_admob. Nothing here catches exceptions, so a one-word query
            // throws at data[1] into the caller.
            var data = query.Split(' '); 
            var javaClass = new AndroidJavaClass($"com.mediation.sdk.Unity_{data[0].ToLower()}");

            // An unrecognised type word makes GetMethod return null, and the Contains call below
            // then throws.
            var method = GetMethod(data[1].ToLower()); 
            // Only the banner method takes an argument: the position, passed as its int value.
            if (!method.Contains("ShowB"))
            {

                javaClass.CallStatic(method);
            }
            else
            {
            
                    
                javaClass.CallStatic(method, (int)bannerPos);
            }
            javaClass.Dispose();

            // Drops the shown entry from AvailableSponsors so it is not picked again before the
            // next update.
            RemoveSponsor(query);
        }

        /// <summary>
        /// Maps a lower-cased type word to the name of the Java show method by substring tests,
        /// returning null when none matches.
        /// </summary>
        private static string GetMethod(string data)
        {
            if (data.Contains("interstitial"))
            {
                return "ShowI";
            }
            // This test must come before the video test, because "rewardedvideo" also contains
            // "video" and would otherwise map to ShowV.
            if (data.Contains("rewardedvideo"))
            {
                return "ShowR";
            }
            if (data.Contains("video"))
            {
                return "ShowV";
            }
            if (data.Contains("banner"))
            {
                return "ShowB";
            }
            return null;
        }

        /// <summary>
        /// Показать рандомное объявление
        /// </summary>
        /// <param name="ad">Тип объявления</param>
        public static void ShowRandomAd(AdType ad, AdPosition bannerPos = AdPosition.Default)
        {
            IEnumerable<string> list = null;

            if (ad == AdType.Any)
            {
                list = GetAvailableSponsors();
            }
            else
            {
                // The type word must match whole, so asking for Video leaves RewardedVideo
                // entries out.
                list = GetAvailableSponsors()?.Where(y => y.Split(' ')[1].ToLower() == ad.ToString().ToLower());
            }
            // GetAvailableSponsors returns null before any availability, so nothing is shown.
            if (list != null && list.Any())
            {
                // Sorting by fresh GUIDs shuffles the entries, so First returns a random one of
                // the matching ads.
                var item = list.OrderBy(a => Guid.NewGuid()).First();
                // Only banner entries receive the caller's position; every other type gets
                // AdPosition.Default.
                if (item.ToLower().Contains("banner"))
                {
                    ShowAd(item, bannerPos);
                }
                else
                {
                    ShowAd(item, AdPosition.Default);
                }

              
                RemoveSponsor(item);
                Debug.Log("MagnetSDK => " + item);
            }
        }

        /// <summary>
        /// Удаление объявления
        /// </summary>
        /// <param name="query">Запрос</param>
        private static void RemoveSponsor(string query)
        {
            try
            {
                Debug.Log("UNITY____RemoveSponsor: " + query); 
                // Both words are lower-cased, so "Vungle Interstitial" and "vungle interstitial"
                // match alike.
                var data = query.Split(' ').Select(y => y.ToLower()).ToList();

                // The type word is turned into its index in Enum.GetValues order, and that index
                // is cast to AdType. A word that is not in the enum gives an index of -1.
                var adType = ((AdType[])Enum.GetValues(typeof(AdType))).Select(y => y.ToString().ToLower()).ToList().
                    IndexOf(data[1]);

                // Only the first available sponsor with that name and type is changed.
                var sponsor = AvailableSponsors.FirstOrDefault(y => y.Sponsor.ToString().ToLower() == data[0]
                && y.AdTypes.Any(x => x == (AdType)adType));

                if (sponsor != null)
                {
                    // Removes one occurrence of the type from that sponsor. The sponsor stays in
                    // the list even when its AdTypes becomes empty, and it then contributes no
                    // query strings.
                    sponsor.AdTypes.Remove(sponsor.AdTypes.FirstOrDefault(y => y == (AdType)adType));

                    Debug.Log("UNITY____SuccessRemoveSponsor: " + query);
                    AvailableSponsors.ForEach(y =>
                    {
                        y.AdTypes.ForEach(x =>
                        {
                            Debug.Log("UNITY____Availb: " + y.Sponsor.ToString() + " " + x.ToString());
                        });
                    });
                }
            }
            catch (Exception ex)
            {

                // Failures such as AvailableSponsors still being null, or a query with no second
                // word, are only logged.
                Debug.Log("UNITY____RemoveSponsorError: " + ex.Message + " " + query);
            }

        }
        /// <summary>
        /// Скрывать баннер
        /// </summary>
        public static void HideBanner(SponsorName sponsor)
        {
            try
            {
                Debug.Log("UNITY => HideBanner " + sponsor.ToString());
                // Uses the same class naming as ShowAd: com.mediation.sdk.Unity_ plus the
                // lower-cased sponsor name. Any failure is silently ignored.
                var className = $"com.mediation.sdk.Unity_{sponsor.ToString().ToLower()}";
                var javaClass = new AndroidJavaClass(className);
                javaClass.CallStatic("HideB");
                javaClass.Dispose();
            }catch
            { }
        }
        /// <summary>
        /// Проверка показана ли реклама
        /// </summary>
        public static bool ShowingBanner(SponsorName sponsor)
        {
            try
            {
                Debug.Log("UNITY => ShowingBanner " + sponsor.ToString()); 
                var className = $"com.mediation.sdk.Unity_{sponsor.ToString().ToLower()}";
                var javaClass = new AndroidJavaClass(className);
                // Returns the Java isShowedB answer. Any exception, including a missing class,
                // yields false.
                var response = javaClass.CallStatic<bool>("isShowedB");

                javaClass.Dispose();
                if (response)
                {
                    return true;
                }
            }catch {  }
            return false;
        }

    /// <summary>
    /// Проверка доступных объявленй
    /// </summary>
    /// <param name="sponsor"></param>
    /// <returns></returns>
    private static Sponsors CheckAvailableSponsors(Sponsors sponsor)
        {
            try
            {
                // Builds a new Sponsors holding only the types isReady confirms and leaves the
                // SponsorList entry unchanged, so removals from AvailableSponsors never shrink the
                // catalogue.
                var javaClass = new AndroidJavaClass($"com.mediation.sdk.Unity_{sponsor.Sponsor.ToString().ToLower()}");
                var response = new Sponsors();

                response.Sponsor = sponsor.Sponsor;
                response.AdTypes = new List<AdType>();

                sponsor.AdTypes.ForEach(y =>
                {
                    // isReady also asks the SDK to load each type that is not ready, so every
                    // update pass also works as a load request.
                    if (javaClass.isReady(y))
                    {
                        response.AdTypes.Add(y);
                    }
                });
                javaClass.Dispose();
                return response;
            }
            catch
            {

            }
            // Null means the Java class could not be used; UpdateSponsorsActivity skips such
            // sponsors.
            return null;
        }
    }
}
