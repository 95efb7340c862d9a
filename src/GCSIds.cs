/// <summary>
/// Compile-time string identifiers for achievements. Each value is the constant's name with the
/// achievement_ prefix and all underscores removed, for example achievement_big_guns becomes
/// "bigguns". These are const, so the values are copied into calling code at compile time, and any
/// code that uses them must be recompiled when a value changes. The member names match those in
/// GPGSIds, but this class has no warrior achievement and no leaderboard entry.
/// </summary>
public static class GCSIds
{
    public const string achievement_advanced_designer = "advanceddesigner";
    public const string achievement_exchange_of_experience = "exchangeofexperience";
    public const string achievement_battle_tested = "battletested";
    public const string achievement_steel_wall = "steelwall";
    public const string achievement_history_expert = "historyexpert";
    public const string achievement_beastslayer = "beastslayer";
    public const string achievement_recon_by_fire = "reconbyfire";
    public const string achievement_tank_designer = "tankdesigner";
    public const string achievement_wolfpack = "wolfpack";
    public const string achievement_shoot_to_kill = "shoottokill";
    public const string achievement_victory_day = "victoryday";
    public const string achievement_high_caliber = "highcaliber";
    public const string achievement_knowhow = "knowhow";
    public const string achievement_novice_designer = "novicedesigner";
    /// <summary>
    /// Nation-specific variants add the nation as a suffix: ussr, germany or usa.
    /// </summary>
    public const string achievement_engineering_officer_ussr = "engineeringofficerussr";
    public const string achievement_engineering_officer_germany = "engineeringofficergermany";
    public const string achievement_mass_production = "massproduction";
    public const string achievement_invulnerable = "invulnerable";
    public const string achievement_winning_weapon = "winningweapon";
    public const string achievement_novice_designer_usa = "novicedesignerusa";
    public const string achievement_advanced_designer_usa = "advanceddesignerusa";
    public const string achievement_engineering_officer_usa = "engineeringofficerusa";
    public const string achievement_western_front = "westernfront";
    public const string achievement_wolverine = "wolverine";
    public const string achievement_big_guns = "bigguns";
}
