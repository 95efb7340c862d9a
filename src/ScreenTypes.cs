/// <summary>
/// Values stay below 100, where DialogTypes start, because both are used as controller tags.
/// The splash names are the screens shown first: Loading, or the consent screen.
/// </summary>
public enum ScreenTypes
{
    Game,
    Nations,
    Achievements,
    Rules,
    DescribeTips,
    Store,
    Book,
    Main,
    Combination,
    TipElement,
    Loading,
    GDRPMessage,
    SplashScreen = Loading,
    SplashScreenGdpd = GDRPMessage
}
