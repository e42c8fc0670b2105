/*
 * Holds the active platform command set and its name. The constructor selects the Android command,
 * names it "Android" and calls Open once.
 */
namespace NBase
{
    public class Platform
    {
        private NBase.NPlatform.Unity unityCommand = new NBase.NPlatform.Unity();
        private NBase.NPlatform.Android androidCommand = new NBase.NPlatform.Android();
        private NBase.NPlatform.IOS iosCommand = new NBase.NPlatform.IOS();

        public Platform()
        {
            this.Command = androidCommand;
            this.Name = "Android";
            this.Command.Open();
        }

        public string Name { get; private set; }
        public ICommand Command { get; private set; }

        /// <summary>
        /// Each platform command has an Open step and read-only Debug, Test and Develop flags plus
        /// a Store string, all read through Platform.Command.
        /// </summary>
        public interface ICommand
        {
            void Open();

            bool Debug { get; }

            bool Test { get; }

            bool Develop { get; }

            string Store { get; }
        }
    }
}
