// Stands in for the Android native plug-in's settings: the store licence key the game hands it.
public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

    public string base64EncodedPublicKey = "";
}
