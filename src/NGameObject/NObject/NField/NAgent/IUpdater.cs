namespace NGameObject.NObject.NField.NAgent
{
    /// <summary>
    /// Common type of the base, extra and jump updaters an action stock holds; each caller casts it
    /// to the kind it drives.
    /// </summary>
    public interface IUpdater
    {
    }
}
