/*
 * Wraps a field-agent character-effect manager for the shop cart preview. Init creates one
 * manager, initialises it and marks it as preview; SetCharacterEffectFly feeds it equipped items,
 * DrawDummyEffect binds it to a creature, and Update ticks it. Release tears it down and resets
 * both flags so a later Init builds a fresh one. While the manager is null, every other call does
 * nothing.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NAgent;
using NGameObject.NObject.NCreature;



namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
	public class CharacterEffect
	{
		public CharacterEffect()
		{
		}

		/// <summary>
		/// Makes repeated Init calls keep the current manager; only Release sets it back to false.
		/// </summary>
		private bool isInit = false;

		public bool Preview = false;

		public NGameObject.NObject.NField.NAgent.CharacterEffect CharacterEffectMgr
		{
			get;
			set;
		}



		//---------------------------------------------------------------
		public void Init()
		{
			if (isInit == true)
				return;
			isInit = true;
			// A manager assigned from outside before Init is kept and not replaced.
			if (CharacterEffectMgr == null)
			{
				CharacterEffectMgr = new NGameObject.NObject.NField.NAgent.CharacterEffect();
				CharacterEffectMgr.Init();
				CharacterEffectMgr.Preview = true;
			}
		}

		//---------------------------------------------------------------
		public void Release()
		{
			if (CharacterEffectMgr != null)
			{
				CharacterEffectMgr.Release();
				CharacterEffectMgr = null;
			}
			isInit = false;
			Preview = false;
		}

		//---------------------------------------------------------------
		public void SetCharacterEffectFly(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly)
		{
			if (CharacterEffectMgr != null)
			{
				CharacterEffectMgr.AddEquipItem(clientItemFly, true);
			}
		}

		//---------------------------------------------------------------
		public void DrawDummyEffect(NGameObject.NObject.Creature Creature)
		{
			if (Creature == null)
				return;

			if (CharacterEffectMgr != null)
			{
				CharacterEffectMgr.SetCreature(Creature);
			}
		}



		//===============================================================
		public void Update()
		{
			if (CharacterEffectMgr != null)
			{
				CharacterEffectMgr.Update();
			}
		}
	}
}
