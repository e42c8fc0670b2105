namespace NGameObject.NObject.NField.NAgent
{
    public interface IUpdater
    {
    }
}
