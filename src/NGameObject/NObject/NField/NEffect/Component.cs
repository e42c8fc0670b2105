/*
 * Abstract per-frame behaviour bound to a logic object, with Start and Update hooks.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public abstract class Component
    {
        public NBase.ALogicObject LogicObject          { get; set; }
        public abstract void Start();
        public abstract void Update();
    }
}
