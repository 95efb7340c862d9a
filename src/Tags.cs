/// <summary>
/// Tag name for the root canvas, held in a writable static field rather than a const.
/// </summary>
public class Tags
{
    public static string RootCanvas = "RootCanvas";
}
