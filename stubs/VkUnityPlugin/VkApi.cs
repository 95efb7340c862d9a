// Stand-in for the VK Unity plugin (com.playGenesis.VkUnityPlugin): no VK here. A login keeps a local signed-in
// flag (it lasts the run) and raises LoggedIn; a wall post of a signed-in user prints what would be posted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.playGenesis.VkUnityPlugin
{
    public class VkApi
    {
        public static VkApi VkApiInstance { get; } = new VkApi();

        public bool IsUserLoggedIn;

        public event Action LoggedIn;

        public void Login()
        {
            IsUserLoggedIn = true;
            LoggedIn?.Invoke();
        }

        public void Logout() { IsUserLoggedIn = false; }
    }

    public enum ImageType { Jpeg }

    public class ShareImage
    {
        public string imageName;
        public ImageType imagetype;
    }

    public class VKRequest
    {
        public VKError error;
    }

    public class VKError
    {
        public string error_msg;
    }

    public class VKShare
    {
        readonly Action<VKRequest> callback;
        readonly string text, link;
        readonly List<ShareImage> images;

        public VKShare(Action<VKRequest> callback, string text, List<ShareImage> images, string link, long group_id)
        {
            this.callback = callback;
            this.text = text;
            this.images = images;
            this.link = link;
        }

        public void Share()
        {
            var request = new VKRequest();
            if (VkApi.VkApiInstance.IsUserLoggedIn)
                Console.WriteLine("VK post: " + text + " | " + link + " | " + string.Join(", ", images.Select(i => i.imageName)));
            else
                request.error = new VKError { error_msg = "User authorization failed" };
            callback(request);
        }
    }
}
