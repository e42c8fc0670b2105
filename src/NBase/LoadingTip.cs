/*
 * Runs each update to keep a loading tip showing. With no loading control it does nothing; a
 * disabled control is unfixed; a fixed control is left alone; an enabled, unfixed control triggers
 * LoadingTip.Show.
 */
namespace NBase
{
    namespace NProcess
    {
        namespace NUpdater
        {
            static class LoadingTip
            {
                public static void Update()
                {
                    NGameObject.NControl.LoadingPage loadingControl = NObject.Static.Instance.Fader.LoadingControl;
                    if (null == loadingControl)
                    {
                        return;
                    }
                    if (loadingControl.IsEnabled() == false)
                    {
                        loadingControl.UnFix();
                        return;
                    }

                    if (loadingControl.IsFix)
                    {
                        return;
                    }

                    NGameProcess.NStatic.NFunction.LoadingTip.Show();
                }
            }
        }
    }
}
