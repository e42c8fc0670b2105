/*
 * Tears down the stat window on release. If the window is open, it destroys the 3D character's
 * game object, unloads the window through the UI loader and clears the field's reference. Nothing
 * happens when no stat window is loaded.
 */
namespace NGameProcess.NField.NHandler.NControl.NStat
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;

    public class SwapButton : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.Stat == null)
            {
                return;
            }

            // 3D 캐릭터 제거
            if (field.Stat.Creature != null)
            {
                UnityEngine.Object.Destroy(field.Stat.Creature.GameObject);
            }
            NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Stat>.Unload(field.Stat);
            // With the reference cleared, a second press stops at the null check above.
            field.Stat = null;
        }
    }
}
