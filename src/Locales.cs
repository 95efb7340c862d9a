/// <summary>
/// The two languages the settings switch between.
/// </summary>
public enum Locales
{
    En,
    Ru
}
