namespace NGameObject.NToy
{
    /// <summary>
    /// The facade's way to the SDK: the ToyListener on the game's root object, which makes the
    /// SDK calls and hands each answer back to the facade.
    /// </summary>
    public class Proxy
    {
        public ToyListener Listener
        {
            get { return Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ToyListener; }
        }
    }
}
