namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// Stateless holder that only exposes the skill window's typed control.
    /// </summary>
    public class Skill : AObjectControl
    {
        new public NGameObject.NControl.Skill Control
        {
            get { return this.GetControl() as NGameObject.NControl.Skill; }
        }
    }
}
