/*
 * Carries the result of a royal style draw, namely the item, its flyweight and the stack count,
 * plus the next random box item to use, and exposes the result popup control.
 */
using Swift;
using NGameObject.NControl;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RoyalStyleResultPopup : AObjectControl
		{
            public Logic.NFeature.Item Item;
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight;
            public Logic.NFeature.Item NextUseRandomBoxItem;
            public int stackCount;
            public NGameObject.NControl.RoyalStyleResultPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RoyalStyleResultPopup;
                }
            }
		}
	}
}
