/*
 * Animates a notice banner with a countdown text. Show resets every piece to a collapsed,
 * transparent start and activates the object. After a one-second delay, Update grows the top,
 * centre and bottom frame parts over about 300 ms while the text and side decorations fade in
 * between 90 and 300 ms. Once the text is fully shown, the button set matching the type from
 * SetType appears. SetFormatDesc and SetDescColorCode must be called before Show or
 * SetDescription, since both build the text from the stored format. The isShow flag keeps Show
 * from restarting a running animation.
 */
using Swift.Infra.Clock;

using UIBase.NObject;
using UIBase.NComponent;



namespace NGameObject.NControl.NMainInterface
{
    public class MaintenanceAlarm : UnityEngine.MonoBehaviour
    {
        public CUIText Description;

        public CUISprite LeftDeco;
        public CUISprite RightDeco;

        public CUISprite Top;
        public CUISprite Center;
        public CUISprite Bottom;

        public UnityEngine.GameObject SelectSet;
        public CUIButton BtnSelectConfirm;
        public CUIButton BtnSelectExit;
        public CUIButton BtnClose;

        public UnityEngine.GameObject ForceSet;
        public CUIButton BtnForceConfirm;
        public CUIButton BtnForceExit;

        public enum EType
        {
            None,

            Force,
            Select,
        }

        /// <summary>
        /// Milliseconds from realtimeSinceStartup cast to int: startTick is where the timeline
        /// begins, and lastUpdateTick is the previous frame used for per-frame steps.
        /// </summary>
        private int startTick;
        private int lastUpdateTick;

        private string formatDesc;
        private string colorCode;

        private EType type
        {
            get;
            set;
        }

        private bool isShow;

        /// <summary>
        /// Timeline in milliseconds after startTick, with per-millisecond rates. 0.1466… equals
        /// 44/300 and 0.28 equals 84/300, so the top, bottom and centre reach their limits after
        /// about 300 ms. 0.004761905 equals 1/210, the length of the 90–300 fade window.
        /// </summary>
        private static class AnimInfo
        {
            public const int TotalTickLength = 1680;

            public const int Text_FadeIn_StartTick = 90;
            public const int Text_FadeIn_EndTick = 300;
            public const float Text_FadeIn_AlphaRate = 0.004761905f; // 1/(Text_FadeIn_EndTick - Text_FadeIn_StartTick);

            public const float Deco_Init_Y = 17.2f;
            public const float Deco_Max_Y = 48f;
            public const int Deco_FadeIn_StartTick = 90;
            public const int Deco_FadeIn_EndTick = 300;
            public const float Deco_FadeIn_AlphaRate = 0.004761905f; // 1/(Deco_FadeIn_EndTick - Deco_FadeIn_StartTick);

            public const float Top_Max_Y = 44f;
            public const float Top_Move_Rate = 0.146666666666666666666666666667f; // (Top_Max_Y/COLLAPSE_TICK_LENGTH);

            public const int Center_Max_Height = 84; // 40 * 2 + 4
            public const float Center_AddHeight_Rate = 0.28f; // Center_Max_Height / COLLAPSE_TICK_LENGTH;

            public const float Bottom_Max_Y = -44f;
            public const float Bottom_Move_Rate = 0.146666666666666666666666666667f; // (Bottom_Max_Y/COLLAPSE_TICK_LENGTH);
        }

        public bool IsShow
        {
            get
            {
                return isShow;
            }
        }

        public void Show()
        {
            if (isShow)
            {
                return;
            }

            isShow = true;

            int now = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);

            // The start is set one second ahead. Update spends that second only refreshing
            // lastUpdateTick, so the first animated frame measures gabTick from a time at or after
            // startTick.
            this.startTick = now + 1000;
            this.lastUpdateTick = now;

            // 텍스트 초기화
            {
                Description.SetText(string.Empty);
                // The stored format string is set here, and the decorations below are placed using
                // Label.width as it stands after this call.
                Description.Label.width = 10;
        
                Description.SetText(formatDesc, true);

                UnityEngine.Color c;
                c = Description.Label.color;
                c.a = 0f;
                Description.Label.color = c;

                Description.gameObject.SetActive(false);    
            }

            // 좌 데코
            {
                // Each decoration sits 10 units outside half the label width. A label at x 0 with
                // width 200 puts the left one at -110 and the right one at 110; width is an int,
                // so the halving truncates.
                LeftDeco.Sprite.transform.localPosition = new UnityEngine.Vector3(Description.transform.localPosition.x - Description.Label.width / 2 - 10f,
                                                                                0,
                                                                                LeftDeco.Sprite.transform.localPosition.z);

                UnityEngine.Color c;
                c = LeftDeco.Sprite.color;
                c.a = 0f;
                LeftDeco.Sprite.color = c;

                LeftDeco.gameObject.SetActive(false);
            }

            // 우 데코
            {
                RightDeco.Sprite.transform.localPosition = new UnityEngine.Vector3(Description.transform.localPosition.x + Description.Label.width / 2 + 10f,
                                                                                0,
                                                                                RightDeco.Sprite.transform.localPosition.z);

                UnityEngine.Color c;
                c = RightDeco.Sprite.color;
                c.a = 0f;
                RightDeco.Sprite.color = c;

                RightDeco.gameObject.SetActive(false);
            }

            // 상
            {
                // Top and bottom start at y 0 and the centre at height 0, a closed frame that
                // update_Move opens. Their alpha is reset to 1 because only the text and
                // decorations fade.
                Top.Sprite.transform.localPosition = new UnityEngine.Vector3(0,
                                                                        0,                
                                                                        Top.Sprite.transform.localPosition.z);

                UnityEngine.Color c;
                c = Top.Sprite.color;
                c.a = 1f;
                Top.Sprite.color = c;
            }

            // 중
            {
                Center.Sprite.height = 0;

                UnityEngine.Color c;
                c = Center.Sprite.color;
                c.a = 1f;
                Center.Sprite.color = c;
            }

            // 하
            {
                Bottom.Sprite.transform.localPosition = new UnityEngine.Vector3(0,
                                                                        0,                
                                                                        Bottom.Sprite.transform.localPosition.z);

                UnityEngine.Color c;
                c = Bottom.Sprite.color;
                c.a = 1f;
                Bottom.Sprite.color = c;
            }

            {
                // Both button sets stay hidden until update_Alpha reaches the end of the text
                // fade-in.
                ForceSet.SetActive(false);
                SelectSet.SetActive(false);
            }

            gameObject.SetActive(true);
        }

        public void Close()
        {
            if (!isShow)
            {
                return;
            }

            isShow = false;

            // Only deactivates; the next Show rebuilds every visual from scratch.
            gameObject.SetActive(false);
        }

        public void SetFormatDesc(string formatDesc)
        {
            this.formatDesc = formatDesc;
        }

        /// <summary>
        /// Prefixes colorCode to remainTime and inserts that into formatDesc's {0} slot: the format
        /// "Time: {0}" with code C and "04:59" gives "Time: C04:59". A null formatDesc makes
        /// string.Format throw, and a null colorCode adds nothing.
        /// </summary>
        public void SetDescription(string remainTime)
        {
            string k = this.colorCode + remainTime;
            string desc = string.Format(this.formatDesc, k);

            Description.SetText(desc, true);
        }

        /// <summary>
        /// The type is read only in update_Alpha once 300 ms have played, so it can still change
        /// after Show. None shows neither button set.
        /// </summary>
        public void SetType(EType type)
        {
            if (this.type == type)
            {
                return;
            }

            this.type = type;
        }

        public void SetDescColorCode(string code)
        {
            this.colorCode = code;
        }

        private void Update()
        {
            int now = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);
            // During the delay lastUpdateTick trails startTick and is just moved to now. The first
            // frame at or after startTick lifts it past startTick, and animation begins on the
            // following frame.
            if (this.lastUpdateTick < this.startTick)
            {
                this.lastUpdateTick = now;
                return;
            }

            if (now < this.startTick)
            {
                gameObject.SetActive(false);
                return;
            }

            // totalPlayTick picks the phase of the timeline; gabTick is the size of this frame's
            // step.
            int totalPlayTick = now - this.startTick;

            int gabTick = now - this.lastUpdateTick;
            this.lastUpdateTick = now;

            update_Move(gabTick);

            update_Alpha(totalPlayTick, gabTick);
        }

        private void update_Move(int gabTick)
        {
            UnityEngine.Vector3 newTop = Top.Sprite.transform.localPosition;
            newTop.y += (gabTick * AnimInfo.Top_Move_Rate);
            if (AnimInfo.Top_Max_Y < newTop.y)
            {
                newTop.y = AnimInfo.Top_Max_Y;
            }
            Top.Sprite.transform.localPosition = newTop;

            int newHeight = Center.Sprite.height;
            // The increment is truncated to int: at 16 ms frames, 16 × 0.28 = 4.48 adds 4, so the
            // centre needs 21 frames, about 336 ms, to reach 84.
            newHeight += (int)(gabTick * AnimInfo.Center_AddHeight_Rate);
            if (AnimInfo.Center_Max_Height < newHeight)
            {
                newHeight = AnimInfo.Center_Max_Height;
            }
            Center.Sprite.height = newHeight;

            UnityEngine.Vector3 newBottom = Bottom.Sprite.transform.localPosition;
            // Bottom mirrors top, moving down toward -44 and clamped there.
            newBottom.y -= (gabTick * AnimInfo.Bottom_Move_Rate);
            if (AnimInfo.Bottom_Max_Y > newBottom.y)
            {
                newBottom.y = AnimInfo.Bottom_Max_Y;
            }
            Bottom.Sprite.transform.localPosition = newBottom;
        }

        private void update_Alpha(int playTick, int gabTick)
        {
            UnityEngine.Color newColor;
            // 텍스트
            if (AnimInfo.Text_FadeIn_StartTick <= playTick && AnimInfo.Text_FadeIn_EndTick > playTick)
            {
                // Alpha grows by the frame's whole gap even when the frame straddles 90 ms; frames
                // at 80 and 96 add 16/210. The snap to 1 from 300 ms on absorbs such drift.
                this.Description.gameObject.SetActive(true);

                newColor = Description.Label.color;
                newColor.a += (gabTick * AnimInfo.Text_FadeIn_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Description.Label.color = newColor;
            }
            else if (AnimInfo.Text_FadeIn_EndTick <= playTick)
            {
                this.Description.gameObject.SetActive(true);

                newColor = Description.Label.color;
                newColor.a = 1;
                Description.Label.color = newColor;

                // From 300 ms on, every frame re-activates the button set for the current type.
                if (type == EType.Force)
                {
                    ForceSet.SetActive(true);
                }
                else if(type == EType.Select)
                {
                    SelectSet.SetActive(true);
                }
            }

            // 데코
            if (AnimInfo.Deco_FadeIn_StartTick <= playTick && AnimInfo.Deco_FadeIn_EndTick > playTick)
            {
                // Both decorations share the text's 90–300 ms window and rate.
                this.LeftDeco.gameObject.SetActive(true);

                newColor = LeftDeco.Sprite.color;
                newColor.a += (gabTick * AnimInfo.Deco_FadeIn_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                LeftDeco.Sprite.color = newColor;

                this.RightDeco.gameObject.SetActive(true);

                newColor = RightDeco.Sprite.color;
                newColor.a += (gabTick * AnimInfo.Deco_FadeIn_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                RightDeco.Sprite.color = newColor;
            }
            else if (AnimInfo.Deco_FadeIn_EndTick <= playTick)
            {
                this.LeftDeco.gameObject.SetActive(true);
                this.RightDeco.gameObject.SetActive(true);

                newColor = LeftDeco.Sprite.color;
                newColor.a = 1;
                LeftDeco.Sprite.color = newColor;

                newColor = RightDeco.Sprite.color;
                newColor.a = 1;
                RightDeco.Sprite.color = newColor;

            }
        }
    }
}
