/// <summary>
/// Two-state lock flag for a country, where Lock is the zero default.
/// </summary>
public enum CountryLockableState
{
    Lock,
    Unlock
}
