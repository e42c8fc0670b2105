
/*
 * Shows a preview chat balloon for a store item above the preview character. Insert gathers the
 * balloon asset, a fixed label text, the parent object and the preview's PC attach point into a
 * Context, then starts an asynchronous load. OnLoadSuccess receives that Context back through the
 * resource's Pair. It releases any previously loaded resource, fits the text into the first
 * balloon size larger than the text on both axes, and hooks the balloon pieces into render-queue
 * ordering relative to the attach point. Remove unloads the held resource.
 */
using NBase;
using NGameObject.NObject;
using NGameObject.NObject.NField.NHud;

using UIBase;
using UnityEngine;
using NGameObject.NObject.NField;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
	public class ChatBalloon
	{
        /// <summary>
        /// Carries the request data through the asynchronous load, since the callback only receives
        /// the loaded resource.
        /// </summary>
        public class Context
        {
            public string text;
            public ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight chatBalloonFly;
            public GameObject parent;

            public UISprite AttachPoint;
        }

        public NGameObject.NObject.NField.NHud.ChatBalloon CurrentChatBalloon;
        private NBase.NObject.Resource.GameObject Resource;

        public bool Preview = false;

		/// <summary>
		/// Remove does nothing here because Resource starts out null.
		/// </summary>
		public ChatBalloon()
		{
			Remove();
		}
		
		/// <summary>
		/// Requires the store's Preview catalog to be available and itemFlyweight.pair to hold a
		/// client item flyweight with a chat balloon. Overlapping Inserts each lead to their own
		/// OnLoadSuccess, and the resource that arrives last is the one kept.
		/// </summary>
		public void Insert(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, GameObject parent)
		{
            Store store = NObject.Static.Instance.Field.Store.Control;
            ICatalog catalog = store.Catalog.GetCatalog(Catalog.CatalogType.Preview);
            Preview preview = catalog as Preview;
            
            ViewBox viewBox = preview.ViewBox;
            UISprite PCAttachPoint = viewBox.PCAttachPoint;                     

            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight chatBalloonFly = clientItemFly.ChatBalloon.Code;
            Context context = new Context();
            context.text = "미리보기";
            context.parent = parent;
            context.chatBalloonFly = chatBalloonFly;
            context.AttachPoint = PCAttachPoint;

            NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                                                chatBalloonFly.AssetFlyweight,
                                                context,
                                                OnLoadSuccess,
                                                null,
                                                false,
                                                1000u,
                                                false);                        
		}

        private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
        {
            // Only one balloon resource is held: the previous one is unloaded before the new one
            // is stored.
            if (Resource != null)
            {                
                NBase.NProcess.NPerform.Resource.Unload(Resource);
                Resource = null;
            }

            NGameObject.NObject.NField.NHud.ChatBalloon chatBalloon = resource.Value.GetComponent<NGameObject.NObject.NField.NHud.ChatBalloon>();

            CurrentChatBalloon = chatBalloon;
            Resource = resource;


            Context context = resource.Pair as Context;

            GameObject text = NGameProcess.NField.NFunction.ChatBalloon.CreateText(context.text);
            
            MeshRenderer renderer = text.GetComponent<MeshRenderer>();
            float textSizeX = renderer.bounds.size.x;
            float textSizeY = renderer.bounds.size.y;


            // Every size variant is hidden first, so only the one picked below ends up active; if
            // none fits, all of them stay hidden.
            for (int i = 0; i < chatBalloon.listSize.Count; i++)
            {
                ChatBalloonContext textureSize = chatBalloon.listSize[i];

                textureSize.gameObject.SetActive(false);
            }


            // Picks the first entry, in listSize order, whose Size exceeds the text bounds on both
            // axes, so the order of the list decides which size wins.
            for (int i = 0; i < chatBalloon.listSize.Count; i++)
            {
                if (textSizeX < chatBalloon.listSize[i].Size.x && textSizeY < chatBalloon.listSize[i].Size.y)
                {                    
                    ChatBalloonContext textureSize = chatBalloon.listSize[i];
                    GameObject parentBalloon = textureSize.gameObject;

                    text.transform.parent = parentBalloon.transform;
                    TextMesh textMesh = text.GetComponent<TextMesh>();
                    // Balloon color channels are stored as 0–255 and converted to Unity's 0–1
                    // range; for example, R 255 gives 1.0 and 128 gives about 0.5.
                    textMesh.color = new Color(context.chatBalloonFly.R.Value / 255.0f, context.chatBalloonFly.G.Value / 255.0f, context.chatBalloonFly.B.Value / 255.0f);
                    
                    parentBalloon.SetActive(true);

                    Vector3 textLocalPos = text.transform.localPosition;
                    // Centers the text horizontally on TextPosition and lifts it by half its
                    // height, rounded to whole units. Example: TextPosition (0, 10) with a 40 by
                    // 12 text gives x = -20 and y = 16.
                    textLocalPos.x = Mathf.Round(textureSize.TextPosition.x - textSizeX * 0.5f);
                    textLocalPos.y = Mathf.Round(textureSize.TextPosition.y + textSizeY * 0.5f);
                    textLocalPos.z = -0.1f;
                    text.transform.localPosition = textLocalPos;

                    chatBalloon.transform.parent = context.parent.transform;
                    // Shifts the chosen size left by half its width minus 20 and up by its height
                    // plus 50; a 200 by 60 texture lands at (-80, 110, -1).
                    parentBalloon.transform.localPosition = new Vector3(textureSize.TextureWidth * -0.5f + 20.0f, textureSize.TextureHeight + 50.0f, -1.0f);

                    // The layer change and the position and scale reset come after reparenting, so
                    // the balloon sits at the parent's origin at unit scale on the UIMain layer.
                    NObject.NField.Layer.ChangeLayersRecursively(chatBalloon.transform, Layer.UIMain);
                    chatBalloon.transform.localPosition = Vector3.zero;
                    chatBalloon.transform.localScale = Vector3.one;

                    for(int j = 0; j < parentBalloon.transform.childCount; j++)
                    {
                        Transform trans = parentBalloon.transform.GetChild(j);

                        UIBase.NUtility.RenderQueueObserver renderQueueObserver = trans.GetComponent<UIBase.NUtility.RenderQueueObserver>();
                        if (null == renderQueueObserver)
                        {
                            renderQueueObserver = trans.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
                        }


                        // Children named Tail or Text get 3, and everything else, Head included,
                        // gets 2, so tail and text take the higher number relative to the attach
                        // point.
                        int targetNumber = 2;
                        if (trans.name.Equals("Head"))
                        {
                            targetNumber = 2;
                        }
                        else if (trans.name.Equals("Tail"))
                        {
                            targetNumber = 3;
                        }
                        else if (trans.name.Equals("Text"))
                        {
                            targetNumber = 3;                            
                        }


                        renderQueueObserver.Observe(context.AttachPoint, targetNumber);
                    }
                              
                    break;
                }
            }
        }

        /// <summary>
        /// A no-op when nothing is loaded; CurrentChatBalloon is left as it was.
        /// </summary>
        public void Remove()
        {
            if (null == Resource)
            {
                return;
            }

            NBase.NProcess.NPerform.Resource.Unload(Resource);
            Resource = null;
        }
    }
}
