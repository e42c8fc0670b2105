using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// One row of the item info stat list. A row shows one kind of content: a stat (label, value,
    /// bonus breakdown and comparison), a label with an option value, a potential option, a set
    /// separator, the set pet names, a divider line or an image. Each setter first hides the
    /// widgets of the other kinds, so a reused row never keeps stale parts.
    /// </summary>
    public class StatListItem : UIBase.NObject.NList.UIListItem
    {
        public CUIText Label;
        public CUIText Option;
        public CUIText Style;
        public CUIText ComparedOption;
        public CUIText PotentialUnvalued;
        public CUIText PotentialOption_Label;
        public CUIText PotentialOption_Option;
        public CUIText SeparatorLabel;
        public CUIText SetOptionCategory;
        public CUIText SetOptionContents;
        public CUIButton SetOptionButton;
        public GameObject Line;
        public GameObject SetPetObject;
        public List<CUIText> TextSetPetNameEnableList;
        public List<CUIText> TextSetPetNameDisableList;
        public CUITexture ContentImage;

        /// <summary>
        /// The list the row lives in; an image row sorts it again once its image has loaded.
        /// </summary>
        public CUIListNew ParentStatList;

        private NBase.NObject.Resource.Texture imageResource = null;

        private void OnDestroy()
        {
            if (null != imageResource)
            {
                NBase.NProcess.NPerform.Resource.Unload(imageResource);
                imageResource = null;
            }
        }

        /// <summary>
        /// With useColorTag the texts keep the colours written into them as [RRGGBB] tags.
        /// </summary>
        public void SetContents(string label, string option, string style, string compared, bool useColorTag = false)
        {
            HideAll();
            Show(Label, label);
            Show(Option, option);
            Show(Style, style);
            Show(ComparedOption, compared);
            Label.Label.supportEncoding = useColorTag;
            Option.Label.supportEncoding = useColorTag;
        }

        public void SetContentsLabelOption(string label, string option)
        {
            HideAll();
            Show(Label, label);
            Show(Option, option);
        }

        public void SetContentsLabelOption_pet(string label, string option)
        {
            SetContentsLabelOption(label, option);
        }

        /// <summary>
        /// The period of a label option: one line of text.
        /// </summary>
        public void SetContentsLabelOptionPeriod(string label)
        {
            HideAll();
            Show(Label, label);
        }

        public void SetContentsPotentialOption(string label, string option)
        {
            HideAll();
            Show(PotentialOption_Label, label);
            Show(PotentialOption_Option, option);
        }

        /// <summary>
        /// The potential section's title: in the potential grade's colour tag when the grade has
        /// one, else in the given colour (the item grade's).
        /// </summary>
        public void SetContentsPotentialTitle(string title, Color color, Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type potentialType)
        {
            string tag = string.Empty;
            switch (potentialType)
            {
                case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare: tag = NItemPopup.TextColor.Rare; break;
                case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic: tag = NItemPopup.TextColor.Epic; break;
                case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique: tag = NItemPopup.TextColor.Unique; break;
                case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Legendary: tag = NItemPopup.TextColor.Legendary; break;
            }
            HideAll();
            Show(Label, tag + title);
            Label.Label.supportEncoding = true;
            Label.SetColor(color);
        }

        /// <summary>
        /// The notice that the potential is not valued yet.
        /// </summary>
        public void SetContentsPotentialUnvalued(string label)
        {
            HideAll();
            Show(PotentialUnvalued, label);
        }

        public void SetContentsSeparatorSet(string label)
        {
            HideAll();
            Show(SeparatorLabel, label);
        }

        /// <summary>
        /// A set row: its category and contents, and a button drawn with the given sprite that
        /// shows the set's options.
        /// </summary>
        public void SetContentsSetOption(NBase.NObject.IHandler handler, string buttonSpriteName, string category, string contents)
        {
            HideAll();
            Show(SetOptionCategory, category);
            Show(SetOptionContents, contents);
            SetOptionButton.gameObject.SetActive(true);
            SetOptionButton.Sprite.spriteName = buttonSpriteName;
            SetOptionButton.Handler = handler;
        }

        public void DrawLine()
        {
            HideAll();
            Line.SetActive(true);
        }

        /// <summary>
        /// The pet names are filled by the caller, one enabled and one disabled text per pet.
        /// </summary>
        public void EnableSetPetObject()
        {
            HideAll();
            SetPetObject.SetActive(true);
        }

        /// <summary>
        /// Loads the image; an earlier one is unloaded first, so a reused row holds one resource.
        /// </summary>
        public void SetcontentImage(string path)
        {
            HideAll();
            ContentImage.gameObject.SetActive(true);

            if (null != imageResource)
                NBase.NProcess.NPerform.Resource.Unload(imageResource);

            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
            imageResource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(asset, null, OnImageLoadSuccess, null, 1000u);
        }

        /// <summary>
        /// An image wider than 90% of the row is scaled down keeping its aspect; the row then takes
        /// the image height and the list is laid out again.
        /// </summary>
        private void OnImageLoadSuccess(NBase.NObject.Resource.Texture resource)
        {
            ContentImage.SetTexture(resource.Value, true);

            float width = DefaultSize.x * 0.9f;
            if (width < ContentImage.Texture.width)
            {
                float rate = width / ContentImage.Texture.width;
                ContentImage.Texture.width = (int)(rate * ContentImage.Texture.width);
                ContentImage.Texture.height = (int)(rate * ContentImage.Texture.height);
            }

            DefaultSize = new Vector2(DefaultSize.x, ContentImage.Texture.height);
            if (null != ParentStatList)
            {
                foreach (UIBase.NComponent.NList.ListItem item in ParentStatList.ListItem)
                {
                    if (item.Item == this)
                        item.Size = DefaultSize;
                }
                ParentStatList.ResetPosition();
                ParentStatList.Sort();
            }
        }

        private static void Show(CUIText text, string value)
        {
            text.gameObject.SetActive(true);
            text.SetText(value);
        }

        private void HideAll()
        {
            foreach (CUIText text in new CUIText[] { Label, Option, Style, ComparedOption, PotentialUnvalued, PotentialOption_Label, PotentialOption_Option, SeparatorLabel, SetOptionCategory, SetOptionContents })
            {
                if (null != text)
                    text.gameObject.SetActive(false);
            }
            if (null != SetOptionButton)
                SetOptionButton.gameObject.SetActive(false);
            if (null != Line)
                Line.SetActive(false);
            if (null != SetPetObject)
                SetPetObject.SetActive(false);
            if (null != ContentImage)
                ContentImage.gameObject.SetActive(false);
        }
    }
}
