/// <summary>
/// What a notification shows; the texts are localisation keys and Picture a sprite key.
/// </summary>
public class NotifyItem
{
    public string Title;
    public string Picture;
    public string Description;
}
