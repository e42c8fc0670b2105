namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Render queue steps of a balloon's parts over the sprite it is attached to: the tail and
    /// the text draw one step above the body and head.
    /// </summary>
    public enum ChatBalloonOffSet
    {
        Base = 2,
        Head = 2,
        Tail = 3,
        Text = 3,
    }
}
