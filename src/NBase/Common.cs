/*
 * Moves a button between the shared Init and Pressed states. Down turns its flash on, sets it to
 * Pressed and records it under the finger index. Up turns the flash off, sets it to Init and
 * removes it from that finger's record.
 */
namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            namespace NButton
            {
                static class Common
                {
                    public static void Down(int fingerIndex, UIBase.NComponent.CUIButton input)
                    {
                        input.ShowFlash(true);
                        input.State = Static.Instance.Pressed;
                        Static.Instance.Pressed.InsertInput(fingerIndex, input);
                    }

                    public static void Up(int fingerIndex, UIBase.NComponent.CUIButton input)
                    {
                        input.ShowFlash(false);
                        input.State = Static.Instance.Init;
                        Static.Instance.Pressed.RemoveInput(fingerIndex, input);
                    }
                }
            }
        }
    }
}
