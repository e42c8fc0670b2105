/*
 * Manages two preview name tags, the title and the name plate, for the character in the shop cart.
 * NameTags has one slot per NameTagCategory. InsertNameTag builds a tag from a cart item into its
 * slot and leaves it hidden. DrawNameTags then attaches each filled slot to the character object,
 * sets z to -500 and shows it; when a slot is empty, it copies the player's current field tag for
 * that slot. The remove methods terminate tags and clear their slots, and each drawn tag's
 * children get render-queue observers tied to the attach sprite.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NHud;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject.NField;
using NGameObject.NObject.NCreature;
using ClientLogic.Table.NFlyweight;
using static Logic.Static;
using UIBase.NUtility;



namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
	public class NameTag
	{
		public NameTag()
		{
            Init(); 
		}

		/// <summary>
		/// Indexed by NameTagCategory values; only the Title and NamePlate slots are read or
		/// written here.
		/// </summary>
		public NGameObject.NObject.NField.NHud.NameTag[] NameTags = new NGameObject.NObject.NField.NHud.NameTag[NGameObject.NObject.NField.NameTagCategory.Count];
		
		public bool Preview = false;


		
        //===============================================================
        public void Init()
		{
			// A new array holds only nulls, so at construction this does nothing; later calls
			// terminate and clear both slots.
			RemoveNameTagAll();
		}

		//---------------------------------------------------------------
		public void InsertNameTag(int nameTagCategory, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, GameObject parent)
		{
			CristalShop shopPanel = NObject.Static.Instance.Field.CristalShop.Control;
			Preview preview = shopPanel.Cart.Preview;
			// The preview's character attach sprite, passed on to each tag built below.
			UISprite nameTagSprite = preview.PCAttachPoint;
			
            // Categories other than Title and NamePlate are ignored.
            if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.Title)
			{
                // Create된 nametag 제거
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
                // Title items go through their pair to the client flyweight. The tag text comes
                // from the language entry it names, and the visuals come from its title name tag.
                var equipFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				var langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(equipFlyweight.Language);
				var titleFlyweight = equipFlyweight.Title.NameTag;

                // Nametag생성
				NameTags[nameTagCategory] = new NGameObject.NObject.NField.NHud.NameTag();
				NameTags[nameTagCategory].InitializeForUIMain(titleFlyweight.AssetFlyweight, parent, langFlyweight.Msg.Value , titleFlyweight, 100.0f, nameTagSprite);
                // Built hidden; DrawNameTags shows it after attaching it to the character.
                NameTags[nameTagCategory].goRoot.SetActive(false);
            }
			else if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.NamePlate)
            {
                // Create된 nametag 제거
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
                // PC닉네임
                string charName = Entity.User.Property.Player.CharName;
				
				var nameTagCode = itemFlyweight.NamePlate.NameTag.Code.Value;
				var nameTagFlyweight = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode(nameTagCode);
				
				// Nametag생성
				NameTags[nameTagCategory] = new NGameObject.NObject.NField.NHud.NameTag();
				NameTags[nameTagCategory].InitializeForUIMain(nameTagFlyweight.AssetFlyweight, parent, charName, nameTagFlyweight, -5.0f, nameTagSprite);
				NameTags[nameTagCategory].goRoot.SetActive(false);
			}
		}
		
		
		
		
		//---------------------------------------------------------------
		public void RemoveNameTag(int nameTagCategory)
		{
			// Only Title and NamePlate are handled; any other category leaves the array unchanged.
			if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.Title)
            {
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
            }
			else if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.NamePlate)
            {
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
            }
		}
		
		
		
		//---------------------------------------------------------------
		public void RemoveNameTagAll()
		{
			if (NameTags[NGameObject.NObject.NField.NameTagCategory.Title] != null)
			{
				NameTags[NGameObject.NObject.NField.NameTagCategory.Title].Terminate();
				NameTags[NGameObject.NObject.NField.NameTagCategory.Title] = null;
			}
			
			if (NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate] != null)
			{
				NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate].Terminate();
				NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate] = null;
			}
		}
		
		
		
		//---------------------------------------------------------------
		public void DrawNameTags(GameObject characterObject, UISprite attachSprite)
		{
			//--------------------------------------------
			// nametag
			int titleSlot = NGameObject.NObject.NField.NameTagCategory.Title;
			NGameObject.NObject.NField.NHud.NameTag nameTag = NameTags[titleSlot];
            NGameObject.NObject.NField.NHud.NameTag getPcNameTag = NGameObject.NObject.Static.Instance.Field.PC.NameTags[titleSlot];
			
			// A tag inserted from the cart takes priority. Otherwise the player's current field
			// title tag, if present, is copied so the preview still shows one.
			if (nameTag != null)
			{
				// Setting parent this way keeps world position, so the local scale is then reset
				// to 1 and z set to -500, leaving x and y as the reparent left them.
				nameTag.goRoot.transform.parent = characterObject.transform;
				nameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				Vector3 tempPos = nameTag.goRoot.transform.localPosition;
				tempPos.z = -500.0f; // player mesh보다 무조건 위에 보이게
				nameTag.goRoot.transform.localPosition = tempPos;
				nameTag.goRoot.SetActive(true);
				
				AttachRenderQueueObserver(nameTag.goRoot, attachSprite, 1);
			}
            else if (getPcNameTag != null)
			{
				var texture = getPcNameTag.Atlas;
                // The copy is stored in the slot, so later DrawNameTags calls take the first
                // branch and reuse it instead of copying again.
                NameTags[titleSlot] = new NGameObject.NObject.NField.NHud.NameTag();
                NameTags[titleSlot].Initialize(texture, characterObject, getPcNameTag.Name, NGameObject.NObject.NField.Layer.UIMain, getPcNameTag.flyweight, 100);
				nameTag = NameTags[titleSlot];
                nameTag.goRoot.transform.parent = characterObject.transform;
                nameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                Vector3 tempPos = nameTag.goRoot.transform.localPosition;
                tempPos.z = -500.0f; // player mesh보다 무조건 위에 보이게
                nameTag.goRoot.transform.localPosition = tempPos;
                nameTag.goRoot.SetActive(true); 

                AttachRenderQueueObserver(nameTag.goRoot, attachSprite, 1);
			}
            //--------------------------------------------
			// nameplate
			int nameTagSlot = NGameObject.NObject.NField.NameTagCategory.NamePlate;
			NGameObject.NObject.NField.NHud.NameTag dummyNameTag = NameTags[nameTagSlot];
            NGameObject.NObject.NField.NHud.NameTag getPcDummyNameTag = NGameObject.NObject.Static.Instance.Field.PC.NameTags[nameTagSlot];

            // Same choice for the name plate slot: a cart-inserted plate first, then a copy of the
            // player's field plate.
            if (dummyNameTag != null)
			{
				dummyNameTag.goRoot.transform.parent = characterObject.transform;
				dummyNameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				Vector3 tempPos = dummyNameTag.goRoot.transform.localPosition;
				tempPos.z = -500.0f; // player mesh보다 무조건 위에 보이게
				dummyNameTag.goRoot.transform.localPosition = tempPos;
				dummyNameTag.goRoot.SetActive(true);
				
				AttachRenderQueueObserver(dummyNameTag.goRoot, attachSprite, 1);
			
			}
            else if (getPcDummyNameTag != null)
			{
				// Unlike the title copy, this one gets its x and y from the player's field plate
				// and z set to -500, with no reparent or SetActive call here.
				var texture = getPcDummyNameTag.Atlas;
                NameTags[nameTagSlot] = new NGameObject.NObject.NField.NHud.NameTag();
                NameTags[nameTagSlot].Initialize(texture, characterObject, getPcDummyNameTag.Name, NGameObject.NObject.NField.Layer.UIMain, getPcDummyNameTag.flyweight, -5);
                var nametagObject = NameTags[nameTagSlot].goRoot;
                nametagObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                nametagObject.transform.localPosition = new Vector3(getPcDummyNameTag.goRoot.transform.localPosition.x, getPcDummyNameTag.goRoot.transform.localPosition.y, -500);

                AttachRenderQueueObserver( nametagObject, attachSprite, 1 );
            }
		}
		
		
		
		//---------------------------------------------------------------
		private void AttachRenderQueueObserver(GameObject gameObject, UISprite attachSprite, int offSet)
		{
			
			// Only direct children get an observer, and any observer already present is reused, so
			// repeated draws do not stack components; deeper descendants are not visited.
			for( int i = 0; i < gameObject.transform.childCount; ++i )
			{
				var el = gameObject.transform.GetChild(i);
				var renderQueueObserver = el.GetComponent<RenderQueueObserver>();
				if( null == renderQueueObserver )
				{
					renderQueueObserver = el.gameObject.AddComponent<RenderQueueObserver>();						
				}
				renderQueueObserver.Observe(attachSprite, offSet);
			}			
		}
	}
}
