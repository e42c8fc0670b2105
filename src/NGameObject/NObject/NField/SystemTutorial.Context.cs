namespace NGameObject.NObject.NField
{
    public partial class SystemTutorial
    {
        public partial class Subject
        {
            /// <summary>
            /// Working data a tutorial subject's strategy keeps while the subject runs.
            /// </summary>
            public interface IContext
            {
            }
        }
    }
}
