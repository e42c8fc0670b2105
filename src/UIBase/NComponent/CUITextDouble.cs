/*
 * Mirrors every text, number, animation, colour, alpha and outline call onto two CUIText
 * components, Base first and then Shadow, so both labels show the same content.
 */
using UnityEngine;

namespace UIBase.NComponent
{
    public class CUITextDouble : IComponent
    {
        public CUIText Base;
        public CUIText Shadow;

        public void SetText(string text, bool isMakePixelPerfect = false)
        {
            Base.SetText(text, isMakePixelPerfect);
            Shadow.SetText(text, isMakePixelPerfect);
        }

        public void SetText(long value, bool isMakePixelPerfect = false)
        {
            Base.SetText(value, isMakePixelPerfect);
            Shadow.SetText(value, isMakePixelPerfect);
        }

        /// <summary>
        /// Each label animates from its own current text, so the pair stays in step only if both
        /// already showed the same value.
        /// </summary>
        public void SetAnimText(ulong value, float timeLength, EAnimType type = EAnimType.Integer)
        {
            Base.SetAnimText(value, timeLength, type);
            Shadow.SetAnimText(value, timeLength, type);
        }

        public void SetColor(Color32 color)
        {
            Base.SetColor(color);
            Shadow.SetColor(color);
        }

        public void SetAlpha(float alpha)
        {
            Base.SetAlpha(alpha);
            Shadow.SetAlpha(alpha);
        }

        public void SetOutline(Color32 color)
        {
            Base.SetOutline(color);
            Shadow.SetOutline(color);
        }
    }
}
