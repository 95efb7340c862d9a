// Stand-in for the Facebook Unity SDK (Facebook.Unity): no Facebook here. Init completes at once, a login keeps a
// local signed-in flag (it lasts the run), and a feed post prints what would be posted.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = IsInitialized;
            callback(new Result(IsLoggedIn ? null : "Facebook is not initialized"));
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            if (IsLoggedIn)
                Console.WriteLine("Facebook post: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
            callback(new Result(IsLoggedIn ? null : "Not logged in"));
        }

        class Result : ILoginResult, IShareResult
        {
            public Result(string error) { Error = error; }

            public string Error { get; }
        }
    }
}
