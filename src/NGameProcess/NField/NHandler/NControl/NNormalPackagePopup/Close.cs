/*
 * On release, closes the normal package popup through NormalPackagePopup.Close; the other input
 * callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NNormalPackagePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
        {
        }
        // Public
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        // Public
        public void OnUp()
        {
            NGameProcess.NField.NFunction.NormalPackagePopup.Close();
        }
    }
}
