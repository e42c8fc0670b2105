using System.Collections.Generic;

namespace NGameObject.NObject.NField
{
    /// <summary>
    /// Keeps the announce fonts on screen and hands each one to its return callback once its
    /// display time has passed, counted in real time from its CreateTime.
    /// </summary>
    public class AnnounceFontManager
    {
        private List<NAnnounceFontManager.AnnounceFont> fonts = new List<NAnnounceFontManager.AnnounceFont>();

        public void Regist(NAnnounceFontManager.AnnounceFont font)
        {
            fonts.Add(font);
        }

        public void Update()
        {
            float now = UnityEngine.Time.realtimeSinceStartup;
            for (int i = fonts.Count - 1; i >= 0; --i)
            {
                NAnnounceFontManager.AnnounceFont font = fonts[i];
                if (now - font.CreateTime <= NGameObject.NControl.NAnnounceFontPool.MoveAnimation.DisplayLength)
                    continue;

                fonts.RemoveAt(i);
                if (null != font.ReturnCallback)
                    font.ReturnCallback(ref font);
            }
        }
    }
}
