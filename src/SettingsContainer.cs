using System;

/// <summary>
/// The player's settings, saved under "tanks.settings". Music and sound are on at first.
/// </summary>
[Serializable]
public class SettingsContainer
{
    public bool Music = true;
    public bool Sound = true;
    public bool IsGDPRAllow;
    public bool IsWrongactsAdsDisable;
}
