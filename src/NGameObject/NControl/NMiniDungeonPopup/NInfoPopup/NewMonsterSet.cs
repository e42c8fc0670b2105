/*
 * Holds the monster-set list, the left and right paging buttons, the selected list index and a
 * preview scale that defaults to 1.5 on X and Y.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UIBase;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewMonsterSet : MonoBehaviour
    {
        public CUIListNew MonsterList;
        public Vector3 PreviewScale = new Vector3(1.5f, 1.5f, 1f);
        public CUIButton BtnLeft;
        public CUIButton BtnRight;

        public int SelectMonsterSetListIndex { get; set; }
    }
}
