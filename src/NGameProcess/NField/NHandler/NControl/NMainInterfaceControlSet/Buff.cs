/*
 * Flips the PC's buff HUD on release: it shows the HUD when the buff deck is inactive and hides it
 * when active. It does nothing if the PC has no buff deck.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class Buff : NBase.NObject.IHandler
    {
		public bool isOpen = false;

        public Buff() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
			NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
            UIBase.NHud.BuffDeck buffDeck = pc.BuffDeck;
            if (null == buffDeck)
                return;

            if (!buffDeck.IsActive)
			{
				NFunction.Skill.ShowBuffHud();
			}
			else
			{
				NFunction.Skill.HideBuffHud();
			}
        }
    }
}
