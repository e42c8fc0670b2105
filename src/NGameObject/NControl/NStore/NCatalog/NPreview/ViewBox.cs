/*
 * Drives the store's preview box, where a dummy copy of the player is dressed with the chosen
 * items. It owns one helper per preview part and wires their attach points. Draw renders them in
 * an order where the character comes first, because most other parts use its creature. Close
 * resets every helper, and Update ticks the effect helpers each frame and shows the focus mask
 * while an item popup control exists.
 */
using Logic.NTable.NFlyweight.NItem;
using NBase.NProcess;
using NBase.NProcess.NPerform;
using NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NHud;
using NGameProcess.NCreature;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NWeatherEffect;
using Swift.Infra;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NUtility;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    public class ViewBox : MonoBehaviour
    {
        public enum ViewType
        {
            None,
            Vehicle,
            Title,
            ChatBalloon,
            Pet,
            PetEquip,
            NameTag,
            WeatherEffect,
            Equip
        }

        public UISprite backgroundSprite;
        public UISprite PCAttachPoint;
        public UISprite PetAttachPoint;
        public UISprite VehicleAttachPoint;

        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Character Character = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.NameTag NameTag = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Pet Pet = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Vehicle Vehicle = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.WeatherEffect WeatherEffect = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.ChatBalloon ChatBalloon = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.CharacterEffect CharacterEffect = null;
        public NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.DamageSkin DamageSkin = null;

        /// <summary>
        /// A copy of the PC attach point's local position, taken in SetAttachPoint.
        /// </summary>
        Vector3 defaultPCAttachPotintPosition;
        public CUISprite FocusSprite;
        public GameObject Focus;
        public GameObject Mask;
        /// <summary>
        /// Creates every helper except WeatherEffect, which is a MonoBehaviour. It must be assigned
        /// before Close or Draw, which call it without a null check.
        /// </summary>
        public ViewBox()
        {
            this.Character = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Character();
            this.NameTag = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.NameTag();
            this.Pet = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Pet();
            this.Vehicle = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.Vehicle();
            this.ChatBalloon = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.ChatBalloon();
            this.CharacterEffect = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.CharacterEffect();
            this.DamageSkin = new NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox.DamageSkin();
        }


        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Initialize()
        {
            // Resets all preview parts first, then hides the mask and focus overlay.
            Close();

            this.Mask.SetActive(false);

            this.Focus.SetActive(false);
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Close()
        {
            // Clears each part in turn. WeatherEffect.Close also stops the running preview effect,
            // so closing the box ends it.
            this.Character.Init();
            this.NameTag.Init();
            this.Pet.Init();
            this.Vehicle.Init();
            this.WeatherEffect.Close();
            this.ChatBalloon.Remove();
            this.CharacterEffect.Release();
            this.DamageSkin.Release();
        }

        /// <summary>
        /// Must run before Draw: Pet spawns its creature under AttachPoint, and NameTag draws
        /// against Character.AttachPoint.
        /// </summary>
        public void SetAttachPoint()
        {
            this.Character.AttachPoint = this.PCAttachPoint;
            this.Pet.AttachPoint = this.PetAttachPoint;
            this.Vehicle.AttachPoint = this.VehicleAttachPoint;

            this.defaultPCAttachPotintPosition = new Vector3(this.PCAttachPoint.transform.localPosition.x, this.PCAttachPoint.transform.localPosition.y, this.PCAttachPoint.transform.localPosition.z);
        }

        /// <summary>
        /// Character draws first because NameTag, Vehicle, CharacterEffect and DamageSkin all use
        /// Character.Creature built by DrawDummyPC.
        /// </summary>
        public void Draw()
        {
            this.Character.DrawDummyPC(this.backgroundSprite);
            this.NameTag.DrawNameTags(this.Character.Creature.GameObject, this.Character.AttachPoint);
            this.Pet.DrawDummyPet();
            this.Vehicle.DrawDummyVehicle(this.Character.Creature);
            this.WeatherEffect.DrawDummyWeatherEffect();
            this.CharacterEffect.DrawDummyEffect(this.Character.Creature);
            this.DamageSkin.Draw(this.Character.Creature);
        }

        public class EquipIndicateData
        {
            public int CartSlotIndex = 0;
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight = null;
        }
        /// <summary>
        /// Returns early when both the mask and focus are already active, so calling it every frame
        /// from Update does no repeated work.
        /// </summary>
        public void SetFocus()
        {
            if (Mask.activeInHierarchy && Focus.gameObject.activeInHierarchy)
                return;

            NObject.Field objectField = NObject.Static.Instance.Field;
            ItemPopup control = objectField.ItemPopup.Control;

            Focus.SetActive(true);
            Mask.SetActive(true);

            UISprite sprite = FocusSprite.Sprite;
            // The focus sprite gets a size of 410 x 310 each time the overlay is switched on.
            sprite.SetDimensions(410, 310);

            Mask.transform.position = Vector3.zero;
        }
        /// <summary>
        /// The mirror of SetFocus: it does nothing when both objects are already inactive.
        /// </summary>
        public void CloseFocus()
        {
            if (!Mask.activeInHierarchy && !Focus.gameObject.activeInHierarchy)
                return;

            Mask.SetActive(false);
            Focus.SetActive(false);
        }

        /// <summary>
        /// Character effects and damage skins are updated here each frame; the focus overlay
        /// follows whether an ItemPopup control currently exists.
        /// </summary>
        private void Update()
        {
            if (CharacterEffect != null)
            {
                CharacterEffect.Update();
            }

            if (DamageSkin != null)
            {
                DamageSkin.Update();
            }

            if (NObject.Static.Instance.Field.ItemPopup != null &&
                null != NObject.Static.Instance.Field.ItemPopup.Control)
            {
                SetFocus();
            }
            else
                CloseFocus();
        }
    }
}
