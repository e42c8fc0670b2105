/*
 * A map marker with a button, a name label, a name frame and several visual variants. SetType
 * picks the variant. The three plain types show PointSprite with a colored sprite, while the
 * twinkle and star-force types turn on a separate object instead. Every type also sets the name
 * label color and the frame sprite. SortIcon places the express icon and the goal mark side by
 * side or centered, depending on which of them is active.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class Point : MonoBehaviour
    {
        /// <summary>
        /// Blue, Yellow and Grey use PointSprite; each of the other four has a matching GameObject
        /// field.
        /// </summary>
        public enum EType
        {
            Blue,
            Yellow,
            Grey,
            BlueTwinkle,
            YellowTwinkle,
            StarForceFieldRed,
            StarForceFieldYellow
        }

        public UIBase.NComponent.CUIButton Button;
        public UIBase.NComponent.CUIText Name;
        public UIBase.NComponent.CUISprite Frame;

        public UnityEngine.GameObject BlueTwinkle;
        public UnityEngine.GameObject YellowTwinkle;

        public UnityEngine.GameObject StarForceFieldRed;
        public UnityEngine.GameObject StarForceFieldYellow;

        public UIBase.NComponent.CUISprite PointSprite;
        public UIBase.NComponent.CUISprite ExpressIcon;
        public UIBase.NComponent.CUISprite GoalMark;

        public GameObject PartyGroup;

        public CUIText GroupCount;
        public CUISprite PartyGroupRed;
        public CUISprite PartyGroupBlue;

        /// <summary>
        /// Sprite names given to PointSprite for the three plain types.
        /// </summary>
        public const string BLUE_ICON = "map-point_blue";
        public const string YELLOW_ICON = "map-point_yellow";
        public const string GREY_ICON = "map-point_gray";
        public void SetType(EType type)
        {

            // PointSprite and both twinkle objects are hidden first, so the chosen branch turns on
            // only its own visual.
            PointSprite.gameObject.SetActive(false);
            BlueTwinkle.SetActive(false);
            YellowTwinkle.SetActive(false);

            // Blue is tested by its own if; the chain that starts at Yellow compares other values,
            // so a Blue type enters none of those branches.
            if (type == EType.Blue)
            {
                PointSprite.gameObject.SetActive(true);
                PointSprite.SetSprite(BLUE_ICON, true);
                // Name color 94, 27, 0 out of 255 with nametag01 for the plain types; the twinkle
                // types use white with nametag02.
                Color colorNormal = new Color(94f / 255F, 27f / 255F, 0F / 255F);
                Name.Label.color = colorNormal;
                Frame.SetSprite("map-nametag01");
            }
            if (type == EType.Yellow)
            {
                PointSprite.gameObject.SetActive(true);
                PointSprite.SetSprite(YELLOW_ICON, true);
                Color colorNormal = new Color(94F / 255F, 27F / 255F, 0F / 255F);
                Name.Label.color = colorNormal;
                Frame.SetSprite("map-nametag01");
            }
            else if (type == EType.Grey)
            {
                PointSprite.gameObject.SetActive(true);
                PointSprite.SetSprite(GREY_ICON, true); 
                Color colorNormal = new Color(94f / 255F, 27f / 255F, 0F / 255F);
                Name.Label.color = colorNormal;
                Frame.SetSprite("map-nametag01");
            }
            else if (type == global::NGameObject.NControl.NFieldMap.Point.EType.BlueTwinkle)
            {
                this.BlueTwinkle.SetActive(true);
                Color colorSpecial = new Color(1F, 1F, 1F);
                Name.Label.color = colorSpecial;
                Frame.SetSprite("map-nametag02");

            }
            else if (type == global::NGameObject.NControl.NFieldMap.Point.EType.YellowTwinkle)
            {
                YellowTwinkle.SetActive(true);
                Color colorSpecial = new Color(1F, 1F, 1F);
                Name.Label.color = colorSpecial;
                Frame.SetSprite("map-nametag02");
            }


            else if (type == EType.StarForceFieldRed)
            {
                // The red star-force type keeps the plain name color and nametag01, while the
                // yellow one uses white with nametag02 like the twinkle types.
                StarForceFieldRed.SetActive(true);
                Color colorSpecial = new Color(94f / 255F, 27f / 255F, 0F / 255F);
                Name.Label.color = colorSpecial;
                Frame.SetSprite("map-nametag01");

            }
            else if (type == EType.StarForceFieldYellow)
            {
                StarForceFieldYellow.SetActive(true);
                Color colorSpecial = new Color(1F, 1F, 1F);
                Name.Label.color = colorSpecial;
                Frame.SetSprite("map-nametag02");
            }
        }
        /// <summary>
        /// Only the x of each icon changes, and y and z are kept; when neither icon is active,
        /// nothing moves.
        /// </summary>
        public void SortIcon()
        {
            // Both active: the express icon goes 30 to the left of the centre and the goal mark 30
            // to the right.
            if(GoalMark.gameObject.activeSelf == true && ExpressIcon.gameObject.activeSelf == true)
            {
                Vector3 v1 = ExpressIcon.transform.localPosition;
                v1.x = -30.0F;
                ExpressIcon.transform.localPosition = v1;

                Vector3 v2 = GoalMark.transform.localPosition;
                v2.x = 30.0F;
                GoalMark.transform.localPosition = v2;


            }
            else if (GoalMark.gameObject.activeSelf == true && ExpressIcon.gameObject.activeSelf == false)
            {
                // Goal mark alone: it takes the express icon's local position with x set to 0, so
                // its y and z follow the express icon.
                Vector3 v1 = ExpressIcon.transform.localPosition;
                v1.x = 0.0F;
                GoalMark.transform.localPosition = v1;
            }
            else if (GoalMark.gameObject.activeSelf == false && ExpressIcon.gameObject.activeSelf == true)
            {
                Vector3 v1 = ExpressIcon.transform.localPosition;
                v1.x = 0.0F;
                ExpressIcon.transform.localPosition = v1;
            }


        }

    }
}
