/// <summary>
/// What unlocks a nation, and the code achievement conditions name it by.
/// </summary>
public static class CountryCodesExtension
{
    public static Rewards GetReward(this CountryCodes code)
    {
        switch (code)
        {
            case CountryCodes.Germany: return Rewards.GermanyUnlock;
            case CountryCodes.Usa: return Rewards.UsaUnlock;
            case CountryCodes.France: return Rewards.FranceUnlock;
            case CountryCodes.Uk: return Rewards.UkUnlock;
            default: return Rewards.Nothing;
        }
    }

    /// <summary>
    /// The lower-case name, e.g. "ussr".
    /// </summary>
    public static string ToStringCode(this CountryCodes code)
    {
        return code.ToString().ToLowerInvariant();
    }
}
