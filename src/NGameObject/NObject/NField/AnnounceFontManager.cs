namespace NGameObject.NObject.NField
{
    public class AnnounceFontManager
    {
    }
}
