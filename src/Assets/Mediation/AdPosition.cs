namespace Assets.Mediation
{
    /// <summary>
    /// Положение баннера (передаётся в Java как целое)
    /// </summary>
    public enum AdPosition
    {
        Default,
        Top,
        Bottom
    }
}
