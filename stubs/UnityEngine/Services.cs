// Stand-in for Unity's platform services: Social (a sign-in that never signs in), the Android Java
// bridge (prints each call, answers default values) and WWW (a real HTTP request).
using System;
using System.Collections;
using System.Net;
using System.Net.Http;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] Authenticate: no sign-in service here, not signed in");
                callback(false);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[Social] ReportScore " + score + " to " + board + ": not signed in");
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("[Social] ReportProgress " + achievementID + " " + progress + ": not signed in");
            callback(false);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            Debug.Log("[Social] LoadAchievements: not signed in, none");
            callback(new IAchievement[0]);
        }

        public static void ShowLeaderboardUI() { Debug.Log("[Social] ShowLeaderboardUI: not signed in"); }

        public static void ShowAchievementsUI() { Debug.Log("[Social] ShowAchievementsUI: not signed in"); }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        protected AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// Only logs the call and gives default(T), unlike Unity, which reads the Java static field
        /// through JNI.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] GetStatic " + className + "." + fieldName);
            return default(T);
        }

        /// <summary>
        /// Only logs the call, unlike Unity, which invokes the Java static method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[Android] CallStatic " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            Debug.Log("[Android] AttachCurrentThread()");
            return 0;
        }
    }

    // The request starts in the constructor; a coroutine that yields it waits until isDone.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;

        public bool isDone { get { return done; } }

        public string text { get; private set; }

        public string error { get; private set; }

        /// <summary>
        /// Always sends a POST; Unity's WWW sends a GET when postData is null, where this stub's
        /// ByteArrayContent throws instead.
        /// </summary>
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            foreach (DictionaryEntry header in headers)
                if (!request.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value))
                    request.Content.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value);
            Send(request);
        }

        async void Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
