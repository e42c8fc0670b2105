/*
 * Close button handler for the CristalCharge screen; it acts only when the button is released.
 */
using NGameProcess.NStatic.NFunction;
using Swift.Infra;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NCristalCharge
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NStatic.NFunction.CristalCharge.Close();
        }
    }
}
