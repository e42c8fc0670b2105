/*
 * On release, saves the nation and channel labels of the Gstar option popup to PlayerPrefs and
 * then quits the application.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class ConnectConfirm : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            PlayerPrefs.SetString("Nation", popup.NationText.Label.text);
            PlayerPrefs.SetString("GstarChannel", popup.ChannelText.Label.text);

            // Quit runs last, after both values have been written.
            UnityEngine.Application.Quit();
        }
    }
}
