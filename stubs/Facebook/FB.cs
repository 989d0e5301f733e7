// Stand-in for the Facebook SDK for Unity: nobody is logged in, no app opens from a link, app events go to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { string Error { get; } string RawResult { get; } }
    public interface IAccessTokenRefreshResult : IResult { }
    public interface IAppLinkResult : IResult { }

    class Result : IAccessTokenRefreshResult, IAppLinkResult
    {
        public string Error { get; init; }
        public string RawResult { get; init; }
    }

    public static class FB
    {
        public static string AppId { get; set; }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Debug.Log($"FB app event {logEvent} {valueToSum} {string.Join(", ", (parameters ?? new()).Select(p => p.Key + "=" + p.Value))}");

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) =>
            callback(new Result { RawResult = "no app link" });

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null) =>
                callback?.Invoke(new Result { Error = "no access token: nobody is logged in" });

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null) =>
                callback?.Invoke(new Result { RawResult = "no deferred app link" });
        }
    }

    public static class AppEventName { public const string UnlockedAchievement = "fb_mobile_achievement_unlocked"; }
    public static class AppEventParameterName { public const string Description = "fb_description"; }
    public static class Constants { public static bool IsMobile { get; set; } }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status { get; protected set; }
        protected abstract void GetGui();
        protected bool Button(string label) => GUILayout.Button(label);
        void OnGUI() => GetGui();

        protected void HandleResult(IResult result)
        {
            Status = string.IsNullOrEmpty(result.Error) ? "Result: " + result.RawResult : "Error: " + result.Error;
            LogView.AddLog(Status);
        }
    }

    public static class LogView
    {
        public static readonly List<string> Lines = new();
        public static void AddLog(string log) => Lines.Add(log);
    }
}
