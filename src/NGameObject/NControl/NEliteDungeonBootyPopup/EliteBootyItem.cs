/*
 * One booty row: a list of SetItem entries and a background object.
 */
using System.Collections.Generic;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeonBootyPopup
{
    public class EliteBootyItem : UIListItem
    {
        public List<SetItem> SetList;

        public GameObject BackgroundObject;
    }
}
