/// <summary>
/// An element's picture and description: the same view as an achievement's, in its own prefab.
/// </summary>
public class ElementDetail : AchievementDetail
{
}
