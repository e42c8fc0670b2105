/*
 * Singleton owning the one Init and the one Pressed state object that all buttons share as their
 * State, so the finger registry in Pressed is global across buttons.
 */
namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            namespace NButton
            {
                class Static
                {
                    Init init = new Init();
                    Pressed pressed = new Pressed();

                    Static() { }
                    static Static instance = new Static();
                    public static Static Instance { get { return instance; } }

                    public Init Init { get { return init; } }
                    public Pressed Pressed { get { return pressed; } }
                }
            }
        }
    }
}
