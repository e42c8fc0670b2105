/*
 * Previews a damage skin by spawning a random damage number over the preview creature at a fixed
 * interval. TryInit resolves the skin from the item code, and Draw sets the target creature and
 * resets the timer. Update, called every frame, shows nothing until both are set, then alternates
 * critical and normal hits. Release clears the skin and the creature, so Update goes quiet again.
 */
using System;

using NGameObject;
using NGameObject.NObject;

using NGameObject.NObject.NField;

using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using NDamage.NXml;
using UIBase;

using ClientLogic.NDebug;

using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
	public class DamageSkin
	{
		private ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skinFlyweight = null;
        private Creature creature = null;
        private bool isCritical = false;
        private float nextDisplay = 0.0f;
        
		public DamageSkin()
		{
		}
        
        public void TryInit(BinaryFlyweight clientItemFly)
        {            
            // A null item leaves any previously resolved skin in place.
            if (clientItemFly == null)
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
        /// <summary>
        /// Only rebinds the target creature; the skin comes from TryInit, so both are needed before
        /// anything appears.
        /// </summary>
        public void Draw(Creature Creature)
        {
            creature = Creature;
            // Resetting nextDisplay to 0 makes the next Update display at once instead of waiting
            // out the remaining interval.
            nextDisplay = 0.0f;
        }
        
        /// <summary>
        /// Seconds between displays: the tester's PreviewInterval when a tester instance exists,
        /// otherwise 1 second.
        /// </summary>
        private float interval
        {
            get
            {
                if (null != DamageSkinTester.Inst)
                {
                    return DamageSkinTester.Inst.PreviewInterval;
                }
                
                return 1.0f;
            }
        }
        public void Update()
        {
            if (skinFlyweight == null || creature == null)
            {
                return;
            }
            if (Time.time < nextDisplay)
            {
                return;
            }
            // The next deadline is counted from the current time, not from the previous deadline,
            // so frame delays push later displays back rather than bunching them together.
            nextDisplay = Time.time + interval;            

            // isCritical starts false and Release does not reset it, so the very first display is
            // critical and the alternation carries over between previews.
            isCritical = !isCritical;

            // Action type AttackDamage.Critical maps to the "Critical" animation and AttackDamage.Normal
            // to "Normal". Any other value would leave animKey empty and the lookup would throw.
            byte actionType = isCritical ? Logic.NFeature.NResult.AttackDamage.Critical : Logic.NFeature.NResult.AttackDamage.Normal;
			
			string animKey = string.Empty;
			if( actionType == Logic.NFeature.NResult.AttackDamage.Normal ) animKey = "Normal"; else
			if( actionType == Logic.NFeature.NResult.AttackDamage.Critical ) animKey = "Critical"; 

			DamagedActor damagedActor = NGameObject.NObject.Static.Instance.Field.DamageFont.AnimationPackage.MonsterDamageInfo;
            NDamage.NXml.Animation anim = damagedActor.DicAnimation[ animKey ];
			
			Vector3 spawnPos = new Vector3( 0, 100, -20 );
			

			// Range with int arguments excludes the upper bound, so the shown values run from 1111
			// to 9998.
			int value = UnityEngine.Random.Range( 1111, 9999 );
			int layer = 0;
            UIWidget Panel = null;
            int depth = 1;
			{
                Store store = NGameObject.NObject.Static.Instance.Field.Store.Control;
                ICatalog catalog = store.Catalog.GetCatalog(Catalog.CatalogType.Preview);
                Preview preview = catalog as Preview;
                ViewBox viewBox = preview.ViewBox;
                Panel = viewBox.backgroundSprite;
                layer = Panel.gameObject.layer;
			}
			
			Logic.NFeature.IAgent owner = null;
			Logic.NFeature.IAgent opponetActor = null;

            NGameProcess.NField.NFunction.DamageFont2.Display( actionType, skinFlyweight, anim, isCritical, value, owner, opponetActor, creature.GameObject, spawnPos, 
                                Logic.Static.Entity.ServerTick, 1, true,  layer, Panel,  depth  );
		}
    }
}
