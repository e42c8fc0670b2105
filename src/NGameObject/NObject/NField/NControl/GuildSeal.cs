/*
 * Exposes the guild seal control and a list of sealers. InitControl numbers the control's slots by
 * position.
 */
using NGameObject.NControl;
using Logic.NFeature;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
	public class GuildSeal : AObjectControl
	{
		public NGameObject.NControl.GuildSeal Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GuildSeal;
			}
		}
        public List<Logic.NFeature.Guild.Sealer> list;

		public void InitControl()
		{
            // Gives each slot its own index as Place. For example, three slots get 0, 1 and 2.
            for (int i = 0; i < Control.Slots.Count; i++)
            {
                Control.Slots[i].Place = (uint)i;
            } 
		}
	}
}
