/*
 * On release, replaces the nation label with the server-URL key that comes just before it in the
 * dictionary's enumeration order.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class NationLeft : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            string currentNation = popup.NationText.Label.text;
            int nationCount = ClientLogic.NXml.Config.DicServerURL.Count;

            string nextNation = currentNation;
            // For example, with keys A, B, C: B gives A; A has nothing before it, so A stays; a
            // label not among the keys ends on C.
            foreach (string nation in ClientLogic.NXml.Config.DicServerURL.Keys)
            {
                if (nation != currentNation)
                {
                    nextNation = nation;
                }
                else
                {
                    break;
                }
            }

            popup.NationText.SetText(nextNation, false);
        }
    }
}
