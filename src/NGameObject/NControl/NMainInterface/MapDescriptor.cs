/*
 * Plays a timed caption for a description string. PlayAnim resets the text, decoration and three
 * frame parts to a collapsed, transparent start, and Update drives a 1680 ms timeline that begins
 * one second later. Over that timeline the frame opens with the decoration riding on the top
 * piece. The text and decoration fade in from 90 to 300 ms, the decoration fades out from 1400 to
 * 1540 ms, and the text and frame fade out from 1470 to 1680 ms. Once the timeline's end passes,
 * the object deactivates itself, which also stops Update.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class MapDescriptor : MonoBehaviour
    {
        public CUIText Description;

        public CUISprite Deco;

        public CUISprite Top;
        public CUISprite Center;
        public CUISprite Bottom;

        /// <summary>
        /// Milliseconds from realtimeSinceStartup cast to int. EndTick is StartTick plus 1680, and
        /// LastUpdateTick is the previous frame used for step sizes.
        /// </summary>
        public int StartTick;
        public int EndTick;
        public int LastUpdateTick;

        /// <summary>
        /// Ticks are milliseconds after StartTick, and rates are per millisecond. 0.004761905 is
        /// 1/210, matching the 210 ms text and frame fade windows; 0.007142857 is 1/140 for the
        /// decoration's shorter fade-out; the move rates reach 44 and 84 in 300 ms.
        /// </summary>
        private static class AnimInfo
        {
            public const int TotalTickLength = 1680;

            public const int Text_FadeIn_StartTick = 90;
            public const int Text_FadeIn_EndTick = 300;
            public const float Text_FadeIn_AlphaRate = 0.004761905f; // 1/(Text_FadeIn_EndTick - Text_FadeIn_StartTick);
            public const int Text_FadeOut_StartTick = 1470;
            public const int Text_FadeOut_EndTick = 1680;
            public const float Text_FadeOut_AlphaRate = 0.004761905f; // 1/(Text_FadeOut_EndTick - Text_FadeOut_StartTick);

            public const float Deco_Init_Y = 17.2f;
            public const float Deco_Max_Y = 48f;
            public const int Deco_FadeIn_StartTick = 90;
            public const int Deco_FadeIn_EndTick = 300;
            public const float Deco_FadeIn_AlphaRate = 0.004761905f; // 1/(Deco_FadeIn_EndTick - Deco_FadeIn_StartTick);
            public const int Deco_FadeOut_StartTick = 1400;
            public const int Deco_FadeOut_EndTick = 1540;
            public const float Deco_FadeOut_AlphaRate = 0.007142857f; // 1/(Deco_FadeOut_EndTick - Deco_FadeOut_StartTick);

            public const float Top_Max_Y = 44f;
            public const float Top_Move_Rate = 0.146666666666666666666666666667f; // (Top_Max_Y/COLLAPSE_TICK_LENGTH);
            public const float Top_FadeOut_StartTick = 1470;
            public const float Top_FadeOut_EndTick = TotalTickLength;
            public const float Top_FadeOut_AlphaRate = 0.004761905f; //1/(Top_FadeOut_EndTick - Top_FadeOut_StartTick);

            public const int Center_Max_Height = 84; // 40 * 2 + 4
            public const float Center_AddHeight_Rate = 0.28f; // Center_Max_Height / COLLAPSE_TICK_LENGTH;
            public const float Center_FadeOut_StartTick = 1470;
            public const float Center_FadeOut_EndTick = TotalTickLength;
            public const float Center_FadeOut_AlphaRate = 0.004761905f; //1/(Center_FadeOut_EndTick - Center_FadeOut_StartTick);

            public const float Bottom_Max_Y = -44f;
            public const float Bottom_Move_Rate = 0.146666666666666666666666666667f; // (Bottom_Max_Y/COLLAPSE_TICK_LENGTH);
            public const float Bottom_FadeOut_StartTick = 1470;
            public const float Bottom_FadeOut_EndTick = TotalTickLength;
            public const float Bottom_FadeOut_AlphaRate = 0.004761905f; //1/(Bottom_FadeOut_EndTick - Bottom_FadeOut_StartTick);
        }

        /// <summary>
        /// Has no guard against a running animation, so a second call resets every piece and the
        /// timeline at once.
        /// </summary>
        public void PlayAnim(string description)
        {
            int now = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);

            // A one-second lead before the timeline starts; Update only refreshes LastUpdateTick
            // until StartTick has passed.
            this.StartTick = now + 1000;
            this.EndTick = this.StartTick + AnimInfo.TotalTickLength;
            this.LastUpdateTick = now;

            // 텍스트 초기화
            {
                Description.SetText(description);

                UnityEngine.Color c;
                c = Description.Label.color;
                c.a = 0f;
                Description.Label.color = c;

                Description.gameObject.SetActive(false);
            }

            // 데코 초기화.
            {
                // The decoration starts at the origin and is then moved with the top piece each
                // frame.
                Deco.Sprite.transform.localPosition = new UnityEngine.Vector3(0,
                                                                            0,
                                                                            Deco.Sprite.transform.localPosition.z);

                UnityEngine.Color c;
                c = Deco.Sprite.color;
                c.a = 0f;
                Deco.Sprite.color = c;

                Deco.gameObject.SetActive(false);
            }

            // 상
            {
                // Top, centre and bottom restart closed and fully opaque, ready to open and later
                // fade out.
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

            gameObject.SetActive(true);
        }

        private void Update()
        {
            int now = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);
            // The first frame at or after StartTick moves LastUpdateTick past it, so animation
            // begins on the next frame with a gap measured from inside the timeline.
            if (this.LastUpdateTick < this.StartTick)
            {
                this.LastUpdateTick = now;
                return;
            }

            // After EndTick the object turns itself off, and Unity then stops calling Update until
            // PlayAnim activates it again.
            if (now < this.StartTick || 
                now > this.EndTick)
            {
                gameObject.SetActive(false);
                return;
            }

            int totalPlayTick = now - this.StartTick;

            int gabTick = now - this.LastUpdateTick;
            this.LastUpdateTick = now;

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
            // The decoration copies the top piece's whole position, x and z included, so it rises
            // with the top until y reaches 44.
            Deco.Sprite.transform.localPosition = newTop;

            int newHeight = Center.Sprite.height;
            // Truncating to int means 16 ms frames add 4 each (16 × 0.28 = 4.48), so the centre
            // reaches 84 after 21 frames, about 336 ms.
            newHeight += (int)(gabTick * AnimInfo.Center_AddHeight_Rate);
            if (AnimInfo.Center_Max_Height < newHeight)
            {
                newHeight = AnimInfo.Center_Max_Height;
            }
            Center.Sprite.height = newHeight;

            UnityEngine.Vector3 newBottom = Bottom.Sprite.transform.localPosition;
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
                // Only this fade-in branch activates the text; the later branches change alpha
                // alone.
                this.Description.gameObject.SetActive(true);

                newColor = Description.Label.color;
                newColor.a += (gabTick * AnimInfo.Text_FadeIn_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Description.Label.color = newColor;
            }
            else if (AnimInfo.Text_FadeIn_EndTick <= playTick && AnimInfo.Text_FadeOut_StartTick > playTick)
            {
                // Between 300 and 1470 ms the text is held at full alpha, which also corrects
                // drift from frame-sized steps.
                newColor = Description.Label.color;
                newColor.a = 1;
                Description.Label.color = newColor;
            }            
            else if (AnimInfo.Text_FadeOut_StartTick <= playTick && AnimInfo.Text_FadeOut_EndTick > playTick)
            {
                newColor = Description.Label.color;
                // Mirrors the fade-in: each frame removes gap/210 and floors at 0, so a 20 ms
                // frame takes about 0.095.
                newColor.a -= (gabTick * AnimInfo.Text_FadeOut_AlphaRate);
                newColor.a = UnityEngine.Mathf.Max(newColor.a, 0);
                Description.Label.color = newColor;
            }
            else if (AnimInfo.Text_FadeOut_EndTick < playTick)
            {
                newColor = Description.Label.color;
                newColor.a = 0;
                Description.Label.color = newColor;
            }

            // 데코
            if (AnimInfo.Deco_FadeIn_StartTick <= playTick && AnimInfo.Deco_FadeIn_EndTick > playTick)
            {
                // The decoration is activated here and otherwise shares the text's fade-in timing.
                this.Deco.gameObject.SetActive(true);

                newColor = Deco.Sprite.color;
                newColor.a += (gabTick * AnimInfo.Deco_FadeIn_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Deco.Sprite.color = newColor;
            }
            else if (AnimInfo.Deco_FadeIn_EndTick <= playTick && AnimInfo.Deco_FadeOut_StartTick > playTick)
            {
                newColor = Deco.Sprite.color;
                newColor.a = 1;
                Deco.Sprite.color = newColor;
            }
            // This is a separate if, not an else, so the fade-out check runs on its own from 1400
            // ms. The decoration starts fading 70 ms before the text and is set to 0 once past
            // 1540 ms.
            if (AnimInfo.Deco_FadeOut_StartTick <= playTick && AnimInfo.Deco_FadeOut_EndTick > playTick)
            {
                newColor = Deco.Sprite.color;
                newColor.a -= (gabTick * AnimInfo.Deco_FadeOut_AlphaRate);
                newColor.a = UnityEngine.Mathf.Max(newColor.a, 0);
                Deco.Sprite.color = newColor;
            }
            else if (AnimInfo.Deco_FadeOut_EndTick < playTick)
            {
                newColor = Deco.Sprite.color;
                newColor.a = 0;
                Deco.Sprite.color = newColor;
            }

            // The three frame pieces fade in the same 1470–1680 ms window as the text, each losing
            // gap/210 of alpha per frame.
            if (AnimInfo.Top_FadeOut_StartTick <= playTick && AnimInfo.Top_FadeOut_EndTick > playTick)
            {
                newColor = Top.Sprite.color;
                newColor.a -= (gabTick * AnimInfo.Top_FadeOut_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Top.Sprite.color = newColor;
            }

            if (AnimInfo.Center_FadeOut_StartTick <= playTick && AnimInfo.Center_FadeOut_EndTick > playTick)
            {
                newColor = Center.Sprite.color;
                newColor.a -= (gabTick * AnimInfo.Center_FadeOut_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Center.Sprite.color = newColor;
            }

            if (AnimInfo.Bottom_FadeOut_StartTick <= playTick && AnimInfo.Bottom_FadeOut_EndTick > playTick)
            {
                newColor = Bottom.Sprite.color;
                newColor.a -= (gabTick * AnimInfo.Bottom_FadeOut_AlphaRate);
                newColor.a = UnityEngine.Mathf.Min(newColor.a, 1);
                Bottom.Sprite.color = newColor;
            }
        }
    }
}
