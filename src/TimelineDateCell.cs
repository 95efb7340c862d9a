using Prinovio;
using UnityEngine.UI;

/// <summary>
/// The day a timeline's finds were made.
/// </summary>
public class TimelineDateCell : TableViewCell
{
    public Text Label;
}
