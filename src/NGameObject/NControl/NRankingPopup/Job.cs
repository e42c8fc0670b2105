/*
 * A ranking popup row for one job, holding its name text, button, selection sprite and the job
 * index it stands for.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NRankingPopup
{
    public class Job : UIListItem
    {
        public CUIText JobName;
        public CUIButton JobButton;
        public CUISprite OnSelectSprite;
        public ushort JobIndex { get; set; }
    }
}
