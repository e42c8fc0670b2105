// Stands in for the Android native plug-in's sharing bridge: no Instagram app is here, so a post is only logged.
using UnityEngine;

public static class AN_SocialSharingProxy
{
    public static void InstagramPostImage(string encodedMedia, string message)
    {
        Debug.Log("Instagram post not sent (" + encodedMedia.Length + " Base64 chars): " + message);
    }
}
