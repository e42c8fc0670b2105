

/*
 * Platform settings with the debug, test and develop flags all on; Open does nothing and the store
 * name can come from configuration.
 */
namespace NBase
{
    namespace NPlatform
    {
        public class Unity : Platform.ICommand
        {

            public Unity()
            {
            }
            public void Open()
            {
                 

            }


            public bool Debug
            { get { return true; } }

            public bool Test
            { get { return true; } }

            public bool Develop
            { get { return true; } }

            /// <summary>
            /// Returns the configured DevPlatform when it is non-empty, otherwise "Unity".
            /// </summary>
            public string Store
            {
                get
                {
                    if (false == string.IsNullOrEmpty(ClientLogic.NXml.Config.DevPlatform))
                        return ClientLogic.NXml.Config.DevPlatform;
                    return "Unity";
                }
            }
        }
    }
}
