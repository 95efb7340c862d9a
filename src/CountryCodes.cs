/// <summary>
/// Five nations in declaration order, with the implicit values 0 through 4.
/// </summary>
public enum CountryCodes
{
    Ussr,
    Germany,
    Usa,
    France,
    Uk
}
