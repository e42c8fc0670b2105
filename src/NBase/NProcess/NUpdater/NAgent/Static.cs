/*
 * Singleton holding the agent detection handler. It starts as null, and while it is null
 * Detector.Detect returns without doing anything.
 */
namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            namespace NAgent
            {
                class Static
                {
                    Static() { Handler = null; }
                    static Static instance = new Static();
                    public static Static Instance { get { return instance; } }

                    public IHandler Handler { get; set; }
                }
            }
        }
    }
}
