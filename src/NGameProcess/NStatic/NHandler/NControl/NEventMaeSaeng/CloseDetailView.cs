/*
 * Handler that hides the MaeSaeng event's detail reward view when its button is released.
 */
using Swift.Infra;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NEventMaeSaeng
{
    public class CloseDetailView : global::NBase.NObject.IHandler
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
            NGameProcess.NStatic.NFunction.EventMaeSeang.CloseDetailRewardView();
        }
    }
}
