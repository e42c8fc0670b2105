/*
 * On release, replaces the nation label with the server-URL key that follows it in the
 * dictionary's enumeration order.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class NationRight : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            string currentNation = popup.NationText.Label.text;

            // The flag is set on the match, so the next key is taken and the loop stops; for
            // example, with A, B, C, B gives C, while C or an unknown label stays unchanged.
            bool isNext = false;
            string nextNation = currentNation;
            foreach (string nation in ClientLogic.NXml.Config.DicServerURL.Keys)
            {
                if (isNext)
                {
                    nextNation = nation;
                    break;
                }

                if (nation == currentNation)
                {
                    isNext = true;
                }
            }

            popup.NationText.SetText(nextNation, false);
        }
    }
}
