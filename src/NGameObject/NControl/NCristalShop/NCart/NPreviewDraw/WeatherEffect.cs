/*
 * Plays a repeating preview of the weather-effect item chosen in the shop cart.
 * SetWeatherEffectItemFly picks the item. DrawDummyWeatherEffect creates the preview object on the
 * global Field and fills in its timing, message and offsets. The loader's callback
 * LoadWeatherEffect hands off to AnimLoadSuccess, which loads the effect, plays the sound and
 * starts an async texture load; when that load finishes, TextureLoadComplate builds the float
 * notice. The static callbacks keep no instance state and reach everything through
 * Static.Instance.Field, including this component's AttachPoint and ColliderObject via the cart
 * preview. LateUpdate alternates a play window and an idle gap of DurationTick each, then starts
 * the next play.
 */
using UnityEngine;

using Swift.Infra;

using NBase.NProcess;
using NPerform = NBase.NProcess.NPerform;

using NGameObject.NObject;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using ClientLogic.Table.NFlyweight.NLanguage;

using NGameProcess.NField;

namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
	public class WeatherEffect : MonoBehaviour 
	{
        /// <summary>
        /// The last item passed to SetWeatherEffectItemFly, kept only so that a repeat call with
        /// the same item can be ignored.
        /// </summary>
        private BinaryFlyweight BeforeWeatherEffectItemFly { get; set; }
        /// <summary>
        /// The item that DrawDummyWeatherEffect and LateUpdate work from; when it is null, the
        /// replay cycle stops.
        /// </summary>
        private BinaryFlyweight WeatherEffectItemFly { get; set; }

		/// <summary>
		/// True while a play window is running; LateUpdate clears it when EndTick passes and moves
		/// EndTick on by one idle gap.
		/// </summary>
		private bool IsPlay { get; set; }
		/// <summary>
		/// Server tick at which the current window, play or idle, ends; 0 means the next LateUpdate
		/// that sees a later server tick tries to draw.
		/// </summary>
		private ulong EndTick { get; set; }
		/// <summary>
		/// Length in server ticks of both the play window and the idle gap after it.
		/// </summary>
		private ulong DurationTick = 7000;

        public bool Preview;

        /// <summary>
        /// Parent for the effect and the float notice; the static callbacks read it through
        /// field.CristalShop.Control.Cart.Preview.WeatherEffect, not through this instance.
        /// </summary>
        public GameObject AttachPoint;
        /// <summary>
        /// Becomes the preview control's ColliderRoot in CreateCollider when the item has an
        /// effect.
        /// </summary>
        public GameObject ColliderObject;
		
		public WeatherEffect() 
		{
            BeforeWeatherEffectItemFly = null;
            WeatherEffectItemFly = null;
            IsPlay = false;
            EndTick = 0;
		}

		public void Init() 
		{
		}

		public void Close() 
		{
            // 로드 중이면 취소
            NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectCristalShopPreviewPlay();

            // Clearing both items makes the next LateUpdate reset IsPlay and EndTick and stop
            // replaying, and lets a later call with the same item go through.
            BeforeWeatherEffectItemFly = null;
            WeatherEffectItemFly = null;
		}

        public void SetWeatherEffectItemFly(BinaryFlyweight weatherEffectItemFly)
        {
            // Choosing the same item again keeps the running preview instead of restarting it; a
            // null argument never matches here, so it stops the preview and clears both items.
            if (BeforeWeatherEffectItemFly != null && (BeforeWeatherEffectItemFly == weatherEffectItemFly))
            {
                return;
            }

            // 바로 이전 비교 케리터와 다르면 Stop
            NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectCristalShopPreviewPlay();
            
            // IsPlay and EndTick are left as they are, so the new item is drawn when LateUpdate
            // next finds EndTick passed outside a play window, or when Preview.Draw calls in
            // directly.
            BeforeWeatherEffectItemFly = weatherEffectItemFly;
            WeatherEffectItemFly = weatherEffectItemFly;
        }

        public void DrawDummyWeatherEffect()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == WeatherEffectItemFly)
				return;

			// Only one field-level preview can be stored at a time; while the previous one is
			// still on the field this returns without touching IsPlay, so LateUpdate retries on
			// every frame.
			if (null != field.WeatherEffectCristalShopPreview)
				return;

            IsPlay = true;

            // Example: a play starting at ServerTick 1000 with DurationTick 7000 ends at tick
            // 8000.
            EndTick = Logic.Static.Entity.ServerTick + DurationTick;

            
            string FloatMessage = Language.Static.Instance.GetMessage("CristalShop_WeatherEffect_Desc");
            // AnimLoadSuccess, reached through the loader's callback, reads Message,
            // ItemFlyweight, EffectEndTime, EffectPlayTime and IsBaseSound from the object stored
            // here, so it must be on the field and filled in before that callback runs.
            field.WeatherEffectCristalShopPreview = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WeatherEffect>.Load(LoadWeatherEffect);
            field.WeatherEffectCristalShopPreview.Message = FloatMessage;
            field.WeatherEffectCristalShopPreview.CharName = Logic.Static.Entity.User.Property.Player.CharName;
            // Start, length and end use ServerTick and DurationTick in the same way as EndTick, so
            // the preview object and LateUpdate agree on when the play window closes.
            field.WeatherEffectCristalShopPreview.EffectStartTime = Logic.Static.Entity.ServerTick;
            field.WeatherEffectCristalShopPreview.EffectPlayTime = DurationTick;
            field.WeatherEffectCristalShopPreview.EffectEndTime = Logic.Static.Entity.ServerTick + DurationTick;
            // Stores the Logic-side flyweight; the callbacks get the client-side one back through
            // its pair field.
            field.WeatherEffectCristalShopPreview.ItemFlyweight = this.WeatherEffectItemFly.Logic;
            field.WeatherEffectCristalShopPreview.FloatNoticeOffsetX = WeatherEffectItemFly.Logic.WeatherEffect.OffsetX;
            field.WeatherEffectCristalShopPreview.FloatNoticeOffsetY = WeatherEffectItemFly.Logic.WeatherEffect.OffsetY;
            field.WeatherEffectCristalShopPreview.IsBaseSound = WeatherEffectItemFly.Logic.WeatherEffect.IsBaseSound;
		}

        /// <summary>
        /// Loader callback; the assertion checks that the control just loaded is the one
        /// DrawDummyWeatherEffect stored on the field before setup goes on.
        /// </summary>
        private static void LoadWeatherEffect(NGameObject.NObject.NField.NControl.WeatherEffect objectControl)
		{
            Field field = NGameObject.NObject.Static.Instance.Field;
			
			Trace.Assert(objectControl == field.WeatherEffectCristalShopPreview);

			AnimLoadSuccess();
		}

        /// <summary>
        /// Finishes setting up the loaded preview control. It marks the control as a shop preview
        /// and, only when the item has weather-effect data, loads the visual effect, starts the
        /// float-notice texture and plays the sound; each step is skipped when its own table entry
        /// is null.
        /// </summary>
        private static void AnimLoadSuccess()
		{
            Field field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.WeatherEffect WeatherEffectControl = field.WeatherEffectCristalShopPreview.Control;

            WeatherEffectControl.ShowType = NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview;

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = field.WeatherEffectCristalShopPreview.ItemFlyweight;

            if (null == itemFlyweight) return;

            if (true == itemFlyweight.WeatherEffect.Null)
                return;

            // The stored flyweight is the Logic-side one; its pair is cast to the client-side
            // flyweight to reach EffectIndex, FloatNoticeCode and SoundAssetFlyweight.
            BinaryFlyweight flyweight = itemFlyweight.pair as BinaryFlyweight;
                ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectItemFly = flyweight.WeatherEffect.EffectIndex;
          
                field.WeatherEffectCristalShopPreview.Control.ItemFlyweight = itemFlyweight;
                // Without an effect, no collider root is set and nothing is loaded at AttachPoint,
                // but the float notice and sound below still run.
                if (effectItemFly != null)
                {
                    // ColliderRoot에 아이템 레벨에 맞는 Collider Sprite를 만들어준다.
                    CreateCollider();

                    // The effect is anchored at the cart preview's AttachPoint and ends at
                    // EffectEndTime, the same tick that ends the play window.
                    NGameProcess.NField.NFunction.EffectNew.CristalShopPreviewWeatherEffectLoad(Logic.Static.Entity.ServerTick, field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint, 
                                                                                    field.WeatherEffectCristalShopPreview, field.WeatherEffectCristalShopPreview.EffectEndTime, effectItemFly, new Vector3(0, 0), false);
                }

                // 윈드 플로트 노티스 셋팅
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNotice = item.WeatherEffect.FloatNoticeCode;
                // The message and end tick are copied onto the control before the texture load
                // starts, because TextureLoadComplate reads Message and EndTick from the control.
                if (floatNotice != null)
                {
                    field.WeatherEffectCristalShopPreview.Control.Message = field.WeatherEffectCristalShopPreview.Message;
                    field.WeatherEffectCristalShopPreview.Control.EndTick = field.WeatherEffectCristalShopPreview.EffectEndTime;
                    field.WeatherEffectCristalShopPreview.Control.FloatNoticeResource = NPerform.Resource.AsyncLoadTexture(floatNotice.AssetFlyweight, null, TextureLoadComplate, TextureLoadFail, 200u);
                }

                if (item.WeatherEffect.SoundAssetFlyweight != null)
                {
                    // The sound plays for EffectPlayTime, which equals DurationTick.
                    field.WeatherEffectCristalShopPreview.Control.PlayBGM(item.WeatherEffect.SoundAssetFlyweight, field.WeatherEffectCristalShopPreview.EffectPlayTime, field.WeatherEffectCristalShopPreview.IsBaseSound);
                }
		}

        /// <summary>
        /// Runs when the float-notice texture arrives. It builds the notice on the cart preview's
        /// AttachPoint, centers it horizontally above that point, records its root on the control
        /// and ties its render order to the preview background.
        /// </summary>
        private static void TextureLoadComplate(NBase.NObject.Resource.Texture resource)
        {
			Field field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.WeatherEffect WeatherEffectControl = field.WeatherEffectCristalShopPreview.Control;

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = field.WeatherEffectCristalShopPreview.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNoticeCode = flyweight.WeatherEffect.FloatNoticeCode;
            string message = WeatherEffectControl.Message;

            NGameObject.NObject.NField.NHud.FloatNotice FloatNotice = new NGameObject.NObject.NField.NHud.FloatNotice();
            FloatNotice.Initialize(resource.Value, field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint, message, NGameObject.NObject.NField.Layer.UIMain, floatNoticeCode, field.WeatherEffectCristalShopPreview.FloatNoticeOffsetY, field.WeatherEffectCristalShopPreview.FloatNoticeOffsetX);
            // Example: a notice 200 wide and 60 high sits at (-100, 80, 0), that is half its width
            // to the left and half its height plus 50 up.
            FloatNotice.goRoot.transform.localPosition = new Vector3((-1) * (FloatNotice.Width / 2), (FloatNotice.Height / 2) + 50, 0);
            FloatNotice.goRoot.transform.localScale = Vector3.one;
            WeatherEffectControl.FloatNoticeRoot = FloatNotice.goRoot;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = field.WeatherEffectCristalShopPreview.ItemFlyweight;

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight2 = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectItemFly = flyweight2.WeatherEffect.EffectIndex;

            // 이펙트가 null일경우 플로트 노티스가 자동으로 사라지지 않으므로 플로트 노티스를 서버에서 내려 받은 시간에 Destroy
            if (effectItemFly == null)
            {
                NGameProcess.NField.NHandler.NControl.NWeatherEffect.Alam handler = WeatherEffectControl.FloatNoticeRoot.AddComponent<NGameProcess.NField.NHandler.NControl.NWeatherEffect.Alam>();
                handler.Initialize(WeatherEffectControl.EndTick);
            }

            UIBase.NUtility.RenderQueueObserver renderQueueObserver;

            // 플로트 노티스의 배경 스프라이트의 렌더링 순서를 맞춰준다.
            renderQueueObserver = FloatNotice.goFloatNotice.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            renderQueueObserver.Observe(field.CristalShop.Control.Cart.Preview.backgroundSprite, 4);

            // 플로트 노티스의 텍스트의 렌더링 순서를 맞춰준다.
            renderQueueObserver = FloatNotice.goText.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            renderQueueObserver.Observe(field.CristalShop.Control.Cart.Preview.backgroundSprite, 5);
        }

        /// <summary>
        /// A failed texture load is unloaded and the notice is never built; the effect and sound
        /// set up in AnimLoadSuccess carry on.
        /// </summary>
        private static void TextureLoadFail(NBase.NObject.Resource.Texture resource, string error)
        {
            NPerform.Resource.Unload(resource);
        }

        /// <summary>
        /// Points the preview control's ColliderRoot at the cart preview's ColliderObject; nothing
        /// is instantiated here.
        /// </summary>
        private static void CreateCollider()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.WeatherEffect WeatherEffectControl = field.WeatherEffectCristalShopPreview.Control;

            GameObject parentGameObject = field.CristalShop.Control.Cart.Preview.WeatherEffect.ColliderObject;
            WeatherEffectControl.ColliderRoot = field.CristalShop.Control.Cart.Preview.WeatherEffect.ColliderObject;	
        }

		/// <summary>
		/// Runs the replay cycle. Example with DurationTick 7000: a play started at tick 1000 runs
		/// past tick 8000; at tick 8001 IsPlay turns false and EndTick becomes 15001, and the next
		/// DrawDummyWeatherEffect is tried once the server tick passes 15001.
		/// </summary>
		void LateUpdate()
		{
			// With no item chosen, the state is reset so that the first LateUpdate after an item
			// is set draws right away, since EndTick 0 has already passed.
			if (null == WeatherEffectItemFly)
			{
                this.IsPlay = false;
                this.EndTick = 0;
				return;
			}

			if (this.IsPlay)
			{
				if (EndTick < Logic.Static.Entity.ServerTick)
				{
					this.IsPlay = false;
                    this.EndTick = Logic.Static.Entity.ServerTick + DurationTick;
				}

				return;
			}
		
			if (EndTick < Logic.Static.Entity.ServerTick)
			{
				DrawDummyWeatherEffect();
			}
		}
	}
}
