/*
 * Input callbacks for down, hover, up and long-down touches: IEHandler passes an event group,
 * string and index with each one, IHandler passes nothing, and IScene exposes a Window with a
 * release hook.
 */
namespace NBase.NObject
{
    public interface IEHandler
    {
        void OnDown(int EventGroup, string EventStr, int EventIndex);
        void OnHover(int EventGroup, string EventStr, int EventIndex);
        void OnUp(int EventGroup, string EventStr, int EventIndex);
        void OnLongDown(int EventGroup, string EventStr, int EventIndex);
    }

    public interface IHandler
    {
        void OnDown();
        void OnHover();
        void OnUp();
        void OnLongDown();
    }

    public interface IScene
    {
        Window Window { get; }
        void OnRelease();
    }
}
