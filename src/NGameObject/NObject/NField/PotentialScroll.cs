/*
 * Stores the target item and the scroll item for applying a potential scroll, and exposes the
 * scroll control through a typed cast.
 */
using UnityEngine;
using Logic.NFeature;
using Swift;
using Logic.NFeature.NItem;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		
		
		public class PotentialScroll : AObjectControl
		{
            public NGameObject.NControl.PotentialScroll Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialScroll;
                }
            }
			
			public Item LogicItem;

            public Item ScrollItem;
		}
	}
}
