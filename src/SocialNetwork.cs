/// <summary>
/// Networks the player can sign in to and post on.
/// </summary>
public enum SocialNetwork
{
    Vk,
    Fb
}
