using System;
using System.Collections.Generic;
using Facebook.Unity;
using com.playGenesis.VkUnityPlugin;
using UnityEngine;

/// <summary>
/// Posts an element or an achievement to VK or Facebook: the caption, its text (both localised), the game's link
/// and the picture from the CDN, signing the player in first if needed.
/// </summary>
public static class ShareService
{
    private const string CdnPath = "http://cdn.example/ta";

    private const string GameLink = "http://game.example";

    public static string GetShareLink(ComponentElement element)
    {
        return GameLink;
    }

    public static string GetShareLink(Achievement achievement)
    {
        return GameLink;
    }

    /// <summary>
    /// The picture is the element's or the achievement's file in the CDN folder of the network, e.g.
    /// CdnPath + "/elements/vk/tank.png".
    /// </summary>
    public static void Share(SocialNetwork network, ShareTypes kind, string link, string caption, string describe, string picture)
    {
        var pictureUrl = string.Format("{0}/{1}/{2}/{3}", CdnPath,
            kind == ShareTypes.Element ? "elements" : "achievements",
            network == SocialNetwork.Vk ? "vk" : "fb",
            picture);
        caption = caption.Localized();
        describe = describe.Localized();
        Action post;
        if (network == SocialNetwork.Vk)
        {
            post = () => new VKShare(OnVkShareFinished, string.Format("{0} \n\n {1}", caption, describe),
                new List<ShareImage> {new ShareImage {imageName = pictureUrl, imagetype = ImageType.Jpeg}},
                link, 0L).Share();
        }
        else
        {
            post = () => FB.FeedShare(string.Empty, new Uri(link), caption, caption, describe, new Uri(pictureUrl),
                string.Empty, result => Debug.Log("Facebook post: " + (result.Error ?? "done")));
        }

        if (SocialService.IsLoggedIn(network))
        {
            post();
        }
        else
        {
            SocialService.Auth(network, post);
        }
    }

    private static void OnVkShareFinished(VKRequest request)
    {
        Debug.Log("VK post: " + (request.error == null ? "done" : request.error.error_msg));
    }
}
