namespace NGameObject.NObject.NField
{
    public partial class SystemTutorial
    {
        public partial class Subject
        {
            /// <summary>
            /// Whether a tutorial step may run now.
            /// </summary>
            public interface ICondition
            {
                bool Check();
            }
        }
    }
}
