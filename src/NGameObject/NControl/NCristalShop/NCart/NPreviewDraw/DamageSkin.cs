/*
 * Cycles sample damage numbers for a damage-skin item in the shop cart preview. TryInit looks up
 * the skin flyweight by the item's code, and Draw sets the creature to show the numbers over and
 * resets the timer. Update, called each frame, shows one sample per interval over that creature,
 * switching between critical and normal styles. Nothing is shown until both a skin and a creature
 * are set; Release clears both.
 */
using NGameObject.NObject;
using UnityEngine;
using NDamage.NXml;
using NGameProcess.NField.NFunction;
using Logic.NFeature;
using AttackDamage = Logic.NFeature.NResult.AttackDamage;

namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
    public class DamageSkin
    {
        private ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skinFlyweight = null;
        private Creature creature = null;
        private bool isCritical = false;
        /// <summary>
        /// Time.time at which the next sample may appear; 0 lets the first Update after Draw show
        /// one at once.
        /// </summary>
        private float nextDisplay = 0;

        /// <summary>
        /// Seconds between samples: the debug tester's PreviewInterval when a tester instance
        /// exists, otherwise 1.
        /// </summary>
        float interval
        {
            get
            {
                if (null != ClientLogic.NDebug.DamageSkinTester.Inst)
                {
                    return ClientLogic.NDebug.DamageSkinTester.Inst.PreviewInterval;
                }
                return 1;
            }
        }
        public DamageSkin()
        {

        }

        public void TryInit(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly)
        {
            if(null == clientItemFly)
            {
                return;
            }

            skinFlyweight = ClientLogic.Table.NFlyweight.NItem.DamageSkin.Static.Instance.Container.SearchCode(clientItemFly.Code);
        }
        public void Release()
        {
            skinFlyweight = null;
            creature = null;
        }

        public void Draw(Creature Creature)
        {
            creature = Creature;
            nextDisplay = 0;
        }

        public void Update()
        {
            if (null == skinFlyweight || null == creature)
            {
                return;
            }

            if (Time.time < nextDisplay)
            {
                return;
            }
            // With an interval of 1 and a sample shown at time 5.2, the next one is due at 6.2.
            nextDisplay = Time.time + interval;


            // Starting from false, the first sample is critical, the next normal, and so on. Draw
            // does not reset this flag.
            isCritical = !isCritical;

            byte displayCategory = isCritical ? AttackDamage.Critical : AttackDamage.Normal;
            string dfDisplayType = string.Empty;
            // Maps the category to the key used in the monster damage animation dictionary.
            if (displayCategory == AttackDamage.Normal)
            {
                dfDisplayType = "Normal";
            }
            else if (displayCategory == AttackDamage.Critical)
            {
                dfDisplayType = "Critical";
            }
            DamagedActor damagedActor = NObject.Static.Instance.Field.DamageFont.AnimationPackage.MonsterDamageInfo;
            NDamage.NXml.Animation animation = damagedActor.DicAnimation[dfDisplayType];
            Vector3 pos = new Vector3(0f, 100f, -20f);
            // Random damage value for the sample; the int overload of Range excludes its upper
            // bound, so values run from 1111 to 9998.
            int rand = UnityEngine.Random.Range(1111, 9999);
            int layerNum = 0;
            UIWidget uIWidget = null;
            int renderQueueOffset = 1;
            var field = NObject.Static.Instance.Field;
            // Walks down to the preview's background sprite and takes its layer. If any link is
            // missing, no sample is shown this time, but the timer has already moved on.
            if (null != field && null != field.CristalShop && null != field.CristalShop.Control && null != field.CristalShop.Control.Cart
            && null != field.CristalShop.Control.Cart.Preview && null != field.CristalShop.Control.Cart.Preview.backgroundSprite)
            {
                uIWidget = field.CristalShop.Control.Cart.Preview.backgroundSprite;
                layerNum = uIWidget.gameObject.layer;
            }
            if(null == uIWidget)
            {
                return;
            }
            // The preview has no real attacker or defender, so both are passed as null.
            IAgent defender = null;
            IAgent attacker = null;
            NGameProcess.NField.NFunction.DamageFont2.Display(
                    displayCategory
                    , skinFlyweight
                    , animation
                    , isCritical
                    , rand
                    , defender
                    , attacker
                    , creature.GameObject
                    , pos
                    , Logic.Static.Entity.ServerTick
                    , 1
                    , true
                    , layerNum
                    , uIWidget
                    , renderQueueOffset
            );
        }
    }
}
