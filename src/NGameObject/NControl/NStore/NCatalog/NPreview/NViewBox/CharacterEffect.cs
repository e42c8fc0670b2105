/*
 * Wraps the field agent's character-effect manager for the store preview. Init creates the manager
 * once and flags it as a preview; SetCharacterEffectFly and DrawDummyEffect feed it an item and a
 * creature, and Update drives it each frame. Release drops the manager so a later Init can create
 * a fresh one. Every call other than Init does nothing while no manager exists.
 */
using Logic.NTable;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
	public class CharacterEffect
	{
        public bool Preview;
        public NObject.NField.NAgent.CharacterEffect CharacterEffectMgr { get; set; }

        private bool isInit = false;
        

        public CharacterEffect()
        {
        }

        /// <summary>
        /// The isInit flag makes repeated calls no-ops until Release. A manager assigned from
        /// outside beforehand is kept as is and is not flagged as preview here.
        /// </summary>
        public void Init()
        {
            if (isInit == true)
            {
                return;
            }
            isInit = true;

            if (CharacterEffectMgr == null)
            {
                CharacterEffectMgr = new NObject.NField.NAgent.CharacterEffect();
                CharacterEffectMgr.Init();
                CharacterEffectMgr.Preview = true;
            }
        }

        public void Release()
        {
			if (CharacterEffectMgr != null)
			{
				CharacterEffectMgr.Release();
				CharacterEffectMgr = null;
			}
            isInit = false;
            // Both flags are cleared, so the next Init starts over.
            this.Preview = false;
        }

        public void SetCharacterEffectFly(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly)
        {
            if (CharacterEffectMgr != null)
            {
                CharacterEffectMgr.AddEquipItem(clientItemFly, true);
            }
        }


        /// <summary>
        /// A null creature returns early, leaving the manager bound to whatever creature it already
        /// had.
        /// </summary>
        public void DrawDummyEffect(Creature Creature)
        {
            if (Creature == null)
            {
                return;
            }

            if (CharacterEffectMgr != null)
            {
                CharacterEffectMgr.SetCreature(Creature);
            }
        }

        public void Update()
        {
            if (CharacterEffectMgr != null)
            {
                CharacterEffectMgr.Update();
            }
        }
    }
}
