/*
 * Exposes the pet level-up popup control and keeps the item together with the pet level and pet
 * equip level flyweights before and after the level-up, so the popup can show both sides.
 */
using PetEquipLevel = Logic.NTable.NFlyweight.NItem.PetEquipLevel;
using PetLevel = Logic.NTable.NFlyweight.NItem.PetLevel;
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetLevelupPopup : AObjectControl
		{
			public Item item;
			public PetLevel.Flyweight prevLevel;
			public PetLevel.Flyweight nextLevel;
			public PetEquipLevel.Flyweight prevEquipLevel;
			public PetEquipLevel.Flyweight nextEquipLevel;

			public NGameObject.NControl.PetLevelupPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PetLevelupPopup;
                }
            }
		}
	}
}
