/*
 * Shares game elements and achievements to Facebook and VK through a Social component that is
 * created on first use and survives scene loads. Facebook posts send CDN picture URLs as feed
 * shares and log the user in first if needed. VK posts download the picture, re-encode it as JPEG
 * and send it with the text, then report the request to OnVKShareFinished. Achievement titles and
 * descriptions come from localized text keyed by achievement id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SmartLocalization;
using com.playGenesis.VkUnityPlugin;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.achievement;

public class Social : MonoBehaviour
{
  private static Social instance;

  private static readonly string CDN_PATH = "http://cdn.example/ta";

  public Social()
  {
  }

  public static Social Instance
  {
    get
    {
      // The first access creates the component, and later accesses return the stored one.
      return instance ?? Initialize();
    }
  }

  private static Social Initialize()
  {
    GameObject socialObject = new GameObject("Social");
    instance = socialObject.AddComponent<Social>();
    // This keeps the object alive across scene loads, so the stored instance stays valid.
    DontDestroyOnLoad(socialObject);
    return instance;
  }

  private void facebookPublish(string link, string linkName, string caption, string description, string picture)
  {
    // If the Facebook SDK is not initialized, the share is dropped and only a log line is written.
    if (!FB.IsInitialized)
    {
      Debug.Log("Facebook not initialized!");
      return;
    }

    FacebookDelegate<IShareResult> postedCallback = (IShareResult response) =>
    {
      Debug.Log("Posted to FB, response = " + response.RawResult.ToString());
    };

    // The share is wrapped in an action so it can run right away when the user is logged in, or
    // later from the login callback.
    Action share = () =>
    {
      Uri linkUri = new Uri(link);
      FB.FeedShare(string.Empty, linkUri, linkName, caption, description, new Uri(picture), string.Empty, postedCallback);
    };

    if (FB.IsLoggedIn)
    {
      share();
    }
    else
    {
      List<string> permissions = new List<string>();
      permissions.Add("email");
      permissions.Add("public_profile");
      permissions.Add("user_friends");
      // The login result goes to ShareDialogCtrlNew.HandleResult. The share then runs only if the
      // user is now logged in, so a declined login shares nothing.
      FB.LogInWithReadPermissions(permissions, (ILoginResult result) =>
      {
        ShareDialogCtrlNew.HandleResult(result);
        if (FB.IsLoggedIn)
        {
          share();
        }
      });
    }
  }

  public void FacebookShareElement(Element element)
  {
    // For example, a Picture of "a.png" gives CDN_PATH followed by "/elements/fb/a.png".
    string picture = string.Format("{0}/elements/fb/{1}", CDN_PATH, element.Picture);
    facebookPublish("http://game.example", element.Caption, element.Caption, element.Flavor, picture);
  }

  public void FacebookShareAchievement(Achievement achievement)
  {
    LanguageManager languageManager = LanguageManager.Instance;
    // For id 5 the keys are "achievement.5.title" and "achievement.5.about".
    string title = languageManager.GetTextValue("achievement." + achievement.id + ".title");
    string about = languageManager.GetTextValue("achievement." + achievement.id + ".about");
    string picture = string.Format("{0}/achievements/fb/achievement.{1}.png", CDN_PATH, achievement.id);
    facebookPublish("http://game.example", title, title, about, picture);
  }

  public void VkAuth(Action callback)
  {
    // The handler removes itself at the login it waits for.
    Action loggedIn = null;
    loggedIn = () =>
    {
      VkApi.VkApiInstance.LoggedIn -= loggedIn;
      callback();
    };
    VkApi.VkApiInstance.LoggedIn += loggedIn;
    // The handler is attached before Login so it is in place when LoggedIn fires. If LoggedIn is
    // never raised, the handler stays attached and callback never runs.
    VkApi.VkApiInstance.Login();
  }

  public void VkRemoveAuth()
  {
    VkApi.VkApiInstance.Logout();
  }

  /// <summary>
  /// This runs as a coroutine started by the VK share methods, and callback is handed to VKShare to
  /// receive the finished request.
  /// </summary>
  private IEnumerator vkPublish(string text, string imageUrl, Action<VKRequest> callback)
  {
    WWW www = new WWW(imageUrl);
    // Suspends until the image download completes; a failed download shares nothing.
    yield return www;
    if (!string.IsNullOrEmpty(www.error))
    {
      Debug.LogError("VK Share image download error: " + www.error);
      www.Dispose();
      yield break;
    }

    // The sprite only wraps the downloaded texture, which is then re-encoded as JPEG at quality
    // 95. Each www.texture read makes a new texture, so it is read once and destroyed after.
    Texture2D texture = www.texture;
    www.Dispose();
    Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0f, 0f));
    byte[] bytesImage = sprite.texture.EncodeToJPG(95);
    Destroy(sprite);
    Destroy(texture);

    List<ShareImage> listImgs = new List<ShareImage>();
    ShareImage shareImage = new ShareImage();
    shareImage.data = bytesImage;
    // The image URL also serves as the image name.
    shareImage.imageName = imageUrl;
    shareImage.imagetype = ImageType.Jpeg;
    listImgs.Add(shareImage);

    VKShare vkShare = new VKShare(callback, text, listImgs, "http://game.example", 0L);
    vkShare.Share();
  }

  private void OnVKShareFinished(VKRequest resp)
  {
    // A non-null error is logged with the URL, the response and the error details. Otherwise only
    // a success line is logged.
    if (resp.error != null)
    {
      string details = string.Format("URL = {0}\n\nResponse = {1}\n\nError code = {2}\n\nError message = {3}\n\nFull JSON = {4}\n\n",
                                     resp.url, resp.response, resp.error.error_code, resp.error.error_msg, resp.error.fullJson);
      Debug.LogError("VK Share error\n" + details);
    }
    else
    {
      Debug.Log("Succesfully finished VK sharing");
    }
  }

  public void VkShareElement(Element element)
  {
    string picture = string.Format("{0}/elements/vk/{1}", CDN_PATH, element.Picture);
    // The caption and flavor text are separated by a blank line padded with spaces.
    string text = string.Format("{0} \n\n {1}", element.Caption, element.Flavor);
    StartCoroutine(vkPublish(text, picture, OnVKShareFinished));
  }

  public void VkShareAchievement(Achievement achievement)
  {
    LanguageManager languageManager = LanguageManager.Instance;
    string title = languageManager.GetTextValue("achievement." + achievement.id + ".title");
    string about = languageManager.GetTextValue("achievement." + achievement.id + ".about");
    string picture = string.Format("{0}/achievements/vk/achievement.{1}.png", CDN_PATH, achievement.id);
    string text = string.Format("{0} \n\n {1}", title, about);
    StartCoroutine(vkPublish(text, picture, OnVKShareFinished));
  }
}
