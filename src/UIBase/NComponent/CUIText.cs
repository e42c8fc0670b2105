/*
 * Drives one NGUI label: it writes plain or thousands-separated text, tweens numbers by polling an
 * animation object each frame, and sets colour and outline. After each text write the label can be
 * shifted left so its right edge stays inside a background widget, using limits measured once in
 * Start. SetText(string) also receives the animated values, and it clears the numeric cache so a
 * later SetText(long) reformats.
 */
using UnityEngine;

namespace UIBase.NComponent
{
    public class CUIText : IComponent
    {
        /// <summary>
        /// Animation currently played into the label, null when idle; SetAnimText replaces it and
        /// Update drops it once it ends.
        /// </summary>
        private IAnim _anim;

        public UILabel Label;
        public string DefaultText = string.Empty;
        public bool ClampRight;
        public UIWidget backgroundRect;

        private Vector3 initialLabelPos;
        private float labelMaxRight;

        /// <summary>
        /// Last number given to SetText(long), so repeating the same number skips formatting; -1
        /// means nothing cached.
        /// </summary>
        private long lastLongValue = -1;

        void Start()
        {
            if(!ClampRight)return;
            if(null == backgroundRect)
            {
                ClampRight = false; //backgroundRect is null. so no apply anything. 
                return;
            }            
            if(Label.overflowMethod != UILabel.Overflow.ResizeFreely)
            {
                ClampRight = false; 
                return;
            }

            Vector3[] fourCornersArray = backgroundRect.worldCorners;
            // The right edge may reach the background's right edge (corner 2) minus the label's
            // left inset, giving equal margins: background x 0 to 10 with the label's left at 1
            // gives 9.
            labelMaxRight = fourCornersArray[2].x - (Label.worldCorners[0] - fourCornersArray[0]).x;
            initialLabelPos = Label.transform.position;
        }

        void Update()
        {
            if(_anim == null) return;

            string str;
            // The final value is still written on the call that reports the end, before the
            // animation is dropped.
            bool alive = _anim.GetValue(out str);
            SetText(str);
            if (!alive)
            {                
                _anim = null;
            }
        }

        public void SetText(string text, bool isMakePixelPerfect = false)
        {
            lastLongValue = -1;
            if (Label.text == text)
                return;

            if (string.IsNullOrEmpty(text))
            {
                text = DefaultText;
            }

            Label.text = text;
            if (isMakePixelPerfect)
            {
                Label.MakePixelPerfect();
            }

            if(ClampRight)
            {
                RepositionLabel();
            }
        }

        public void SetText(long value, bool isMakePixelPerfect = false)
        {
            if(lastLongValue == value) return;
            lastLongValue = value;

            // n0 adds culture group separators and no decimals, e.g. 1234567 becomes 1,234,567 in
            // English cultures.
            string str = string.Format("{0:n0}", value);
            if (Label.text == str)
                return;

            if (string.IsNullOrEmpty(str))
            {
                str = DefaultText;
            }

            Label.text = str;
            if (isMakePixelPerfect)
            {
                Label.MakePixelPerfect();
            }

            if(ClampRight)
            {
                RepositionLabel();
            }
        }

        public void SetAnimText(ulong value, float timeLength, EAnimType type = EAnimType.Integer)
        {
            // The shown text is the start value, so the tween runs from what is displayed.
            string str = Label.text;
            switch (type)
            {
                case EAnimType.Integer:
                    ulong intValue;
                    if (!ulong.TryParse(str, out intValue))
                    {
                        // Non-numeric text cancels any running animation and shows the target at
                        // once, without separators.
                        _anim = null;
                        SetText(value.ToString());
                        return;
                    }
                    _anim = new IntegerAnim();
                    _anim.SetData(timeLength, intValue, value);
                    break;
                case EAnimType.Money:
                    ulong moneyValue;
                    // Separators are stripped first, so 1,234 parses as 1234.
                    string moneyStr = str.Replace(",", string.Empty);
                    if (!ulong.TryParse(moneyStr, out moneyValue))
                    {
                        _anim = null;
                        SetText(value.ToString());
                        return;
                    }
                    _anim = new MoneyAnim();
                    _anim.SetData(timeLength, moneyValue, value);
                    break;
            }
        }

        public void SetColor(Color32 color)
        {
            if (Label.color == color)
                return;

            Label.color = color;
        }

        public void SetAlpha(float alpha)
        {
            Color tempColor = Label.color;
            // Color is a struct, so a copy is edited and written back.
            tempColor.a = alpha;
            Label.color = tempColor;
        }

        public void SetOutline(Color32 color)
        {
            Label.effectColor = color;
        }

        public void SetOutline(string RGBHexStr)
        {
            // Expects RRGGBB hex with alpha fixed at 255, e.g. FF8000 gives (255,128,0,255);
            // shorter or non-hex input throws.
            byte R = byte.Parse(RGBHexStr.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
            byte G = byte.Parse(RGBHexStr.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
            byte B = byte.Parse(RGBHexStr.Substring(4,2), System.Globalization.NumberStyles.HexNumber);

            Label.effectColor = new Color32(R,G,B,255);
        }

        void RepositionLabel()
        {
            // Undoes the previous shift, giving the right edge at the initial position.
            float labelRight = Label.worldCorners[2].x - (Label.transform.position.x - initialLabelPos.x);
            Vector3 inversePos = initialLabelPos;
            // Too wide shifts left by the excess, otherwise the initial position returns; limit 9
            // and edge 11 move x by -2.
            if(labelMaxRight < labelRight)
            {
                inversePos = initialLabelPos;
                inversePos.x += (labelMaxRight - labelRight);
            }
            Label.transform.position = inversePos;
        }
    }
}
