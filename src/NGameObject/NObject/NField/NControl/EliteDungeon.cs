/*
 * Exposes the attached control typed as the elite dungeon control, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class EliteDungeon : AObjectControl
    {
        public NGameObject.NControl.EliteDungeon Control { get { return GetControl() as NGameObject.NControl.EliteDungeon; } }
    }
}
