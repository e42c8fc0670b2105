namespace NGameObject.NObject.NField.NHud
{
    public class FloatNotice
    {
    }
}
