/*
 * List row for one invitable character: a job icon, level and name texts, and an invite button
 * with a plain object standing for its disabled state.
 */
namespace NGameObject
{
    using System;
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using Logic;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid {
                namespace NWaitRoom {
                    public class InviteItem : UIListItem
                    {
                        public CUISprite JopIcon;
                        public CUIText TextLevel;
                        public CUIText TextName;
                        public CUIButton BtnInviteEnable;
                        public GameObject BtnInviteDisable;

                        /// <summary>
                        /// Unity does not serialize auto-properties, so the guild number, character
                        /// number and name exist only at runtime and are not saved with the prefab.
                        /// </summary>
                        public UInt64 guildNo { get; set; }
                        public UInt64 charNo { get; set; }
                        public String charName { get; set; }
                    }
                }
            }
        }
    }
}
