namespace Assets.Mediation
{
    /// <summary>
    /// Тип объявления (порядок значений важен: AdsController.RemoveSponsor восстанавливает тип по индексу)
    /// </summary>
    public enum AdType
    {
        Interstitial,
        RewardedVideo,
        Video,
        Banner,
        Any
    }
}
