namespace Assets.Mediation
{
    /// <summary>
    /// Рекламная сеть каталога (имя в нижнем регистре даёт имя её Java-класса)
    /// </summary>
    public enum SponsorName
    {
        AdColony,
        ChartBoost,
        AdMob,
        Appodeal,
        UnityAds,
        AppBrain,
        Applovin,
        Appnext,
        Fyber,
        RevMob,
        StartApp,
        Vungle
    }
}
