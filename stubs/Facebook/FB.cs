// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service, not the service. The account
// that signs in is FACEBOOK_USER_ID with FACEBOOK_USER_NAME; with none set the login ends cancelled.
// Like the SDK's, its answers come on a later frame, not inside the call.
using System;
using System.Collections.Generic;
using Facebook.Unity.Mobile;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static HideUnityDelegate hideUnity;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;
        internal static IMobileFacebook Mobile { get; } = new MobileFacebook();

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            hideUnity = onHideUnity;
            PlayerLoop.nextFrame.Add(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp() => Console.WriteLine("[facebook] app activated");

        /// <summary>The login dialog hides the game, then shows it again, then the result comes.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            PlayerLoop.nextFrame.Add(() =>
            {
                hideUnity?.Invoke(false);
                hideUnity?.Invoke(true);
                string userId = Environment.GetEnvironmentVariable("FACEBOOK_USER_ID");
                AccessToken.CurrentAccessToken = string.IsNullOrEmpty(userId) ? null : new AccessToken(userId);
                Console.WriteLine(IsLoggedIn ? "[facebook] signed in as " + userId : "[facebook] login cancelled");
                callback?.Invoke(new Result { Cancelled = !IsLoggedIn, AccessToken = AccessToken.CurrentAccessToken });
            });
        }

        /// <summary>Graph: "me" with its name, or "me/picture" as a blank texture; an Error when not signed in.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            PlayerLoop.nextFrame.Add(() => callback?.Invoke(Graph(query.TrimStart('/').Split('?')[0])));
        }

        static Result Graph(string path)
        {
            string name = Environment.GetEnvironmentVariable("FACEBOOK_USER_NAME") ?? "";
            if (!IsLoggedIn) return new Result { Error = "not signed in" };
            if (path == "me") return new Result { ResultDictionary = new Dictionary<string, object> { ["id"] = AccessToken.CurrentAccessToken.UserId, ["name"] = name } };
            if (path == "me/picture") return new Result { Texture = new Texture2D(150, 150) { name = "picture of " + name } };
            return new Result { Error = "unknown path " + path };
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; }

        internal AccessToken(string userId) => UserId = userId;
    }

    /// <summary>The SDK's interface that the shipped IMobileFacebook extends.</summary>
    public interface IFacebook
    {
    }

    /// <summary>The SDK's interface that the shipped IMobileFacebookCallbackHandler extends.</summary>
    public interface IFacebookCallbackHandler
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public string Error { get; init; }
        public IDictionary<string, object> ResultDictionary { get; init; } = new Dictionary<string, object>();
        public string RawResult => Error ?? string.Join(", ", ResultDictionary);
        public bool Cancelled { get; init; }
        public AccessToken AccessToken { get; init; }
        public IList<object> ResultList => null;
        public Texture2D Texture { get; init; }
    }

    class MobileFacebook : IMobileFacebook
    {
        public ShareDialogMode ShareDialogMode { get; set; }

        public void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
        {
            Console.WriteLine("[facebook] invite: " + appLinkUrl);
            PlayerLoop.nextFrame.Add(() => callback?.Invoke(new Result()));
        }

        public void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback) =>
            throw new NotSupportedException("this stand-in has no deferred app links");
    }
}
