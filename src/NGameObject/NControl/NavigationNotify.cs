/*
 * Shows a timed navigation notice. SetNotify picks the first ListNotify entry whose language code
 * matches, then fills in the sprites, the localized text and an optional sound asset. It sizes the
 * box around the icon and text, sets UpdateFlag, and sets EndTime two seconds after the
 * server-derived local time. Close stops the current Sound if one is set.
 */
using UnityEngine;
using System.Collections.Generic;
using NBase.NObject.NFlyweight;
using Swift.Infra;
using NBase.NObject;
using ClientLogic.Table.NFlyweight.NItem;
using System;

namespace NGameObject.NControl
{
    public class NavigationNotify : IControl
    {
        public GameObject NotifyObject;

        public UIBase.NComponent.CUISprite MessageBox;

        public UIBase.NComponent.CUISprite Icon;

        public UIBase.NComponent.CUIText Message;

        /// <summary>
        /// SetNotify sets this to true once a notice is shown.
        /// </summary>
        public bool UpdateFlag = false;

        private int NotifyKeepSec = 2;

        public DateTime EndTime = DateTime.MinValue;

        public Asset SoundAsset { get; set; }

        public NBase.NObject.Sound Sound { get; set; }

        public List<NNavigationNotify.NotifyArg> ListNotify;

        public override void SetBackButton()
        {

        }

        public bool SetNotify(string languageCode)
        {
            // The message is looked up once, before the search, and is applied only if an entry
            // matches.
            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            foreach (var arg in this.ListNotify)
            {
                // Entries are compared by MessageLanguageCode, so the first match wins and later
                // duplicates are ignored.
                if (!arg.MessageLanguageCode.Equals(languageCode))
                    continue;

                this.MessageBox.SetSprite(arg.MessageBoxSpriteName);
                this.Icon.SetSprite(arg.IconSpriteName);
                this.Message.SetText(message);
                // A null or empty SoundPath keeps the previous SoundAsset.
                if (!string.IsNullOrEmpty(arg.SoundPath))
                    this.SoundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(arg.SoundPath, true);

                // Box width is a left margin, the gap between icon and text, the label width read
                // after SetText, and a right margin. Example: a label width of 200 gives 80 + 50 +
                // 200 + 80 = 410.
                MessageBox.Sprite.width = iconPlace + messagePlace + Message.Label.width + iconPlace;

                // Integer math measured from the box centre: -410 / 2 + 80 = -125 for the icon,
                // and -125 + 50 = -75 for the message.
                int iconTransformPosX = -1 * MessageBox.Sprite.width / 2 + iconPlace;
                Icon.Sprite.transform.localPosition = new Vector3(iconTransformPosX, 0, 0);

                int messageTransformPosX = iconTransformPosX + messagePlace;
                Message.Label.transform.localPosition = new Vector3(messageTransformPosX, 0, 0);

                this.UpdateFlag = true;
                this.EndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(NotifyKeepSec);

                return true;
            }
            // With no match, every widget, UpdateFlag and EndTime stay unchanged.
            return false;
        }

        /// <summary>
        /// Pixel spacing for the layout above, shared by every instance.
        /// </summary>
        private static int iconPlace = 80;
        private static int messagePlace = 50;

        public void Close()
        {
            if (this.Sound != null)
                this.Sound.Stop();
        }
    }
}
