/*
 * Builds a preview chat balloon for a cart item. Insert reads the item's balloon entry, packs the
 * text, colour source, parent and the preview's attach sprite into a Context, and starts an async
 * asset load. OnLoadSuccess gets that Context back through the resource's Pair and unloads any
 * balloon resource held before. It then picks the first size variant that fits the rendered text,
 * colours and places the text, reparents the balloon and ties render-queue observers to the attach
 * sprite. Remove unloads the held resource.
 */
using System;
using UnityEngine;
using NGameObject.NObject;
using NBase.NProcess.NPerform;
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NFunction;
using NGameObject.NObject.NField;
using UnityEngine;
using UIBase;
using UIBase.NUtility;



namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
	public class ChatBalloon
	{
		/// <summary>
		/// Per-request data handed to the async load as its pair object and read back in
		/// OnLoadSuccess.
		/// </summary>
		public class Context
		{
			public string text;
			public ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight chatBalloonFly;
			public UnityEngine.GameObject parent;
			public UISprite AttachPoint;
		}



		public ChatBalloon()
		{
			// Resource has no initializer, so at construction it is null and this call returns at
			// once.
			Remove();
		}
		public NGameObject.NObject.NField.NHud.ChatBalloon CurrentChatBalloon;
		private NBase.NObject.Resource.GameObject Resource;
		public bool Preview = false;



		//===============================================================
		public void Insert(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, UnityEngine.GameObject parent)
		{
			CristalShop shopPanel = NObject.Static.Instance.Field.CristalShop.Control;
			Preview preview = shopPanel.Cart.Preview;
			UISprite uiSprite = preview.PCAttachPoint;
			// An 'as' cast gives null when the pair is some other type.
			var equipFly = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			var chatBalloonFly = equipFly.ChatBalloon.Code;
			
			Context context = new Context();
			context.text = "미리보기";
			context.parent = parent;
			context.chatBalloonFly = chatBalloonFly;
			context.AttachPoint = uiSprite;
			NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
				  chatBalloonFly.AssetFlyweight
				, context
				, OnLoadSuccess
				, null
				, false
				);
		}
		//---------------------------------------------------------------
		private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
		{
			// Only one balloon resource is held at a time: each finished load unloads the previous
			// one before taking its place.
			if (Resource != null)
			{
				NBase.NProcess.NPerform.Resource.Unload(Resource); Resource = null;
			}

			var chatBalloon = resource.Value.GetComponent<NGameObject.NObject.NField.NHud.ChatBalloon>();
			CurrentChatBalloon = chatBalloon;
			Resource = resource;
			Context context = resource.Pair as Context;

			var go = NGameProcess.NField.NFunction.ChatBalloon.CreateText(context.text);
			var textMesh = go.GetComponent<MeshRenderer>();
			// Width and height of the rendered text; these two values choose the balloon variant
			// below.
			var textResorce0 = textMesh.bounds.size.x;
			var textResorce1 = textMesh.bounds.size.y;

			// Every variant is hidden first, so only the one chosen below becomes visible; if no
			// variant fits, all stay hidden.
			for (int i = 0; i < chatBalloon.listSize.Count; i++)
			{
				var size = chatBalloon.listSize[i];
				size.gameObject.SetActive(false);
			}

			for (int i = 0; i < chatBalloon.listSize.Count; i++)
			{
				// Takes the first variant in list order that is strictly larger than the text on
				// both axes; for text 80x20 and variants 60x30 then 120x30, the second is chosen.
				if (textResorce0 < chatBalloon.listSize[i].Size.x &&
					textResorce1 < chatBalloon.listSize[i].Size.y)
				{
					var li = chatBalloon.listSize[i];
					var main = li.gameObject;

					go.transform.parent = main.transform;
					var textComponent = go.GetComponent<TextMesh>();
					// Table colour channels run 0-255 and dividing by 255f maps them to Unity's
					// 0-1 range, so 255, 128, 0 becomes 1, about 0.5, 0.
					textComponent.color = new Color(context.chatBalloonFly.R.Value / 255f, 
						context.chatBalloonFly.G.Value / 255f, 
						context.chatBalloonFly.B.Value / 255f);
					main.SetActive(true);

					var pos  = go.transform.localPosition;
					// Centres the text on the variant's text anchor and rounds to whole units: a
					// width of 40 at anchor x 10 gives x = -10. The y value is raised by half the
					// text height.
					pos.x = Mathf.Round(li.TextPosition.x - textResorce0 * 0.5f);
					pos.y = Mathf.Round(li.TextPosition.y + textResorce1 * 0.5f);
					pos.z = - 0.1f;
					go.transform.localPosition = pos;
					chatBalloon.transform.parent = context.parent.transform;
					main.transform.localPosition = new Vector3(li.TextureWidth * -0.5f + 20f,li.TextureHeight + 50f, -1.0f);
					// Puts the whole balloon hierarchy on the UIMain layer.
					NGameObject.NObject.NField.Layer.ChangeLayersRecursively(chatBalloon.transform, NGameObject.NObject.NField.Layer.UIMain);
					chatBalloon.transform.localPosition = Vector3.zero;
					chatBalloon.transform.localScale = Vector3.one;

					// Each direct child of the chosen variant gets a RenderQueueObserver, reusing
					// one already present, tied to the attach sprite. Children named Head, Tail or
					// Text get their own offset; any other name gets the Base offset.
					for( int j = 0; j < main.transform.childCount; ++j )
					{
						var el = main.transform.GetChild(j);
						var renderQueueObserver = el.GetComponent<RenderQueueObserver>();
						if( null == renderQueueObserver )
						{
							renderQueueObserver = el.gameObject.AddComponent<RenderQueueObserver>();						
						}

						int offSet = (int)ChatBalloonOffSet.Base;
						if( el.name.Equals("Head") )
						{
							offSet = (int)ChatBalloonOffSet.Head;
						}
						else if( el.name.Equals("Tail") )
						{
							offSet = (int)ChatBalloonOffSet.Tail;
						}
						else if( el.name.Equals("Text") )
						{
							offSet = (int)ChatBalloonOffSet.Text;
						}

						renderQueueObserver.Observe(context.AttachPoint, offSet);
					}	

					
					// Stops after the first variant that fits, so a larger one later in the list
					// is never used.
					break;
				}
			}
		}

		//---------------------------------------------------------------
		public void Remove()
		{
			if (Resource == null)
				return;
			
			NBase.NProcess.NPerform.Resource.Unload(Resource);
			Resource = null;
		}

	}
}
