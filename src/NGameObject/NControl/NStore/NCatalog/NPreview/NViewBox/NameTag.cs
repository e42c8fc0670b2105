/*
 * Builds and shows the name tags above the dummy character in the store's preview box.
 * InsertNameTag creates a hidden tag for a title or name-plate item and stores it in the NameTags
 * array slot for its category. DrawNameTags then parents each stored tag to the character, brings
 * it forward on z and shows it. When a slot is empty, it copies the tag the field PC already
 * wears, so the preview falls back to the player's current look. RemoveNameTag and
 * RemoveNameTagAll terminate tags and null their slots, so each category holds at most one live
 * tag.
 */
using UnityEngine;

using ItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
    public class NameTag
    {
        public bool Preview = false;

        // Character NameTag
        public NGameObject.NObject.NField.NHud.NameTag[] NameTags = new NGameObject.NObject.NField.NHud.NameTag[NGameObject.NObject.NField.NameTagCategory.Count];

        /// <summary>
        /// Runs RemoveNameTagAll through Init. On the freshly allocated array both slots are still
        /// null, so nothing is terminated here.
        /// </summary>
        public NameTag()
        {
            Init();
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Init()
        {
            RemoveNameTagAll();
        }

        //--------------------------------------------------------------------------------------
        // NameTag
        //--------------------------------------------------------------------------------------
        public void InsertNameTag(int nameTagCategory, ItemFlyweight itemFlyweight, GameObject parent)
        {
            // Walks from the field store control to the preview catalog's ViewBox to get the PC
            // attach point sprite, which both branches pass to InitializeForUIMain. The preview
            // catalog must be a Preview instance, since the result of the as-cast is dereferenced
            // without a check.
            NGameObject.NControl.Store storeObjectControl = NGameObject.NObject.Static.Instance.Field.Store.Control;
            NGameObject.NControl.NStore.NCatalog.ICatalog viewBoxControl = storeObjectControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
            NGameObject.NControl.NStore.NCatalog.Preview preview = viewBoxControl as NGameObject.NControl.NStore.NCatalog.Preview;
            NGameObject.NControl.NStore.NCatalog.NPreview.ViewBox viewBox = preview.ViewBox;
            UISprite pcAttachPointSprite = viewBox.PCAttachPoint;

            // 용호 존호
            if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.Title)
            {
                // 새로 생성
                if (NameTags[nameTagCategory] != null)
                {
                    // An existing title tag is terminated before it is replaced, so inserting
                    // twice in a row leaves only the newest tag alive.
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }

                // The title text is the language message found through the client-side pair's
                // Language code. The visual style comes from the item's Title.NameTag flyweight.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(itemClientFlyweight.Language);
                ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight itemTitleNameTagClientFlyweight = itemClientFlyweight.Title.NameTag;
                NameTags[nameTagCategory] = new NGameObject.NObject.NField.NHud.NameTag();
                // The title uses an offset argument of 100 where the name plate uses -5, so the
                // two tags are built with different values for the same parameter.
                NameTags[nameTagCategory].InitializeForUIMain(itemTitleNameTagClientFlyweight.AssetFlyweight, parent,
                    languageFlyweight.Msg.Value, itemTitleNameTagClientFlyweight, 100, pcAttachPointSprite);
                // Created hidden; DrawNameTags reparents it to the character and activates it.
                NameTags[nameTagCategory].goRoot.SetActive(false);
            }
            // 네임 플레이트
            else if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.NamePlate)
            {
                // 새로 생성
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }

                // The name plate always shows the player's own character name. The item only
                // decides the style, through a name-tag table lookup by its code.
                string charName = Logic.Static.Entity.User.Property.Player.CharName;

                string nameplateXmlCode = itemFlyweight.NamePlate.NameTag.Code.Value;
                ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight itemTitleNameTagClientFlyweight = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode(nameplateXmlCode);

                NameTags[nameTagCategory] = new NGameObject.NObject.NField.NHud.NameTag();
                NameTags[nameTagCategory].InitializeForUIMain(itemTitleNameTagClientFlyweight.AssetFlyweight, parent,
                    charName, itemTitleNameTagClientFlyweight, -5, pcAttachPointSprite);
                NameTags[nameTagCategory].goRoot.SetActive(false);
            }
        }

        /// <summary>
        /// Terminates and clears the slot for Title or NamePlate. Any other category value does
        /// nothing, and so does an empty slot.
        /// </summary>
        public void RemoveNameTag(int nameTagCategory)
        {
            // 용호 존호
            if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.Title)
            {
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
            }
            // 네임 플레이트
            else if (nameTagCategory == NGameObject.NObject.NField.NameTagCategory.NamePlate)
            {
                if (NameTags[nameTagCategory] != null)
                {
                    NameTags[nameTagCategory].Terminate();
                    NameTags[nameTagCategory] = null;
                }
            }
        }

        /// <summary>
        /// Both slots are checked on their own, so this is safe to call when either slot, both or
        /// neither hold a tag; Init relies on that.
        /// </summary>
        public void RemoveNameTagAll()
        {
            // 용호 존호
            if (NameTags[NGameObject.NObject.NField.NameTagCategory.Title] != null)
            {
                NameTags[NGameObject.NObject.NField.NameTagCategory.Title].Terminate();
                NameTags[NGameObject.NObject.NField.NameTagCategory.Title] = null;
            }

            // 네임 플레이트
            if (NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate] != null)
            {
                NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate].Terminate();
                NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate] = null;
            }
        }

        /// <summary>
        /// Handles Title first, then NamePlate, with the same rule for each: a stored preview tag
        /// wins; otherwise a copy of the field PC's tag in that category is made. If neither
        /// exists, that category draws nothing.
        /// </summary>
        public void DrawNameTags(GameObject characterObject, UISprite attachSprite)
        {
            // 용호 존호
            {
                int nameTagIndex = NGameObject.NObject.NField.NameTagCategory.Title;
                NGameObject.NObject.NField.NHud.NameTag nameTag = NameTags[nameTagIndex];
                // The field PC's tag for the same category, used only as the fallback source when
                // no preview tag was inserted.
                NGameObject.NObject.NField.NHud.NameTag pcNameTag = NGameObject.NObject.Static.Instance.Field.PC.NameTags[nameTagIndex];
                if (nameTag != null)
                {
                    // 용호 Root 에 부착
                    nameTag.goRoot.transform.parent = characterObject.transform;
                    nameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Vector3 localPosition = nameTag.goRoot.transform.localPosition;
                    // Pushes the tag to z = -500 in the character's local space while keeping the
                    // x and y it already had.
                    localPosition.z = -500;
                    nameTag.goRoot.transform.localPosition = localPosition;
                    nameTag.goRoot.SetActive(true);
                    // Offset 1 ties every direct child of the tag root to the attach sprite passed
                    // in by the caller.
                    AttachRenderQueueObserver(nameTag.goRoot, attachSprite, 1);
                }
                else if(pcNameTag != null)
                {
                    Texture2D texture = pcNameTag.Atlas;
                    
                    // The copy is stored in NameTags, so later calls to DrawNameTags take the
                    // first branch and reuse it instead of building another.
                    NameTags[nameTagIndex] = new NGameObject.NObject.NField.NHud.NameTag();
                    NameTags[nameTagIndex].Initialize(texture, characterObject, pcNameTag.Name, NGameObject.NObject.NField.Layer.UIMain, pcNameTag.flyweight, 100);
                    nameTag = NameTags[nameTagIndex];

                    // 용호 Root 에 부착
                    nameTag.goRoot.transform.parent = characterObject.transform;
                    nameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Vector3 localPosition = nameTag.goRoot.transform.localPosition;
                    localPosition.z = -500;
                    nameTag.goRoot.transform.localPosition = localPosition;
                    nameTag.goRoot.SetActive(true);
                    AttachRenderQueueObserver(nameTag.goRoot, attachSprite, 1);
                }
            }

            // 네임 플레이트
            {
                // Same rule as the title block, except that a copied name plate is placed from the
                // PC tag's coordinates instead of being reparented here.
                int nameTagIndex = NGameObject.NObject.NField.NameTagCategory.NamePlate;
                NGameObject.NObject.NField.NHud.NameTag nameTag = NameTags[nameTagIndex];
                NGameObject.NObject.NField.NHud.NameTag pcNameTag = NGameObject.NObject.Static.Instance.Field.PC.NameTags[nameTagIndex];
                if (nameTag != null)
                {
                    // 새로 생성된 NameTag 을 Character 에 부착
                    nameTag.goRoot.transform.parent = characterObject.transform;
                    nameTag.goRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Vector3 localPosition = nameTag.goRoot.transform.localPosition;
                    localPosition.z = -500;
                    nameTag.goRoot.transform.localPosition = localPosition;
                    nameTag.goRoot.SetActive(true);
                    AttachRenderQueueObserver(nameTag.goRoot, attachSprite, 1);
                }
                else if (pcNameTag != null)
                {
                    Texture2D texture = pcNameTag.Atlas;
                    
                    // 새로 생성
                    NameTags[nameTagIndex] = new NGameObject.NObject.NField.NHud.NameTag();
                    // Rebuilt from the PC tag's atlas, name and flyweight with offset -5, matching
                    // what InsertNameTag uses for name plates.
                    NameTags[nameTagIndex].Initialize(texture, characterObject, pcNameTag.Name, NGameObject.NObject.NField.Layer.UIMain, pcNameTag.flyweight, -5);

                    // 새로 생성된 NameTag 을 Character 에 부착
                    GameObject gameObject = NameTags[nameTagIndex].goRoot;
                    gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    // Copies the PC name plate's local x and y and forces z to -500. Example: a PC
                    // tag at (0, 120, 0) gives (0, 120, -500).
                    gameObject.transform.localPosition = new Vector3(pcNameTag.goRoot.transform.localPosition.x,
                                                                      pcNameTag.goRoot.transform.localPosition.y,
                                                                      -500);

                    AttachRenderQueueObserver(gameObject, attachSprite, 1);
                }
            }
        }
        
        /// <summary>
        /// Only the root's direct children get an observer; the root itself and deeper descendants
        /// are not touched.
        /// </summary>
        private void AttachRenderQueueObserver(GameObject gameObject, UISprite attachSprite, int offSet)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Transform transform = gameObject.transform.GetChild(i);
                UIBase.NUtility.RenderQueueObserver renderQueueObserver = transform.GetComponent<UIBase.NUtility.RenderQueueObserver>();
                // An existing observer is reused and just given a new Observe call, so repeated
                // draws do not stack components on a child.
                if (null == renderQueueObserver)
                {
                    renderQueueObserver = transform.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
                }
                renderQueueObserver.Observe(attachSprite, offSet);
            }
        }
    }
}
