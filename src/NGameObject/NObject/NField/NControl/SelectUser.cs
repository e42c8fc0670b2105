/*
 * Holds the agent, info and creature for a user-selection control, and exposes the attached
 * control cast to its own type, or null otherwise.
 */
namespace NGameObject.NObject.NField.NControl
{
    using static Logic.NConfig.UserView;
    using Logic.NFeature;

    public class SelectUser : AObjectControl
    {
        public IAgent agent;
        public Info info;
        public Creature creature;

        new public NGameObject.NControl.SelectUser Control
        {
            get { return base.GetControl() as NGameObject.NControl.SelectUser; }
        }
    }
}
