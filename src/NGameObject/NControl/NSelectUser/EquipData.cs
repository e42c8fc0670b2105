/*
 * A list row that carries the equipment slots it shows in EquipSlotList.
 */
using UIBase.NObject.NList;
using System.Collections.Generic;

namespace NGameObject.NControl.NSelectUser
{
    public class EquipData : UIListItem
    {
        public List<EquipSlot> EquipSlotList;
    }
}
