/*
 * Plays a weather-effect item in the store preview box and repeats it on a timer.
 * SetWeatherEffectItemFly picks the item, and DrawDummyWeatherEffect fills the field's shared
 * WeatherEffectCristalShopPreview object and requests it through the UI loader. The static
 * callbacks then read that shared object to start the effect, float notice and sound. LateUpdate
 * alternates play and wait windows of DurationTick each, and redraws whenever a wait window ends
 * while an item is still selected.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NCreature;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
    public class WeatherEffect : MonoBehaviour
    {
        /// <summary>
        /// The last item passed to SetWeatherEffectItemFly; selecting the same item again is
        /// ignored instead of restarting the effect.
        /// </summary>
        private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight BeforeWeatherEffectItemFly
        {
            get;
            set;
        }

        private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight WeatherEffectItemFly
        {
            get;
            set;
        }

        private bool IsPlay
        {
            get;
            set;
        }
        
        /// <summary>
        /// Length, in server ticks, of both the play window and the following wait window in
        /// LateUpdate.
        /// </summary>
        private ulong DurationTick = 7000;
        private ulong EndTick
        {
            get;
            set;
        }

        public bool Preview = false;
        public GameObject AttachPoint;
        public GameObject ColliderObject;

        public WeatherEffect()
        {
            this.BeforeWeatherEffectItemFly = null;
            this.WeatherEffectItemFly = null;
            this.IsPlay = false;
            this.EndTick = 0;
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Init()
        {
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Close()
        {
            // Stops the running preview effect and forgets both items, so the next selection is
            // never treated as a repeat.
            NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectCristalShopPreviewPlay();

            this.BeforeWeatherEffectItemFly = null;
            this.WeatherEffectItemFly = null;
        }

        public void SetWeatherEffectItemFly(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight weatherEffectItemFly)
        {
            // 너무 연속으로 새로 생성을 거는거 방지
            if (BeforeWeatherEffectItemFly != null && BeforeWeatherEffectItemFly == weatherEffectItemFly)
            {
                return;
            }

            // Only a new item gets here; the running effect is closed before the new item is
            // stored, and LateUpdate draws it once its current window ends.
            NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectCristalShopPreviewPlay();

            this.BeforeWeatherEffectItemFly = weatherEffectItemFly;
            this.WeatherEffectItemFly = weatherEffectItemFly;
        }

        /// <summary>
        /// Only starts when an item is selected and the field has no preview object. It marks the
        /// play window from the current tick, so IsPlay and EndTick change only when a draw really
        /// starts.
        /// </summary>
        public void DrawDummyWeatherEffect()
        {
            NObject.Field objectField = NObject.Static.Instance.Field;

            if (this.WeatherEffectItemFly == null)
            {
                return;
            }

            // A preview object already on the field blocks a new draw; while that holds,
            // LateUpdate keeps calling this every frame without changing any state.
            if (objectField.WeatherEffectCristalShopPreview != null)
            {
                return;
            }

            this.IsPlay = true;
            // Example: a draw at server tick 10000 sets EndTick to 17000.
            this.EndTick = Logic.Static.Entity.ServerTick + DurationTick;
            string noticeMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CristalShop_WeatherEffect_Desc");

            // 애니메이션(동영상) 로드
            objectField.WeatherEffectCristalShopPreview = NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.WeatherEffect>.Load(new NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.WeatherEffect>.LoadSuccess(WeatherEffect.LoadWeatherEffect));
            // The message, timing, item and notice offsets are stored on the shared preview
            // object; the static load callbacks read them back from there, not from this
            // component.
            objectField.WeatherEffectCristalShopPreview.Message = noticeMessage;
            objectField.WeatherEffectCristalShopPreview.CharName = Logic.Static.Entity.User.Property.Player.CharName;
            objectField.WeatherEffectCristalShopPreview.EffectStartTime = Logic.Static.Entity.ServerTick;
            objectField.WeatherEffectCristalShopPreview.EffectPlayTime = this.DurationTick;
            objectField.WeatherEffectCristalShopPreview.EffectEndTime = Logic.Static.Entity.ServerTick + this.DurationTick;
            objectField.WeatherEffectCristalShopPreview.ItemFlyweight = WeatherEffectItemFly.Logic;
            objectField.WeatherEffectCristalShopPreview.FloatNoticeOffsetX = this.WeatherEffectItemFly.Logic.WeatherEffect.OffsetX;
            objectField.WeatherEffectCristalShopPreview.FloatNoticeOffsetY = this.WeatherEffectItemFly.Logic.WeatherEffect.OffsetY;
            objectField.WeatherEffectCristalShopPreview.IsBaseSound = this.WeatherEffectItemFly.Logic.WeatherEffect.IsBaseSound;
        }

        //--------------------------------------------------------------------------------------
        // 구조체: Load
        //--------------------------------------------------------------------------------------
        private static void LoadWeatherEffect(NGameObject.NObject.NField.NControl.WeatherEffect objectControl)
        {
            // The loaded control must be the same object as the field's current preview; the
            // assert catches a load that finishes after that object was replaced.
            NObject.Field objectField = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == objectField.WeatherEffectCristalShopPreview);

            WeatherEffect.AnimLoadSuccess();
        }

        //--------------------------------------------------------------------------------------
        // 메소드
        //--------------------------------------------------------------------------------------
        private static void AnimLoadSuccess()
        {
            // Marks the control as a store preview, then starts each optional part the item
            // defines: the visual effect, the float notice texture and the sound. It returns early
            // when the preview has no item, or the item has no weather effect.
            NObject.Field objectField = NObject.Static.Instance.Field;

            NGameObject.NControl.WeatherEffect weatherEffectControl = objectField.WeatherEffectCristalShopPreview.Control;
            weatherEffectControl.ShowType = NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store;

            //날씨 효과 찾기
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = objectField.WeatherEffectCristalShopPreview.ItemFlyweight;

            if (itemFlyweight == null)
            {
                return;
            }

            if (itemFlyweight.WeatherEffect.Null)
            {
                return;
            }

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // The effect index comes from the client-side pair of the logic item. A null index
            // skips the visual effect but not the notice or sound.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight itemEffectIndex = itemClientFlyweight.WeatherEffect.EffectIndex;
            objectField.WeatherEffectCristalShopPreview.Control.ItemFlyweight = itemFlyweight;

            if (itemEffectIndex != null)
            {
                Store storeObjectControl = NGameObject.NObject.Static.Instance.Field.Store.Control;
                NGameObject.NControl.NStore.NCatalog.ICatalog viewBoxControl = storeObjectControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
                NGameObject.NControl.NStore.NCatalog.Preview preview = viewBoxControl as NGameObject.NControl.NStore.NCatalog.Preview;
                NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox viewBox = preview.ViewBox;

                // Hands the view box's collider object to the control before the effect is loaded.
                CreateCollider();
                // The effect is attached to this component's AttachPoint and ends at the
                // EffectEndTime set in DrawDummyWeatherEffect.
                NGameProcess.NField.NFunction.EffectNew.CristalShopPreviewWeatherEffectLoad(Logic.Static.Entity.ServerTick, viewBox.WeatherEffect.AttachPoint, objectField.WeatherEffectCristalShopPreview, objectField.WeatherEffectCristalShopPreview.EffectEndTime, itemEffectIndex, new Vector3(0, 0), false);
            }// if

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNoticeFlyweight = itemClient.WeatherEffect.FloatNoticeCode;

            // Message and EndTick are copied onto the control first because TextureLoadComplate
            // reads them from the control after the texture arrives.
            if (floatNoticeFlyweight != null)
            {
                // 설정
                objectField.WeatherEffectCristalShopPreview.Control.Message = objectField.WeatherEffectCristalShopPreview.Message;
                objectField.WeatherEffectCristalShopPreview.Control.EndTick = objectField.WeatherEffectCristalShopPreview.EffectEndTime;

                objectField.WeatherEffectCristalShopPreview.Control.FloatNoticeResource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(floatNoticeFlyweight.AssetFlyweight, null,
                    new NBase.NObject.Resource.Texture.OnLoadSuccess(WeatherEffect.TextureLoadComplate),
                    new NBase.NObject.Resource.Texture.OnLoadFailure(WeatherEffect.TextureLoadFail), 200);
            }

            // The sound plays for EffectPlayTime, with the item's IsBaseSound flag passed along.
            if (itemClient.WeatherEffect.SoundAssetFlyweight != null)
            {
                objectField.WeatherEffectCristalShopPreview.Control.PlayBGM(itemClient.WeatherEffect.SoundAssetFlyweight,
                    objectField.WeatherEffectCristalShopPreview.EffectPlayTime, objectField.WeatherEffectCristalShopPreview.IsBaseSound);
            }
        }

        //--------------------------------------------------------------------------------------
        // 구조체: Texture
        //--------------------------------------------------------------------------------------
        private static void TextureLoadComplate(NBase.NObject.Resource.Texture resource)
        {
            // Builds the float notice from the loaded texture under the preview's AttachPoint. It
            // then centers it horizontally above the anchor and sets the render order against the
            // view box background.
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.WeatherEffect control = objectField.WeatherEffectCristalShopPreview.Control;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = objectField.WeatherEffectCristalShopPreview.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNoticeFlyweight = itemClient.WeatherEffect.FloatNoticeCode;

            NGameObject.NControl.Store storeObjectControl = NGameObject.NObject.Static.Instance.Field.Store.Control;
            NGameObject.NControl.NStore.NCatalog.ICatalog viewBoxControl = storeObjectControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
            NGameObject.NControl.NStore.NCatalog.Preview preview = viewBoxControl as NGameObject.NControl.NStore.NCatalog.Preview;
            NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox viewBox = preview.ViewBox;

            string noticeMessage = control.Message;

            // 설정
            NGameObject.NObject.NField.NHud.FloatNotice floatNotice = new NObject.NField.NHud.FloatNotice();
            floatNotice.Initialize(resource.Value, viewBox.WeatherEffect.AttachPoint, noticeMessage, NGameObject.NObject.NField.Layer.UIMain, floatNoticeFlyweight,
                objectField.WeatherEffectCristalShopPreview.FloatNoticeOffsetY, objectField.WeatherEffectCristalShopPreview.FloatNoticeOffsetX);

            // Shifts the notice left by half its width and up by half its height plus 50. Example:
            // width 200 and height 60 give (-100, 80, 0).
            floatNotice.goRoot.transform.localPosition = new Vector3((float)-(floatNotice.Width / 2), (float)(floatNotice.Height / 2) + 50, 0);
            floatNotice.goRoot.transform.localScale = Vector3.one;
            control.FloatNoticeRoot = floatNotice.goRoot;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = objectField.WeatherEffectCristalShopPreview.ItemFlyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight itemEffectIndex = itemClientFlyweight.WeatherEffect.EffectIndex;

            // With no visual effect to carry the end time, an Alam handler on the notice root is
            // given EndTick instead.
            if (itemEffectIndex == null)
            {
                NGameProcess.NField.NHandler.NControl.NWeatherEffect.Alam alamHandler = control.FloatNoticeRoot.AddComponent<NGameProcess.NField.NHandler.NControl.NWeatherEffect.Alam>();
                alamHandler.Initialize(control.EndTick);
            }

            // The notice frame and its text observe the same background sprite with offsets 4 and
            // 5, so the text gets the larger offset.
            UIBase.NUtility.RenderQueueObserver renderQueueObserver = floatNotice.goFloatNotice.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            renderQueueObserver.Observe(viewBox.backgroundSprite, 4);
            
            renderQueueObserver = floatNotice.goText.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            renderQueueObserver.Observe(viewBox.backgroundSprite, 5);
        }

        private static void TextureLoadFail(NBase.NObject.Resource.Texture resource, string error)
        {
            // A texture that fails to load is unloaded, and no notice is built.
            NBase.NProcess.NPerform.Resource.Unload(resource);
        }

        // 콜라이더 연출 지정
        private static void CreateCollider()
        {
            // Points the preview control's ColliderRoot at the view box's ColliderObject, so it
            // must run after the preview object exists.
            Store storeObjectControl = NGameObject.NObject.Static.Instance.Field.Store.Control;
            NGameObject.NControl.NStore.NCatalog.ICatalog viewBoxControl = storeObjectControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
            NGameObject.NControl.NStore.NCatalog.Preview preview = viewBoxControl as NGameObject.NControl.NStore.NCatalog.Preview;
            NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox viewBox = preview.ViewBox;

            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.WeatherEffect weatherEffectControl = objectField.WeatherEffectCristalShopPreview.Control;
            weatherEffectControl.ColliderRoot = viewBox.WeatherEffect.ColliderObject;
        }
        
        /// <summary>
        /// Runs each frame as a small state machine. Clearing the item resets it. While playing, it
        /// waits for EndTick and then opens a wait window of the same length. When a wait window
        /// ends, it draws again. Example: a draw at 10000 plays until 17000, waits until about
        /// 24000, then redraws.
        /// </summary>
        private void LateUpdate()
        {
            if (this.WeatherEffectItemFly == null)
            {
                this.IsPlay = false;
                this.EndTick = 0;
                return;
            }

            if (this.IsPlay)
            {
                // The next EndTick is set from the current tick, not from the old EndTick, so a
                // late frame pushes later cycles back.
                if (this.EndTick < Logic.Static.Entity.ServerTick)
                {
                    this.IsPlay = false;
                    this.EndTick = Logic.Static.Entity.ServerTick + this.DurationTick;
                }

                return;
            }

            if (this.EndTick < Logic.Static.Entity.ServerTick)
            {
                this.DrawDummyWeatherEffect();
            }
        }
    }
}
