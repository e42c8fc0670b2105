/*
 * Keeps the crystal shop's data: the chosen main and sub tab, and TDrawData, the appearance set
 * used to draw a saved cart on a preview model. TDrawData stores equipped items in a dictionary
 * keyed by parts code, where a LongCoat takes the place of both Clothes and Pants, so
 * InsertSuitItem, RemoveSuitItem, IsExistParts and SearchSuitItem all apply that same overlap
 * rule. Body, face, hair and similar flyweights are plain slots, while name tags and the vehicle's
 * spawned GameObjects are owned here and are torn down through RemoveNameTag, RemoveNameTagAll or
 * VehicleData.Init rather than just dropped.
 */
using System.Collections.Generic;
using NGameObject.NObject.NField.NHud;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NCustomize;
using Logic.NTable.NFlyweight.NItem;
using UnityEngine;
using ClientItem=ClientLogic.Table.NFlyweight.NItem.Item;

namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CristalShop]
    /// </summary>
    public class CristalShop : AObjectControl
    {
        /// <summary>
        /// Starts null until a Select is assigned.
        /// </summary>
        public Select select;

        /// <summary>
        /// [생성자]
        /// </summary>
        public CristalShop()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CristalShop Control
        {
            get
            {
                // Null when the control is missing or of another type.
                return base.GetControl() as NGameObject.NControl.CristalShop;
            }
        }

        /// <summary>
        /// Plain pair of tab numbers; both start at 0 and are not checked against any range.
        /// </summary>
        public class Select
        {
            public Select()
            {
            }


            /// <summary>
            /// 메인 탭
            /// </summary>
            public int MainTab
            {
                get;
                set;
            }

            /// <summary>
            /// 서브 탭
            /// </summary>
            public int SubTab
            {
                get;
                set;
            }
        }

        /// <summary>
        ///     <br>[<b>NGameObject.NObject.NField.NControl.CristalShop.TDrawData</b>]</br>
        ///     <br>저장한 카트를 보여줄 때 사용되는 장착 정보 클래스</br>
        /// </summary>
        public class TDrawData
        {
            /// <summary>
            ///     <br>장착 정보 데이터 리스트(리스트로 넘겨주는 이유 : 같은 값이 2개 이상 들어갈 수 있다)</br>
            /// </summary>
            public class EquipDataList
            {
                /// <summary>
                ///     <br>장착 정보 데이터 리스트</br>
                /// </summary>
                public List<EquipData> DataList
                    = new List<EquipData>();
            }

            /// <summary>
            ///     <br>[<b>NGameObject.NObject.NField.NControl.CristalShop.TDrawData.EquipData</b>]</br>
            ///     <br>장착 정보 데이터</br>
            /// </summary>
            public class EquipData
            {
                /// <summary>
                ///     <br>카트 데이터 리스트 인덱스</br>
                /// </summary>
                public int CartDataListIndex;

                /// <summary>
                ///     <br>아이템플라이급</br>
                /// </summary>
                public Item.BinaryFlyweight ItemFlyweight = null;
            }

            /// <summary>
            ///     <br>장착 차량 정보 데이터</br>
            /// </summary>
            public class VehicleData
            {
                /// <summary>
                ///     <br>차량 아이템 클라이언트 정보 데이터 플라이</br>
                /// </summary>
                private ClientItem.BinaryFlyweight vehicleItemFly;

                /// <summary>
                ///     <br>부착 지점</br>
                /// </summary>
                private UISprite attachPoint;

                /// <summary>
                ///     <br>Vehicle 오브젝트 리스트</br>
                /// </summary>
                private List<GameObject> vehicleObjectList = new List<GameObject>();

                /// <summary>
                ///     <br>차량에 최초로 붙이는 인덱스</br>
                /// </summary>
                private int baseVehicleObjectIndex = -1;

                /// <summary>
                ///     <br>초기화</br>
                /// </summary>
                public VehicleData()
                {
                    this.vehicleObjectList.Clear();
                }

                /// <summary>
                ///     <br>차량 아이템 클라이언트 정보 데이터 플라이</br>
                /// </summary>
                public ClientItem.BinaryFlyweight VehicleItemFly
                {
                    // Read-only here; SetVehicleItemFly is the only setter, and Init sets it back
                    // to null.
                    get
                    {
                        return this.vehicleItemFly;
                    }
                }

                /// <summary>
                ///     <br>부착 지점</br>
                /// </summary>
                public UISprite AttachPoint
                {
                    // Set together with the vehicle flyweight by SetVehicleItemFly and cleared to
                    // null by Init.
                    get
                    {
                        return this.attachPoint;
                    }
                }

                /// <summary>
                ///     <br>차량에 최초로 붙이는 인덱스</br>
                /// </summary>
                public int BaseVehicleObjectIndex
                {
                    // Is -1 after construction and after every Init; any other value comes from
                    // callers through this property, with no range check.
                    get
                    {
                        return this.baseVehicleObjectIndex;
                    }

                    set
                    {
                        this.baseVehicleObjectIndex = value;
                    }
                }

                /// <summary>
                ///     <br>초기화</br>
                /// </summary>
                public void Init()
                {
                    // Resets every slot: both references go to null, all spawned vehicle objects
                    // are destroyed, and the base index returns to -1.
                    this.vehicleItemFly = null;

                    this.attachPoint = null;

                    // Destroying before dropping the references keeps the vehicle's GameObjects
                    // from staying in the scene with nothing pointing at them.
                    this.DeleteVehicleObjectList();

                    this.baseVehicleObjectIndex = -1;
                }

                /// <summary>
                ///     <br>Vehicle 오브젝트 리스트</br>
                /// </summary>
                public List<GameObject> VehicleObjectList
                {
                    // Returns the live list, so objects added or removed through it are the same
                    // ones DeleteVehicleObjectList later destroys.
                    get
                    {
                        return this.vehicleObjectList;
                    }
                }

                /// <summary>
                ///     <br>Vehicle 오브젝트 리스트</br>
                /// </summary>
                public void AddVehicleObject(GameObject vehicleObject)
                {
                    // No duplicate or null check; each added object becomes owned by this data and
                    // is destroyed on the next Init or SetVehicleItemFly.
                    this.vehicleObjectList.Add(vehicleObject);
                }

                /// <summary>
                ///     <br>Vehicle 오브젝트 리스트 삭제</br>
                /// </summary>
                public void DeleteVehicleObjectList()
                {
                    // Each listed object is handed to Unity's Object.Destroy, which removes it
                    // later in the frame rather than immediately.
                    foreach (GameObject vehicleObject in this.vehicleObjectList)
                    {
                        Object.Destroy(vehicleObject);
                    }

                    // Clearing afterwards drops the references so a second call does not destroy
                    // the same objects again.
                    this.vehicleObjectList.Clear();
                }

                /// <summary>
                ///     <br>차량 정보 데이터 플라이</br>
                /// </summary>
                public void SetVehicleItemFly(ClientItem.BinaryFlyweight clientItemFly, UISprite attachPoint)
                {
                    // Init runs first, so the previous vehicle's objects are destroyed and the
                    // base index is back to -1 before the new flyweight and attach point are
                    // stored.
                    this.Init();

                    this.vehicleItemFly = clientItemFly;

                    this.attachPoint = attachPoint;
                }
            }

            /// <summary>
            ///     <br>장착 정보 트리</br>
            ///     <para>키 : 장착 위치 코드</para>
            ///     <para>값 : 장착 정보 데이터</para>
            /// </summary>
            private Dictionary<string, EquipData> treeSuitItem
                = new Dictionary<string, EquipData>();

            /// <summary>
            ///     <br>장착 차량 정보 데이터</br>
            /// </summary>
            private VehicleData vehicleData = new VehicleData();

            /// <summary>
            /// One slot per name tag category, indexed by NameTagCategory values; only the Title
            /// and NamePlate slots are filled or cleared by the methods below, and an empty slot is
            /// null.
            /// </summary>
            public NameTag[] NameTags = new NameTag[NameTagCategory.Count];

            /// <summary>
            /// 직업
            /// </summary>
            public Job.Flyweight JobFlyweight
            {
                // This and the appearance flyweights below are plain slots with no checks, and
                // they start null.
                set;
                get;
            }

            /// <summary>
            /// 바디
            /// </summary>
            public Body.BinaryFlyweight BodyFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 귀
            /// </summary>
            public Ear.BinaryFlyweight EarFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 얼굴
            /// </summary>
            public Face.BinaryFlyweight FaceFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 머리
            /// </summary>
            public Hair.BinaryFlyweight HairFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 헤어 컬러
            /// </summary>
            public HairColor.Flyweight HairColorFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 눈 컬러
            /// </summary>
            public LensColor.Flyweight LensColorFlyweight
            {
                set;
                get;
            }

            /// <summary>
            /// 장착 정보 트리
            /// </summary>
            public Dictionary<string, EquipData> TreeSuitItem
            {
                get
                {
                    // Returns the live dictionary; adding or removing through it directly skips
                    // the LongCoat, Clothes and Pants overlap handling that InsertSuitItem and
                    // RemoveSuitItem apply.
                    return this.treeSuitItem;
                }
            }

            /// <summary>
            /// 펫
            /// </summary>
            public ClientItem.BinaryFlyweight PetItemFly
            {
                set;
                get;
            }

            /// <summary>
            /// 차량
            /// </summary>
            public VehicleData Vehicle
            {
                get
                {
                    // Always the same VehicleData created with this object; callers reset it
                    // through Init or SetVehicleItemFly instead of replacing it.
                    return this.vehicleData;
                }
            }

            /// <summary>
            ///     <br>네임택 추가</br>
            /// </summary>
            public void InsertNameTag(int nameTagCategory, Item.BinaryFlyweight itemFlyweight, GameObject parent)
            {
                // Only the Title and NamePlate categories are handled; any other category value
                // leaves the array untouched.
                if (nameTagCategory == NameTagCategory.Title)
                {
                    if (this.NameTags[nameTagCategory] != null)
                    {
                        // An existing title tag is terminated before the replacement is built, so
                        // at most one title tag exists at a time.
                        this.NameTags[nameTagCategory].Terminate();
                        this.NameTags[nameTagCategory] = null;
                    }

                    string code = itemFlyweight.NamePlate.NameTag.Code.Value;
                    // The item's pair must be a client item flyweight, and its language code and
                    // the plate's name tag code must both be found, since none of these lookups is
                    // checked for null.
                    ClientItem.BinaryFlyweight clientFly = itemFlyweight.pair as ClientItem.BinaryFlyweight;
                    ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFly =
                        ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(clientFly.Language);
                    ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight nameTagFly =
                        ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode(code);

                    this.NameTags[nameTagCategory] = new NameTag();
                    // A title shows the item's language message as its text and passes 100 as the
                    // last argument, where a name plate passes -5.
                    this.NameTags[nameTagCategory].Initialize(nameTagFly.AssetFlyweight, parent,
                        langFly.Msg.Value,
                        Layer.UIMain, nameTagFly, 100);

                    // New tags start with their root hidden.
                    this.NameTags[nameTagCategory].goRoot.SetActive(false);
                }
                else if (nameTagCategory == NameTagCategory.NamePlate)
                {
                    // The current tag's Name is carried over to the new plate; the first plate
                    // takes the character's name.
                    string name = this.NameTags[nameTagCategory] != null ? this.NameTags[nameTagCategory].Name : Logic.Static.Entity.User.Property.Player.CharName;
                    // The old plate is terminated only after its Name has been read above.
                    if (this.NameTags[nameTagCategory] != null)
                    {
                        this.NameTags[nameTagCategory].Terminate();
                        this.NameTags[nameTagCategory] = null;
                    }

                    // Only the name tag code is looked up here; unlike a title, the plate's text
                    // is the carried-over name, not an item language message.
                    string code = itemFlyweight.NamePlate.NameTag.Code.Value;
                    ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight nameTagFly =
                        ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode(code);

                    this.NameTags[nameTagCategory] = new NameTag();
                    // For example, replacing an existing plate keeps that plate's Name, while the
                    // very first plate shows the player's character name.
                    this.NameTags[nameTagCategory].Initialize(nameTagFly.AssetFlyweight, parent,
                        name,
                        Layer.UIMain, nameTagFly, -5);

                    this.NameTags[nameTagCategory].goRoot.SetActive(false);
                }
            }

            /// <summary>
            ///     <br>네임택 제거</br>
            /// </summary>
            public void RemoveNameTag(int nameTagCategory)
            {
                // Other categories are ignored, and an empty slot makes the call a no-op.
                if (nameTagCategory == NameTagCategory.Title)
                {
                    if (this.NameTags[nameTagCategory] != null)
                    {
                        this.NameTags[nameTagCategory].Terminate();
                        this.NameTags[nameTagCategory] = null;
                    }
                }
                else if (nameTagCategory == NameTagCategory.NamePlate)
                {
                    if (this.NameTags[nameTagCategory] != null)
                    {
                        this.NameTags[nameTagCategory].Terminate();
                        this.NameTags[nameTagCategory] = null;
                    }
                }
            }

            public void RemoveNameTagAll()
            {
                // Clears both the title and name plate slots; other slots of NameTags are not
                // touched.
                if (this.NameTags[NameTagCategory.Title] != null)
                {
                    this.NameTags[NameTagCategory.Title].Terminate();
                    this.NameTags[NameTagCategory.Title] = null;
                }

                if (this.NameTags[NameTagCategory.NamePlate] != null)
                {
                    this.NameTags[NameTagCategory.NamePlate].Terminate();
                    this.NameTags[NameTagCategory.NamePlate] = null;
                }
            }

            /// <summary>
            ///     <br>파츠가 존재하는지 확인</br>
            /// </summary>
            public bool IsExistParts(string partsCode)
            {
                // LongCoat counts as present when LongCoat, Clothes or Pants is stored, because a
                // long coat shares those slots; Clothes and Pants each count a long coat as well
                // as themselves. partsCode must not be null, since Equals is called on it.
                if (partsCode.Equals("LongCoat"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat")
                        || this.treeSuitItem.ContainsKey("Clothes")
                        || this.treeSuitItem.ContainsKey("Pants"))
                    {
                        return true;
                    }
                }
                else if (partsCode.Equals("Clothes"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat")
                        || this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        return true;
                    }
                }
                else if (partsCode.Equals("Pants"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat")
                        || this.treeSuitItem.ContainsKey("Pants"))
                    {
                        return true;
                    }
                }
                else
                {
                    if (this.treeSuitItem.ContainsKey(partsCode))
                    {
                        return true;
                    }
                }

                // Reached only when no stored key matched; Vehicle is reported present whatever
                // the dictionary holds.
                if (partsCode.Equals("Vehicle"))
                {
                    return true;
                }

                // For example, with only Pants stored, asking for LongCoat or Pants returns true,
                // while Clothes ends here with false.
                return false;
            }

            /// <summary>
            ///     <br>해당 파츠코드를 리스트에 가지고 있는 지 유무를 확인</br>
            /// </summary>
            public EquipDataList SearchSuitItem(string partsCode)
            {
                // A new list comes back on each call and stays empty when nothing matches, so
                // callers never get null.
                EquipDataList equipDataList = new EquipDataList();
                EquipData equipData = null;

                // LongCoat gathers every overlapping entry in the order LongCoat, Clothes, Pants,
                // so it can return up to three items.
                if (partsCode.Equals("LongCoat"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.TryGetValue("LongCoat", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }

                    if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.TryGetValue("Clothes", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }

                    if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.TryGetValue("Pants", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                }
                else if (partsCode.Equals("Clothes"))
                {
                    // Clothes and Pants return at most one entry, preferring a stored long coat
                    // over their own key; for example, with a long coat stored, asking for Pants
                    // returns the long coat's entry.
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.TryGetValue("LongCoat", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                    else if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.TryGetValue("Clothes", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                }
                else if (partsCode.Equals("Pants"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.TryGetValue("LongCoat", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                    else if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.TryGetValue("Pants", out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                }
                else
                {
                    // Other codes match only their own key.
                    if (this.treeSuitItem.ContainsKey(partsCode))
                    {
                        this.treeSuitItem.TryGetValue(partsCode, out equipData);
                        equipDataList.DataList.Add(equipData);
                    }
                }

                return equipDataList;
            }

            /// <summary>
            ///     <br>장착 정보 추가</br>
            /// </summary>
            public void InsertSuitItem(int cartDataListIndex, Item.BinaryFlyweight itemFlyweight)
            {
                // The item must carry Equip.Parts data; its parts code becomes the dictionary key.
                string partsCode = itemFlyweight.Equip.Parts.Code.Value;

                if (partsCode.Equals("LongCoat"))
                {
                    // A long coat replaces everything it covers: any stored LongCoat, Clothes and
                    // Pants entries are all removed.
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }

                    if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.Remove("Clothes");
                    }

                    if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.Remove("Pants");
                    }
                }
                else if (partsCode.Equals("Clothes"))
                {
                    // Clothes or Pants removes a stored long coat if there is one, otherwise its
                    // own old entry; for example, adding Pants while a long coat is stored removes
                    // the long coat and then stores the Pants entry.
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }
                    else if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.Remove("Clothes");
                    }
                }
                else if (partsCode.Equals("Pants"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }
                    else if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.Remove("Pants");
                    }
                }
                else
                {
                    if (this.treeSuitItem.ContainsKey(partsCode))
                    {
                        this.TreeSuitItem.Remove(partsCode);
                    }
                }

                // If an entry with the same key is still present the call stops without adding, so
                // Add below does not throw on a duplicate key.
                if (this.TreeSuitItem.ContainsKey(partsCode))
                {
                    return;
                }

                // Stores the cart list position and the item flyweight under the parts code.
                EquipData equipData = new EquipData();
                equipData.CartDataListIndex = cartDataListIndex;
                equipData.ItemFlyweight = itemFlyweight;
                this.TreeSuitItem.Add(partsCode, equipData);

                if (partsCode.Equals("Vehicle"))
                {
                    this.treeSuitItem.Remove("Vehicle");
                }
            }

            /// <summary>
            ///     <br>장착 정보 제거</br>
            /// </summary>
            public void RemoveSuitItem(Item.BinaryFlyweight itemFlyweight)
            {
                // Removal applies the same overlap rule as insertion but removes at most one entry
                // per call.
                string partsCode = itemFlyweight.Equip.Parts.Code.Value;

                if (partsCode.Equals("LongCoat"))
                {
                    // For a long coat only the first key found in the order LongCoat, Clothes,
                    // Pants is removed; for example, with Clothes and Pants both stored, one call
                    // removes just Clothes.
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }
                    else if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.Remove("Clothes");
                    }
                    else if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.Remove("Pants");
                    }
                }
                else if (partsCode.Equals("Clothes"))
                {
                    // Clothes and Pants remove a stored long coat in preference to their own
                    // entry.
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }
                    else if (this.treeSuitItem.ContainsKey("Clothes"))
                    {
                        this.treeSuitItem.Remove("Clothes");
                    }
                }
                else if (partsCode.Equals("Pants"))
                {
                    if (this.treeSuitItem.ContainsKey("LongCoat"))
                    {
                        this.treeSuitItem.Remove("LongCoat");
                    }
                    else if (this.treeSuitItem.ContainsKey("Pants"))
                    {
                        this.treeSuitItem.Remove("Pants");
                    }
                }
                else
                {
                    // Any other code removes its exact key, and a missing key leaves the
                    // dictionary as it is.
                    if (this.treeSuitItem.ContainsKey(partsCode))
                    {
                        this.TreeSuitItem.Remove(partsCode);
                    }
                }
            }
        }
    }
}
