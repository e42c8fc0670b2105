/*
 * Handler for the dice event popup's close button. Releasing the button closes the popup; all
 * other touch events are ignored.
 */
using NBase.NObject;
using NGameObject.NControl.NEventDicePopup;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using UIBase.NComponent;
using UnityEngine;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NEventDicePopup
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
            NGameProcess.NStatic.NFunction.EventDicePopup.Close();
        }
    }
}
