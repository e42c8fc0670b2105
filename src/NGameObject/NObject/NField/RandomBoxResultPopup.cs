/*
 * Carries the result of opening a random box, namely the reward item, its flyweight, the stack
 * count and the special points, plus the box type and the next random box item to use, and exposes
 * the result popup control.
 */
using NGameObject.NControl;
using Logic.NConfig;
using RandomBox = Logic.NTable.NFlyweight.NRandomBox.RandomBox;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RandomBoxResultPopup : AObjectControl
		{
            public Logic.NFeature.Item NextUseRandomBoxItem;
            public RandomBox.Flyweight.EType BoxType;
			
			/// <summary>
			/// 보상아이템
			/// </summary>
            public Logic.NFeature.Item item;
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight;
            public int stackCount;
            public int specialPoint;

            public NGameObject.NControl.RandomBoxResultPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.RandomBoxResultPopup;
                }
            }
		}
	}
}
