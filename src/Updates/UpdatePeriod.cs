namespace Mars.Common.Updates
{
    /// <summary>
    /// How often the update check runs by itself; None turns it off.
    /// </summary>
    public enum UpdatePeriod
    {
        None,
        Weekly,
        Monthly
    }
}
