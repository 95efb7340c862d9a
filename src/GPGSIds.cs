/// <summary>
/// Compile-time string identifiers for achievements and one leaderboard. Each value is GPGS_
/// followed by the constant's name in upper case and then _ID, for example achievement_knowhow
/// becomes "GPGS_ACHIEVEMENT_KNOWHOW_ID". The member names match those in GCSIds, which lets code
/// choose between the two classes by name. This class also defines achievement_warrior and
/// leaderboard_opened_elements, and GCSIds has no counterpart for either, so a lookup by those
/// names finds nothing there. Like all const fields, these values are built into callers at compile
/// time.
/// </summary>
public static class GPGSIds
{
    public const string achievement_advanced_designer = "GPGS_ACHIEVEMENT_ADVANCED_DESIGNER_ID";
    public const string achievement_wolverine = "GPGS_ACHIEVEMENT_WOLVERINE_ID";
    public const string achievement_exchange_of_experience = "GPGS_ACHIEVEMENT_EXCHANGE_OF_EXPERIENCE_ID";
    public const string achievement_battle_tested = "GPGS_ACHIEVEMENT_BATTLE_TESTED_ID";
    public const string achievement_steel_wall = "GPGS_ACHIEVEMENT_STEEL_WALL_ID";
    public const string achievement_history_expert = "GPGS_ACHIEVEMENT_HISTORY_EXPERT_ID";
    public const string achievement_beastslayer = "GPGS_ACHIEVEMENT_BEASTSLAYER_ID";
    public const string achievement_recon_by_fire = "GPGS_ACHIEVEMENT_RECON_BY_FIRE_ID";
    public const string achievement_western_front = "GPGS_ACHIEVEMENT_WESTERN_FRONT_ID";
    public const string achievement_tank_designer = "GPGS_ACHIEVEMENT_TANK_DESIGNER_ID";
    public const string achievement_wolfpack = "GPGS_ACHIEVEMENT_WOLFPACK_ID";
    public const string achievement_advanced_designer_usa = "GPGS_ACHIEVEMENT_ADVANCED_DESIGNER_USA_ID";
    public const string achievement_shoot_to_kill = "GPGS_ACHIEVEMENT_SHOOT_TO_KILL_ID";
    public const string achievement_victory_day = "GPGS_ACHIEVEMENT_VICTORY_DAY_ID";
    public const string achievement_warrior = "GPGS_ACHIEVEMENT_WARRIOR_ID";
    public const string achievement_big_guns = "GPGS_ACHIEVEMENT_BIG_GUNS_ID";
    public const string achievement_high_caliber = "GPGS_ACHIEVEMENT_HIGH_CALIBER_ID";
    public const string achievement_knowhow = "GPGS_ACHIEVEMENT_KNOWHOW_ID";
    public const string achievement_novice_designer = "GPGS_ACHIEVEMENT_NOVICE_DESIGNER_ID";
    public const string achievement_engineering_officer_ussr = "GPGS_ACHIEVEMENT_ENGINEERING_OFFICER_USSR_ID";
    public const string achievement_engineering_officer_usa = "GPGS_ACHIEVEMENT_ENGINEERING_OFFICER_USA_ID";
    public const string achievement_engineering_officer_germany = "GPGS_ACHIEVEMENT_ENGINEERING_OFFICER_GERMANY_ID";
    public const string achievement_mass_production = "GPGS_ACHIEVEMENT_MASS_PRODUCTION_ID";
    public const string achievement_invulnerable = "GPGS_ACHIEVEMENT_INVULNERABLE_ID";
    public const string achievement_winning_weapon = "GPGS_ACHIEVEMENT_WINNING_WEAPON_ID";
    public const string leaderboard_opened_elements = "GPGS_LEADERBOARD_OPENED_ELEMENTS_ID";
    public const string achievement_novice_designer_usa = "GPGS_ACHIEVEMENT_NOVICE_DESIGNER_USA_ID";
}

/// <summary>
/// Predicate signature that tests one character and returns a bool.
/// </summary>
public delegate bool HandlerVerifyChar(char c);
