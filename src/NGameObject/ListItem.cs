/*
 * List row for the eye-item popup: an icon sprite plus name and description texts, with no
 * behavior beyond its Inspector-assigned references.
 */
namespace NGameObject
{
    using System;
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using Logic;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid {
                namespace NEyeItemPopup {
                    public class ListItem : UIListItem
                    {
                        public CUISprite Icon;
                        public CUIText Name;
                        public CUIText Desc;
                    }
                }
            }
        }
    }
}
