/*
 * Close button handler for the MaeSaeng event popup. Releasing the button calls
 * EventMaeSeang.Close; other touch events do nothing.
 */
using Swift.Infra;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Logic.NPerform.NGame.NEvent;


#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NEventMaeSaeng
{
    public class Close : global::NBase.NObject.IHandler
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
            NGameProcess.NStatic.NFunction.EventMaeSeang.Close();
        }
    }
}
