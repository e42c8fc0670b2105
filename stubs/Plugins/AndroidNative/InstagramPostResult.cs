// Stands in for the Android native plug-in's Instagram post result.
public enum InstagramPostResult
{
    RESULT_OK,
    NO_APPLICATION_INSTALLED,
    INTERNAL_EXCEPTION
}
