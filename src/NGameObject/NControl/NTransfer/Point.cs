using UnityEngine;
using NGameProcess.NField.NHandler.NControl.NTransfer;
using UIBase.NComponent;

namespace NGameObject.NControl.NTransfer
{
    /// <summary>
    /// 이동할 수 있는 지점.
    /// </summary>
    public class Point : MonoBehaviour
    {
        /// <summary>
        /// 지점 타입.
        /// </summary>
        public enum EType
        {
            /// <summary>
            /// 푸른색 지점.
            /// </summary>
            Blue,
            /// <summary>
            /// 회색 지점.
            /// </summary>
            Gray,
            /// <summary>
            /// 반짝이는 지점.
            /// </summary>
            Twinkle,
        }

        /// <summary>
        /// 버튼.
        /// </summary>
        public CUIButton Button;

        /// <summary>
        /// 이름.
        /// </summary>
        public CUIText Name;

        /// <summary>
        /// 이름 프레임.
        /// </summary>
        public CUISprite Frame;

        /// <summary>
        /// 버튼 공간의 스프라이트.
        /// </summary>
        public CUISprite ButtonSprite;

        /// <summary>
        /// 지점 반짝이 게임오브젝트.
        /// </summary>
        public GameObject Twinkle;

        /// <summary>
        /// 지점 타입에 따라 이미지 세팅.
        /// </summary>
        /// <param name="type"></param>
        public void SetType(EType type)
        {
            // Twinkle is switched off first, so only the Twinkle branch leaves it visible. An
            // EType outside the three cases changes nothing else.
            Twinkle.SetActive(false);

            if (EType.Blue == type)
            {
                ButtonSprite.SetSprite(BLUE_ICON);

                // Blue and Gray share the dark brown name colour and the first name tag. They
                // differ only in the point icon.
                Color color = new Color(94f/255f, 27f/255f, 0);
                Name.Label.color = color;

                Frame.SetSprite("map-nametag01");
            }
            else if (EType.Gray == type)
            {
                ButtonSprite.SetSprite(GRAY_ICON);

                Color color = new Color(94f/255f, 27f/255f, 0);
                Name.Label.color = color;

                Frame.SetSprite("map-nametag01");
            }
            else if (EType.Twinkle == type)
            {
                // Twinkle reuses the blue icon but adds the sparkle object, white name text and
                // the second name tag.
                ButtonSprite.SetSprite(BLUE_ICON);
                Twinkle.SetActive(true);

                Color color = new Color(255f/255f, 255f/255f, 255f/255f);
                Name.Label.color = color;

                Frame.SetSprite("map-nametag02");
            }
        }

        /// <summary>
        /// 파란 아이콘.
        /// </summary>
        public const string BLUE_ICON = "map-point_blue";

        /// <summary>
        /// 회색 아이콘.
        /// </summary>
        public const string GRAY_ICON = "map-point_gray";
    }
}
