/*
 * Loads, shows and tears down the weather-effect popups and the weather-effect playback object for
 * the field. Each open method checks a slot on the shared Static.Instance.Field and, only if that
 * slot is empty, starts a Loader load with a callback and stores the returned object in the slot.
 * Each close method unloads the object and sets the slot back to null so the next open can pass
 * its guard. Playback data (timing, message, item) is written onto the stored effect object, and
 * the load callback reads it back through AnimLoadSuccess to spawn visuals, a trigger collider, a
 * float-notice texture and background music.
 */
namespace NGameProcess.NField.NFunction
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NFeature;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NHud;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NWeatherEffect;
    using NGameProcess.NField.NHandler.NMonoBehaviour.NEffect;
    using Swift.Infra;
    using UnityEngine;
    public static class WeatherEffect
    {
        /// <summary>
        /// Selects which popup OpenUI and CloseUI act on. OpenUI reacts only to InputMessage and
        /// FailInUsePopup, and CloseUI only to InputMessage and CloseResultUI. Any other value
        /// makes either method return without doing anything.
        /// </summary>
        public enum Type
        {
            InputMessage,        
            FailInUsePopup,
            OpenResultUI,  
            CloseResultUI,        
        }

        #region
        /// <summary>
        /// 날씨 연출 UI 열기
        /// </summary>
        /// <param name="type">타입</param>
        /// <param name="item">아이템</param>
        public static void OpenUI(WeatherEffect.Type type, Logic.NFeature.Item item = null)
        {
            // The item argument is only forwarded on the InputMessage path. The failure popup
            // takes no item.
            if (type == WeatherEffect.Type.InputMessage)
            {
                OpenInputUI(item);
            }
            else if (type == WeatherEffect.Type.FailInUsePopup)
            {
                OpenFailInUseUI();
            }
        }

        /// <summary>
        /// 내용 입력창 열기
        /// </summary>
        /// <param name="item">아이템</param>
        private static void OpenInputUI(Logic.NFeature.Item item)
        {
            Field field = Static.Instance.Field;

            // Only one input popup exists at a time. A repeated call while one is loaded returns
            // early and leaves the existing popup's Target unchanged, even if a different item was
            // passed.
            if (field.WeatherEffectInputPopup != null)
            {
                return;
            }

            // Target is set on the object Load returns, so LoadInputUI can later read the item
            // back from the Field slot rather than receiving it as a parameter.
            field.WeatherEffectInputPopup = Loader<NGameObject.NObject.NField.NControl.WeatherEffectInputPopup>.Load(LoadInputUI);
            field.WeatherEffectInputPopup.Target = item;
        }

        /// <summary>
        /// Input popup이 로딩되면 화면에 출력합니다.
        /// </summary>
        private static void LoadInputUI(NGameObject.NObject.NField.NControl.WeatherEffectInputPopup objectControl)
        {
            Field field = Static.Instance.Field;
            // The callback must belong to the popup currently held in the Field slot. The rest of
            // the method works through the slot, not through objectControl.
            Trace.Assert(objectControl == field.WeatherEffectInputPopup);

            Logic.NFeature.Item item = field.WeatherEffectInputPopup.Target;

            field.WeatherEffectInputPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup.Close();
            // The Submit handler captures the item read at load time. Later changes to Target do
            // not reach this handler.
            field.WeatherEffectInputPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup.Submit(item);
            field.WeatherEffectInputPopup.Control.InputBoutton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectInputPopup.Button();
           
            // The control is enabled and then activated only after all three button handlers are
            // attached.
            NGameObject.NControl.WeatherEffectInputPopup popupControl = Static.Instance.Field.WeatherEffectInputPopup.Control;
            popupControl.Enable(true);
            popupControl.gameObject.SetActive(true);
        }

        /// <summary>
        /// 제한된 장비 표시
        /// </summary>
        private static void OpenFailInUseUI()
        {
            Field field = Static.Instance.Field;

            // The result popup shares this slot with CloseResultUI. While it is loaded, further
            // failure requests are ignored.
            if (field.WeatherEffectResultPopup != null)
            {
                return;
            }

            field.WeatherEffectResultPopup = Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>.Load(LoadFailInUseUI);
        }

        /// <summary>
        /// Result popup이 로딩되면 화면에 출력합니다.
        /// </summary>
        private static void LoadFailInUseUI(NGameObject.NObject.NField.NControl.WeatherEffectResultPopup objectControl)
        {
            Field field = Static.Instance.Field;
            Trace.Assert(objectControl == field.WeatherEffectResultPopup);

            // The Close handler on the result popup's submit button is what dismisses the in-use
            // failure popup.
            objectControl.Control.inUsePopup.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeatherEffectResultPopup.Close();
      
            NGameObject.NControl.StackBackButton.Push(objectControl.Control.inUsePopup.SubmitButton);

            field.WeatherEffectResultPopup.Control.OpenFailInUse();

        }
        #endregion

        #region
        /// <summary>
        /// 날씨 연출 UI 닫기
        /// </summary>
        /// <param name="type">타입</param>
        public static void CloseUI(WeatherEffect.Type type)
        {
            // The result popup is closed with CloseResultUI, not FailInUsePopup. Passing
            // FailInUsePopup here does nothing.
            if (type == WeatherEffect.Type.InputMessage)
            {
                CloseInputUI();
            }
            else if (type == WeatherEffect.Type.CloseResultUI)
            {
                CloseResultUI();
            }
        }

        /// <summary>
        /// 내용 입력창 요청에 대한 응답 ui 닫기
        /// </summary>
        private static void CloseInputUI()
        {
            Field field = Static.Instance.Field;

            if (field.WeatherEffectInputPopup == null)
            {
                return;
            }

            // The slot is nulled after unloading so that OpenInputUI's null guard allows a fresh
            // popup next time.
            Loader<NGameObject.NObject.NField.NControl.WeatherEffectInputPopup>.Unload(field.WeatherEffectInputPopup);
            field.WeatherEffectInputPopup = null;
        }

        /// <summary>
        /// 제한된 장비 입력후 띄우는 팝업 ui 닫기
        /// </summary>
        private static void CloseResultUI()
        {
            Field field = Static.Instance.Field;

            if (field.WeatherEffectResultPopup == null)
            {
                return;
            }

            Loader<NGameObject.NObject.NField.NControl.WeatherEffectResultPopup>.Unload(field.WeatherEffectResultPopup);
            field.WeatherEffectResultPopup = null;
        }
        #endregion


        #region

        /// <summary>
        /// 날씨 연출 플레이
        /// </summary>
        public static void OpenWeatherEffectPlay(string charName, string message, ulong playTime, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            Field field = Static.Instance.Field;

            // Only one weather effect plays at a time. A new play request while one is active is
            // dropped, not queued.
            if (field.WeatherEffect != null)
            {
                return;
            }

            field.WeatherEffect = Loader<NGameObject.NObject.NField.NControl.WeatherEffect>.Load(LoadWeatherEffect);

            field.WeatherEffect.Message = message;
            field.WeatherEffect.CharName = charName;

            // End time is start plus duration in server ticks. For example, ServerTick 1000 and
            // playTime 300 give EffectStartTime 1000 and EffectEndTime 1300, and that end time is
            // later passed to the effect and the float notice.
            field.WeatherEffect.EffectStartTime = Logic.Static.Entity.ServerTick;
            field.WeatherEffect.EffectPlayTime = playTime;
            field.WeatherEffect.EffectEndTime = Logic.Static.Entity.ServerTick + field.WeatherEffect.EffectPlayTime;

            field.WeatherEffect.ItemFlyweight = itemFlyweight;

            //아이템 중에 위치 정보에 사용 할 수 있는 아이템들이 있다.
            field.WeatherEffect.FloatNoticeOffsetX = itemFlyweight.WeatherEffect.OffsetX;
            field.WeatherEffect.FloatNoticeOffsetY = itemFlyweight.WeatherEffect.OffsetY;
            field.WeatherEffect.IsBaseSound = itemFlyweight.WeatherEffect.IsBaseSound;
        }

        /// <summary>
        /// 날씨 이펙트가 로딩되면 연출
        /// </summary>
        private static void LoadWeatherEffect(NGameObject.NObject.NField.NControl.WeatherEffect objectControl)
        {
            Field field = Static.Instance.Field;
            // Once the stored object is confirmed to be the current effect, all setup is delegated
            // to AnimLoadSuccess, which reads the Field slot directly.
            Trace.Assert(objectControl == field.WeatherEffect);
            AnimLoadSuccess();
        }

        /// <summary>
        /// 날씨 연출 이펙트 종료
        /// </summary>
        public static void CloseWeatherEffectPlay()
        {
            Field field = Static.Instance.Field;

            if (field.WeatherEffect == null)
            {
                return;
            }

            // Teardown order: stop the music, destroy every spawned visual, release the
            // float-notice texture and its root, destroy the collider root, then unload the effect
            // and clear the slot.
            NGameObject.NControl.WeatherEffect weatherEffect = field.WeatherEffect.Control;
            weatherEffect.EndBGM();
            if (weatherEffect.VisualList != null && 0 < weatherEffect.VisualList.Count)
            {
                foreach (NBase.ALogicObject item in field.WeatherEffect.Control.VisualList)
                {
                    NGameObject.NObject.NField.NEffect.WeatherEffect visual = item as NGameObject.NObject.NField.NEffect.WeatherEffect;
                    NHandler.NMonoBehaviour.NEffect.Common.Destroy(visual.Visual.Anim.LogicObject, visual.Visual);
                }
            }

            if (null != weatherEffect.FloatNoticeRoot)
            {
                // The texture resource is unloaded before its GameObject is destroyed, and the
                // root reference is nulled so a repeated close skips this block.
                NBase.NProcess.NPerform.Resource.Unload(weatherEffect.FloatNoticeResource);

                GameObject.Destroy(weatherEffect.FloatNoticeRoot);
                weatherEffect.FloatNoticeRoot = null;
            }

            if (null != weatherEffect.ColliderRoot)
            {
                GameObject.Destroy(weatherEffect.ColliderRoot);
                weatherEffect.ColliderRoot = null;
            }
    
         
            Loader<NGameObject.NObject.NField.NControl.WeatherEffect>.Unload(field.WeatherEffect);
            // With the slot null, a float-notice texture that finishes loading after this point is
            // released in TextureLoadComplate instead of being shown.
            field.WeatherEffect = null;
        }

        /// <summary>
        /// 크리스탈 샵  날씨 연출 닫기
        /// </summary>
        public static void CloseWeatherEffectCristalShopPreviewPlay()
        {
            // Runs the same teardown sequence against the crystal shop preview slot instead of the
            // main playback slot.
            Field field = Static.Instance.Field;

            if (field.WeatherEffectCristalShopPreview == null)
            {
                return;
            }

            NGameObject.NControl.WeatherEffect weatherEffect = field.WeatherEffectCristalShopPreview.Control;
            weatherEffect.EndBGM();
            if (weatherEffect.VisualList != null && 0 < weatherEffect.VisualList.Count)
            {
                foreach (NBase.ALogicObject item in field.WeatherEffectCristalShopPreview.Control.VisualList)
                {
                    NGameObject.NObject.NField.NEffect.WeatherEffect visual = item as NGameObject.NObject.NField.NEffect.WeatherEffect;
                    NHandler.NMonoBehaviour.NEffect.Common.Destroy(visual.Visual.Anim.LogicObject, visual.Visual);
                }
            }

            if (null != weatherEffect.FloatNoticeRoot)
            {
                NBase.NProcess.NPerform.Resource.Unload(weatherEffect.FloatNoticeResource);

                GameObject.Destroy(weatherEffect.FloatNoticeRoot);
                weatherEffect.FloatNoticeRoot = null;
            }

            if (null != weatherEffect.ColliderRoot)
            {
                weatherEffect.ColliderRoot = null;
            }
          
            Loader<NGameObject.NObject.NField.NControl.WeatherEffect>.Unload(field.WeatherEffectCristalShopPreview);
            field.WeatherEffectCristalShopPreview = null;
        }

        /// <summary>
        /// Returns early when no item is stored or its weather data is flagged Null. Otherwise
        /// three independent parts run, each gated by its own table field: the visual effect and
        /// collider (EffectIndex), the float notice (FloatNoticeCode) and the music
        /// (SoundAssetFlyweight).
        /// </summary>
        private static void AnimLoadSuccess()
        {
            Field field = Static.Instance.Field;

            // 화면 연출 로딩이 완료 되었습니다.

            NGameObject.NControl.WeatherEffect weatherEffect = field.WeatherEffect.Control;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFley = field.WeatherEffect.ItemFlyweight;

            if (itemFley == null)
                return;
            if (itemFley.WeatherEffect.Null)
                return;
            // The logic-side flyweight's pair is cast to the client-side item flyweight, which
            // holds the effect, notice and sound references.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemflyweight = itemFley.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;          
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectFlyweight = itemflyweight.WeatherEffect.EffectIndex;

            field.WeatherEffect.Control.ItemFlyweight = itemFley;

            if (effectFlyweight != null)
            {
                CreateCollider();
                // The visual runs from the current server tick until the stored EffectEndTime,
                // positioned at the origin.
                EffectNew.WeatherEffectLoad(Logic.Static.Entity.ServerTick, field.WeatherEffect, field.WeatherEffect.EffectEndTime, effectFlyweight, new Vector3(0, 0), false);
            }

            //플로트 노티스
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFley.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNoticeCode = item.WeatherEffect.FloatNoticeCode;
            if (floatNoticeCode != null)
            {
                string mes = Language.Static.Instance.GetMessage(item.WeatherEffect.FloatNoticeMessage);
                // The parts are concatenated with no separator. For example, the name "Kim", the
                // localized text " says: " and the message "hi" give "Kim says: hi".
                string combineMes = field.WeatherEffect.CharName+ mes + field.WeatherEffect.Message;
                field.WeatherEffect.Control.Message = combineMes;
                field.WeatherEffect.Control.EndTick = field.WeatherEffect.EffectEndTime;
                // The texture loads asynchronously. The result arrives in TextureLoadComplate or
                // TextureLoadFail, and the returned resource handle is kept so the close methods
                // can unload it.
                field.WeatherEffect.Control.FloatNoticeResource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(floatNoticeCode.AssetFlyweight, null, TextureLoadComplate, TextureLoadFail, 200);
            }

            //사운드 
            if(item.WeatherEffect.SoundAssetFlyweight != null)
            field.WeatherEffect.Control.PlayBGM(item.WeatherEffect.SoundAssetFlyweight, field.WeatherEffect.EffectPlayTime, field.WeatherEffect.IsBaseSound);
        }


        /// <summary>
        /// 플로트 노티스 텍스쳐 로드
        /// </summary>
        private static void TextureLoadComplate(NBase.NObject.Resource.Texture resource)
        {
            Field field = Static.Instance.Field;
            // If the effect was closed before the texture arrived, the texture is released and
            // nothing is shown.
            if (field.WeatherEffect == null)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }
            NGameObject.NControl.WeatherEffect weatherEffect = field.WeatherEffect.Control;
            // The notice code is looked up again from the stored item, because this callback
            // receives only the texture.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = field.WeatherEffect.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight floatNoticeCode = item.WeatherEffect.FloatNoticeCode;

            string message = weatherEffect.Message;
            FloatNotice floatNotice = new FloatNotice();
            // The notice is built under the game camera on the World_Forward layer, using the
            // item's Y and X offsets in that order.
            floatNotice.Initialize(resource.Value, field.Camera.GameCamera.gameObject, message, NGameObject.NObject.NField.Layer.World_Forward, floatNoticeCode, field.WeatherEffect.FloatNoticeOffsetY, field.WeatherEffect.FloatNoticeOffsetX);
            // Only z is overridden, to 10; the x and y that Initialize set are kept.
            floatNotice.goRoot.transform.localPosition = new Vector3(floatNotice.goRoot.transform.localPosition.x, floatNotice.goRoot.transform.localPosition.y, 10);
            // The root is stored so the close methods can destroy it and unload the texture.
            weatherEffect.FloatNoticeRoot = floatNotice.goRoot;


            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFley = field.WeatherEffect.ItemFlyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemflyweight = itemFley.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effectFlyweight = itemflyweight.WeatherEffect.EffectIndex;

            // An Alam with the effect's end tick is attached only when the item has no visual
            // effect, so a notice-only item still receives the end time.
            if(effectFlyweight == null)
            {
                Alam alam = weatherEffect.FloatNoticeRoot.AddComponent<Alam>();
                alam.Initialize(weatherEffect.EndTick);
            }


        }

        /// <summary>
        /// 이미지 로드 실패
        /// </summary>
        private static void TextureLoadFail(NBase.NObject.Resource.Texture resource, string error)
        {
            // On failure the resource is released and no notice is created. The effect and music
            // still run.
            NBase.NProcess.NPerform.Resource.Unload(resource);
        }



        /// <summary>
        /// 충돌체 생성
        /// </summary>
        private static void CreateCollider()
        {
            // Builds a trigger box sized to the background camera's view, with a 100-unit margin
            // on each dimension. Orthographic size is half the view height. For example, size 5
            // and aspect 1.6 give a height of 10 and a width of 16, so the box is 116 by 110.
            Field field = Static.Instance.Field;
            NGameObject.NControl.WeatherEffect weatherEffect = field.WeatherEffect.Control;

            UnityEngine.Camera backgroundCamera = NGameObject.NObject.Static.Instance.Field.Camera.EffectBackwardCamera;
            float height = 2.0f * backgroundCamera.orthographicSize;
            float width = height * backgroundCamera.aspect;

            weatherEffect.ColliderRoot = new GameObject();

            GameObject camera = field.Camera.GameCamera.gameObject;
            // The root is parented to the game camera and centred with UIAnchor, so the box stays
            // over the screen as the camera moves.
            weatherEffect.ColliderRoot.transform.parent = camera.transform;
            weatherEffect.ColliderRoot.name = "BoxCollider";

            weatherEffect.ColliderRoot.AddComponent<UIAnchor>().side = UIAnchor.Side.Center;

            GameObject c = new GameObject();
            c.name = "Collider";
            // The collider is placed on the UIMain layer and set as a trigger, so it takes part in
            // raycasts on that layer without physical collisions.
            c.layer = LayerMask.NameToLayer("UIMain");
            c.transform.parent = weatherEffect.ColliderRoot.transform;
            c.AddComponent<BoxCollider>().isTrigger = true;
            c.GetComponent<BoxCollider>().size = new Vector2(width + 100, height + 100);
        }
        #endregion

      
    }
}
