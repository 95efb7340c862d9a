/// <summary>
/// Produces the URL string for a request.
/// </summary>
public interface IUrlRequestConvertible
{
    string AsUrlString();
}
