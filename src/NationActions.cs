/// <summary>
/// Actions for a country: playing, buying and unlocking it, plus a system-tagged request to
/// download its bundle.
/// </summary>
public class NationActions
{
    public struct Play:IAction
    {
        public Country Country;
    }

    public struct Purchase : IAction
    {
        public Country Country;
    }

    public struct Unlock : IAction
    {
        public Country Country;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Download : IAction
    {
        public Country Country;
    }
}
