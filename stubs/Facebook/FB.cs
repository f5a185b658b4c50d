// Stand-in for the Facebook SDK's FB and FBResult: signs in a local user and answers API calls without error.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public static class FB
{
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }

    // "METHOD query" of every API call, for tests.
    public static readonly List<string> Requests = new List<string>();

    static FB()
    {
        Host.Resetting += () => { IsLoggedIn = false; UserId = null; Requests.Clear(); };
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = true;
        UserId = "100000000000001";
        Debug.Log("[Facebook] Login (" + scope + ") as " + UserId);
        if (callback != null)
            callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + UserId + "\"}"));
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        Requests.Add(method + " " + query);
        Debug.Log("[Facebook] " + method + " " + query);
        if (callback != null)
            callback(new FBResult("{\"id\":\"" + UserId + "_" + Requests.Count + "\"}"));
    }

    public abstract class CompiledFacebookLoader
    {
        protected abstract IFacebook fb { get; }
    }
}

public class FBResult
{
    public FBResult(string text) { Text = text; }

    public string Error { get; }
    public string Text { get; }
}
