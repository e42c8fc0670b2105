/*
 * Spawns and places weather particles and plays the weather's background sound. AddAnimation takes
 * a sprite holder, clones an animation template chosen by the item's weather direction, and places
 * the holder's sprite under the clone. It then randomizes the sprite's playback speed, scale, spin
 * and texture animation, and places it according to ShowType: around the player character on the
 * field, or wrapped into the preview panel of the crystal shop or store. CheckPosition later moves
 * a sprite that has left its bounds. PlayBGM and EndBGM switch between the scene's BGM and a
 * private Sound, which LateUpdate stops once its duration has passed. ItemFlyweight must be set
 * before AddAnimation runs.
 */
using System.Collections.Generic;

using UnityEngine;

using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;

using NGameProcess.NField.NHandler.NControl.NWeatherEffect;

using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using BinaryWeatherEffect = Logic.NTable.NFlyweight.NItem.Item.BinaryWeatherEffect;
using UIBase.NUtility;
using NGameObject.NObject.NField;

namespace NGameObject.NControl {
    public class WeatherEffect : IControl {
        public enum status {
            playing = 0,
            warp
        }

        /// <summary>
        /// Round-robin index into the sprite's textureAnimations; its string form becomes
        /// AnimUpdate.anim, and it returns to 0 on reaching the array length.
        /// </summary>
        private int asset;

        /// <summary>
        /// Round-robin child index under the chosen direction root; it returns to 0 once it reaches
        /// that root's child count.
        /// </summary>
        private int animTypeIndex = 0;

        /// <summary>
        /// Chooses Field, CristalShopPreview or Store placement; any other value skips the layer,
        /// placement and rescaling branches in AddAnimation.
        /// </summary>
        public NGameObject.NObject.NField.NControl.WeatherEffect.ShowType ShowType = new NGameObject.NObject.NField.NControl.WeatherEffect.ShowType();

        private Vector3 beforePosition = new Vector3(0f, 0f);
        public Vector3 BeforePosition {
            set { beforePosition = value; }
            get { return beforePosition; }
        }

        private Vector3 beforeEffectPosition = new Vector3(0f, 0f);
        public Vector3 BeforeEffectPosition {
            set { beforeEffectPosition = value; }
            get { return beforeEffectPosition; }
        }

        private Vector3 afterEffectPosition = new Vector3(0f, 0f);
        public Vector3 AfterEffectPosition {
            set { afterEffectPosition = value; }
            get { return afterEffectPosition; }
        }

        private WeatherEffect.status eStatus = WeatherEffect.status.playing;
        public WeatherEffect.status Status {
            set { eStatus = value; }
            get { return eStatus; }
        }

        /// <summary>
        /// AnimTop, AnimBottom, AnimLeft and AnimRight are direction roots whose children each
        /// carry an Animation that AddAnimation clones.
        /// </summary>
        public GameObject AnimObject;
        public GameObject AnimTop;
        public GameObject AnimBottom;
        public GameObject AnimLeft;
        public GameObject AnimRight;

        public GameObject AnimCenter;

        /// <summary>
        /// Supplies direction, speed and rotation flag through WeatherEffect; its pair, cast to the
        /// client item flyweight, supplies the size range.
        /// </summary>
        private BinaryFlyweight itemFlyweight;
        public BinaryFlyweight ItemFlyweight {
            set { itemFlyweight = value; }
            get { return itemFlyweight; }
        }

        private string message;
        public string Message {
            set { message = value; }
            get { return message; }
        }

        /// <summary>
        /// Passed to AnimUpdate.Initialize for every particle spawned.
        /// </summary>
        private ulong endTick;
        public ulong EndTick {
            set { endTick = value; }
            get { return endTick; }
        }

        private List<ALogicObject> visualList = new List<ALogicObject>();
        public List<ALogicObject> VisualList {
            set { visualList = value; }
            get { return visualList; }
        }

        private NBase.NObject.Resource.Texture floatNoticeResource = null;
        public NBase.NObject.Resource.Texture FloatNoticeResource {
            set { floatNoticeResource = value; }
            get { return floatNoticeResource; }
        }

        private GameObject floatNoticeRoot = null;
        public GameObject FloatNoticeRoot {
            set { floatNoticeRoot = value; }
            get { return floatNoticeRoot; }
        }

        /// <summary>
        /// CheckPosition uses the first BoxCollider found under this root as its default bounds.
        /// </summary>
        private GameObject colliderRoot = null;
        public GameObject ColliderRoot {
            set { colliderRoot = value; }
            get { return colliderRoot; }
        }

        /// <summary>
        /// Created on first non-base PlayBGM and reused afterwards.
        /// </summary>
        private NBase.NObject.Sound sound;
        /// <summary>
        /// Seconds after sound.StartTime at which LateUpdate stops the private sound.
        /// </summary>
        private float soundDurationTime;

        /// <summary>
        /// Pushes nothing onto the back-button stack.
        /// </summary>
        public override void SetBackButton() {
        }

        /// <summary>
        /// Remembered so that EndBGM undoes the same path that PlayBGM took.
        /// </summary>
        bool isBaseSound;
        /// <summary>
        /// With isBaseSound the scene's BGM is replaced. Otherwise a private Sound is created on
        /// this object if needed, the duration is stored for LateUpdate, and the asset is played on
        /// it.
        /// </summary>
        public void PlayBGM(Asset soundAssetFlyweight, float durationTime = 0f
            , bool isBaseSound = true) {
            this.isBaseSound = isBaseSound;
            if (true == this.isBaseSound) {
                NBase.NObject.Static.Instance.SceneSound.PlayBGM(soundAssetFlyweight);
            } else {
                if (null == sound) {
                    sound = NBase.NObject.Sound.Create(gameObject, "WeatherEffect", 1000u);
                }
                soundDurationTime = durationTime;

                sound.Play(soundAssetFlyweight, true);
            }
        }

        /// <summary>
        /// The base path restores the BGM of the user's current world. The other path stops the
        /// private sound and clears its duration. Before any PlayBGM, isBaseSound is false and
        /// sound is null, so the call returns without doing anything.
        /// </summary>
        public void EndBGM() {
            if (true == isBaseSound) {
                //임시로 월드값읽어서 씬으로 넘김
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight
                    = Logic.Static.Entity.User.Property.World.Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

                NBase.NObject.Static.Instance.SceneSound.PlayBGM(worldFlyweight.BgmAssetFlyweight);

            } else {
                if (null == sound) {
                    return;
                }
                soundDurationTime = 0f;
                sound.Stop();
            }
        }

        /// <summary>
        /// Stops the private sound once Time.time reaches StartTime plus soundDurationTime. With
        /// the default duration of 0, it stops on the first LateUpdate at or after StartTime.
        /// </summary>
        void LateUpdate() {
            if (null == sound) {
                return;
            }
            if (true == sound.IsStop) {
                return;
            }
            if (Time.time < (sound.StartTime + soundDurationTime)) {
                return;
            }
            sound.Stop();
        }

        /// <summary>
        /// Returns false for a null go, for a go with no EzPackedSprite, or in the preview modes
        /// when the shop or store is absent. Returns true once the particle is fully set up.
        /// </summary>
        public bool AddAnimation(GameObject go) {
            if (null == go) {
                return false;
            }

            GameObject animRoot = null;

            // Unknown directions fall back to the top root.
            switch (itemFlyweight.WeatherEffect.Direction) {
                case BinaryWeatherEffect.EDirection.Top:
                    animRoot = AnimTop;
                    break;
                case BinaryWeatherEffect.EDirection.Bottom:
                    animRoot = AnimBottom;
                    break;
                case BinaryWeatherEffect.EDirection.Left:
                    animRoot = AnimLeft;

                    break;
                case BinaryWeatherEffect.EDirection.Right:
                    animRoot = AnimRight;

                    break;
                default:
                    animRoot = AnimTop;
                    break;
            }

            Transform tRoot = animRoot.transform;

            // Reads the child at the current index, then advances it. With three children,
            // successive calls use 0, 1, 2, 0.
            Transform animForce = tRoot.GetChild(animTypeIndex++);

            Animation anim = animForce.GetComponent<Animation>();

            if (animRoot.transform.childCount <= animTypeIndex) {
                animTypeIndex = 0;
            }


            // Only the clone is changed and parented from here on; the template stays under its
            // root.
            GameObject newObject = Object.Instantiate(anim.gameObject) as GameObject;

            // Field particles render on the Default layer; shop and store previews render on
            // UIMain.
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Field) {
                newObject.layer = NGameObject.NObject.NField.Layer.Default;
            }

            else if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview
                || ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store) {
                newObject.layer = NGameObject.NObject.NField.Layer.UIMain;
            }

            EzPackedSprite ezSprite = go.GetComponentInChildren<EzPackedSprite>();
            if (null == ezSprite) {
                return false;
            }

            float xValue = 0;
            float yValue = 0;

            // On the field the sprite is offset by the player character's local position, and
            // WeatherCollider is attached.
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Field) {    //필드에뿌릴때

                var character = NGameObject.NObject.Static.Instance.Field.PC;


                xValue = character.transform.localPosition.x;
                yValue = character.transform.localPosition.y;

                ezSprite.transform.localPosition = new Vector3(ezSprite.transform.localPosition.x + xValue, ezSprite.transform.localPosition.y + yValue, 0);

                ezSprite.gameObject.AddComponent<WeatherCollider>();
            } else if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview) {    //크리스탈샵에 뿌릴때
                var field = NGameObject.NObject.Static.Instance.Field;

                // With no crystal shop open, only z is flattened to 0.
                if (null == field.CristalShop) {
                    ezSprite.transform.localPosition = new Vector3(ezSprite.transform.localPosition.x, ezSprite.transform.localPosition.y, 0);
                    ezSprite.gameObject.AddComponent<WeatherCristalShopPreviewCollider>();
                } else {
                    var panel = NGUITools.FindInParents<UIPanel>(field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint);

                    // Wraps into half the panel's view size, keeping the sign because C# % takes
                    // the dividend's sign. With a view width of 1000, x = 700 gives 200 and x =
                    // -700 gives -200.
                    xValue = ezSprite.transform.localPosition.x % (panel.GetViewSize().x / 2);
                    yValue = ezSprite.transform.localPosition.y % (panel.GetViewSize().y / 2);

                    ezSprite.transform.localPosition = new Vector3(xValue, yValue, 0);
                    ezSprite.gameObject.AddComponent<WeatherCristalShopPreviewCollider>();
                }
            } else if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store) {
                var field = NGameObject.NObject.Static.Instance.Field;

                if (null == field.Store) {
                    ezSprite.transform.localPosition = new Vector3(ezSprite.transform.localPosition.x, ezSprite.transform.localPosition.y, 0);
                    ezSprite.gameObject.AddComponent<WeatherCristalShopPreviewCollider>();

                } else {
                    var store = field.Store.Control;

                    var catalog = store.Catalog.GetCatalog(NStore.Catalog.CatalogType.Preview);

                    var preview = catalog as NControl.NStore.NCatalog.Preview;

                    var viewBox = preview.ViewBox;

                    var panel = NGUITools.FindInParents<UIPanel>(viewBox.WeatherEffect.AttachPoint);

                    xValue = ezSprite.transform.localPosition.x % (panel.GetViewSize().x / 2);
                    yValue = ezSprite.transform.localPosition.y % (panel.GetViewSize().y / 2);

                    ezSprite.transform.localPosition = new Vector3(xValue, yValue, 0);
                    ezSprite.gameObject.AddComponent<WeatherCristalShopPreviewCollider>();
                }
            }


            // The trigger BoxCollider added below sits under this clone, and Unity needs a
            // Rigidbody for trigger events; with gravity off the particle does not fall.
            Rigidbody rigidbody = newObject.AddComponent<Rigidbody>();
            rigidbody.isKinematic = false;
            rigidbody.useGravity = false;

            // Builds the hierarchy go, then the clone, then the sprite.
            newObject.transform.parent = go.transform;
            ezSprite.transform.parent = newObject.transform;

            int itemSpeed = itemFlyweight.WeatherEffect.Speed;
            // itemMinRange is the exclusive upper bound and itemMaxRange the lower bound, floored
            // at 5. With speed 2, Range(15, 25) yields 15 to 24, giving 1.5 to 2.4. With speed 0,
            // Range(5, 5) yields 5, giving 0.5.
            int itemMinRange = itemSpeed * 10 + 5;
            int itemMaxRange = itemSpeed * 10 - 5;

            if (5 > itemMaxRange) {
                itemMaxRange = 5;
            }

            float resultSpeed = (float)Random.Range(itemMaxRange, itemMinRange);
            float resultSecondSpeed = resultSpeed / 10;

            Animation textureAnimation = newObject.GetComponent<Animation>();
            // The clip is looked up by the template clip's name, because the clone carries the
            // same clip.
            textureAnimation[anim.clip.name].speed = resultSecondSpeed;

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            int minSize = item.WeatherEffect.EffectMinSize;
            int maxSize = item.WeatherEffect.EffectMaxSize;

            // Both bounds are ints, so the max is exclusive. A range of 50 to 150 gives scales of
            // 0.5 to 1.49, and negative results are clamped to 0.
            float baseSize = Random.Range(minSize, maxSize);
            baseSize = baseSize / 100;

            if (0 >= baseSize) {
                baseSize = 0;
            }

            ezSprite.gameObject.transform.localScale = new Vector3(baseSize, baseSize, 1);


            var collider = ezSprite.gameObject.AddComponent<BoxCollider>();
            collider.isTrigger = true;

            // Sizes the trigger to the sprite's width and height.
            collider.size = new Vector2(ezSprite.width, ezSprite.height);

            bool isRotation = itemFlyweight.WeatherEffect.IsRotation;

            if (true == isRotation) {
                // Range(1, 3) yields 1 or 2, so roughly half the particles spin when rotation is
                // enabled, each with a full turn every 1, 2 or 3 seconds.
                int isCreateTween = Random.Range(1, 3);
                if (2 != isCreateTween) {
                    TweenRotation tweenRotation = ezSprite.gameObject.AddComponent<TweenRotation>();

                    tweenRotation.duration = Random.Range(1, 4);
                    tweenRotation.to = new Vector3(0, 0, 359);
                    tweenRotation.style = UITweener.Style.Loop;
                }
            }

            ezSprite.name = "WeatherEffectHelper";

            newObject.SetActive(true);

            AnimUpdate animUpdate = ezSprite.gameObject.AddComponent<AnimUpdate>();
            animUpdate.Initialize(endTick);
            int animIndex = Random.Range(0, ezSprite.textureAnimations.Length - 1);

            // With 4 texture animations, successive particles get "0", "1", "2", "3", then "0"
            // again.
            animUpdate.anim = (asset++).ToString();
            if (ezSprite.textureAnimations.Length <= asset) {
                asset = 0;
            }

            // Preview modes reset the clone and holder to unit scale and tie the sprite's render
            // queue to the preview background.
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview) {
                newObject.gameObject.transform.localScale = Vector3.one;

                go.transform.localScale = Vector3.one;

                var field= NGameObject.NObject.Static.Instance.Field;
                // The particle is already built and parented when this returns false.
                if (null == field.CristalShop) {
                    return false;
                }

                var observer = ezSprite.gameObject.AddComponent<RenderQueueObserver>();
                observer.Observe(field.CristalShop.Control.Cart.Preview.backgroundSprite, 3);
            } else if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store) {
                newObject.gameObject.transform.localScale = Vector3.one;

                go.transform.localScale = Vector3.one;

                var field = NGameObject.NObject.Static.Instance.Field;

                if (null == field.Store) {
                    return false;
                }

                var store = field.Store.Control;

                var catalog = store.Catalog.GetCatalog(NStore.Catalog.CatalogType.Preview);

                var preview = catalog as NControl.NStore.NCatalog.Preview;

                var viewBox = preview.ViewBox;

                var observer = ezSprite.gameObject.AddComponent<RenderQueueObserver>();
                observer.Observe(viewBox.backgroundSprite, 3);

            }
            return true;
        }

      

        /// <summary>
        /// Compares the sprite's position, offset by the first Animation found under go, with the
        /// bounds. Returns early if ColliderRoot has no BoxCollider, go has no Animation, or sprite
        /// is null.
        /// </summary>
        public void CheckPosition(GameObject go, EzPackedSprite sprite) {
            var field = NGameObject.NObject.Static.Instance.Field;

            var collider = ColliderRoot.GetComponentInChildren<BoxCollider>();

            if (null == collider) {
                return;
            }

            var character = go.GetComponentInChildren<Animation>();
            if (null == character) {
                return;
            }
            if (null == sprite) {
                return;
            }

            var cXValue = character.transform.localPosition.x;
            var cYValue = character.transform.localPosition.y;

            var sXValue = sprite.transform.localPosition.x + cXValue;
            var sYValue = sprite.transform.localPosition.y + cYValue;


            // Default bounds run from the origin to the collider size. The field uses the camera's
            // screen corners in world space, and the other modes choose their bounds by whether
            // the crystal shop exists rather than by ShowType.
            Vector3 min = new Vector3(0, 0);
            Vector3 max = new Vector3(collider.size.x, collider.size.y);
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Field) {
                var worldCamera = NGameObject.NObject.Static.Instance.Field.Camera.GameCamera;
                min = worldCamera.ScreenToWorldPoint(new Vector3(0, 0));
                max = worldCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
            } else if(null==field.CristalShop) {
                max = new Vector3(sprite.transform.localPosition.x, sprite.transform.localPosition.y, 0);
            } else {
                var panel = NGUITools.FindInParents<UIPanel>(field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint);

                cXValue = sprite.transform.localPosition.x % (panel.GetViewSize().x / 2);
                cYValue = sprite.transform.localPosition.y % (panel.GetViewSize().y / 2);


                max = new Vector3(cXValue, cYValue, 0);
            }

            Vector3 relocation = sprite.transform.localPosition;


            // Each axis is checked in turn, and an out-of-range axis is replaced by a value 20
            // units past a bound. The tests use the offset position, while relocation starts from
            // the raw local position.
            if (sXValue > max.x) {
                relocation = new Vector3(max.x + 20, relocation.y, relocation.z);
            }
            if (sXValue < min.x) {
                relocation = new Vector3(min.x - 20, relocation.y, relocation.z);
            }
            if (sYValue > max.y) {
                relocation = new Vector3(relocation.x, max.y + 20, relocation.z);
            }
            if (sYValue < min.y) {
                relocation = new Vector3(relocation.x, max.y - 20, relocation.z);
            }

            // In the crystal shop preview, x wraps into half the view width and y is pinned to the
            // positive half view height. A 600-high view gives y = 300.
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview && null != field.CristalShop) {
                var panel = NGUITools.FindInParents<UIPanel>(field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint);

                float xResult = relocation.x % (panel.GetViewSize().x / 2);


                float yResult = panel.GetViewSize().y / 2;

                if (0 > yResult) {
                    yResult = yResult * (-1);
                }

                relocation = new Vector3(xResult, yResult, 0);
            }

            // Same wrapping and top pinning for the store's preview view box.
            if (ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store && null != field.Store) {
                var store = field.Store.Control;

                var catalog = store.Catalog.GetCatalog(NStore.Catalog.CatalogType.Preview);

                var preview = catalog as NControl.NStore.NCatalog.Preview;

                var viewBox = preview.ViewBox;

                var panel = NGUITools.FindInParents<UIPanel>(viewBox.WeatherEffect.AttachPoint);

                float xResult = relocation.x % (panel.GetViewSize().x / 2);


                float yResult = panel.GetViewSize().y / 2;

                if (0 > yResult) {
                    yResult = yResult * (-1);
                }

                relocation = new Vector3(xResult, yResult, 0);
            }

            sprite.transform.localPosition = relocation;
        }
    }
}
