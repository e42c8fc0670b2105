namespace NGameObject.NObject.NField
{
    public class AutoHunt
    {
    }
}
