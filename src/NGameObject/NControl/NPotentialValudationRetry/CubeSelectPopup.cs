/*
 * Shows, for an equipment item, how many of each of three cube kinds the user holds and which
 * kinds can retry its potential. Initialize rebuilds the three slots from the inspector fields,
 * groups the bag's cube stacks by cube code and totals them per slot. It then checks each code
 * against the item's potential cost table for its current grade. Slots that are empty or not
 * allowed stay shadowed. Usable slots keep the needed count, the held count and the item chosen by
 * GetItemUsePriority.
 */
using System.Collections.Generic;
using static Logic.Static;
using UIBase.NComponent;
using UnityEngine;
using Item = Logic.NFeature.Item;

namespace NGameObject.NControl.NPotentialValudationRetry
{
    public class CubeSelectPopup : MonoBehaviour
    {
        public CUIButton CloseButton;

        public CUIButton Slot1Button;
        public CUIButton Slot2Button;
        public CUIButton Slot3Button;
        public CUIText Slot1Count;
        public CUIText Slot2Count;
        public CUIText Slot3Count;
        public GameObject Slot1Shadow;
        public GameObject Slot2Shadow;
        public GameObject Slot3Shadow;
        public CUISprite InputBlock;

        [HideInInspector]
        public List<Slot> listSlot = new List<Slot>();

        [HideInInspector]
        public class Slot
        {
            public CUIButton Button;
            public CUIText CountText;
            public GameObject Shadow;
            public int NeedCount;
            public int StackCount;
            public ulong CubeHandle;
            public Item cubeItem;
            public string cubeName;
        }
        
        /// <summary>
        /// Clears and re-adds the three slots on each call, so earlier slot data is dropped. A slot
        /// that ends up unusable keeps default counts and a null cubeItem.
        /// </summary>
        public void Initialize(Item item )
        {
            listSlot.Clear();
            
            var slot = new Slot();
            slot.Button = Slot1Button;
            slot.CountText = Slot1Count;
            slot.Shadow = Slot1Shadow;
            listSlot.Add(slot);

            slot = new Slot();
            slot.Button = Slot2Button;
            slot.CountText = Slot2Count;
            slot.Shadow = Slot2Shadow;
            listSlot.Add(slot);

            slot = new Slot();
            slot.Button = Slot3Button;
            slot.CountText = Slot3Count;
            slot.Shadow = Slot3Shadow;
            listSlot.Add(slot);

            // 큐브갯수 구함.
            var sortTree = new SortedDictionary<int, List<Logic.NFeature.NProperty.Bag.Sort>>();
            // Bag entries whose flyweight has no cube part are skipped; the rest are grouped by
            // cube code in a sorted dictionary.
            foreach (var sortPair in Entity.User.Bag.SortTree)
            {
                var flyweight = sortPair.Key;
                if (flyweight.Cube.Null)
                {
                    continue;
                }

                ushort code = flyweight.Cube.Code.Index;

                var logicSort = sortPair.Value;

                // 큐브 타입별로 모으기.
                if (sortTree.ContainsKey(code) == false)
                {
                    var sortList = new List<Logic.NFeature.NProperty.Bag.Sort>();
                    sortList.Add(logicSort);
                    sortTree.Add(code, sortList);
                }
                else
                {
                    var sortList = sortTree[code];
                    sortList.Add(logicSort);
                }
            }

            for(var i = 0; i < listSlot.Count; ++i )
            {
                var slotData = listSlot[i];
                // Slot i stands for cube code i + 1: Slot1 is code 1, Slot2 is code 2 and Slot3 is
                // code 3.
                var index = (ushort)( i + 1 );

                // 인벤토리에 큐브아이템 없는경우. ( sortTree에서 0개 인것은 빼고 잡히므로, 갯수로 체크 안함. )
                if ( sortTree.ContainsKey(index) == false)
                {
                    slotData.CountText.SetText("0");
                    slotData.Shadow.gameObject.SetActive(true);
                    continue;
                }

                var datas = sortTree[index];

                // Example: two stacks of code 2 holding 3 and 4 give Slot2 a count of 7.
                int stackCount = 0;
                foreach (var logicSort in datas)
                {
                    stackCount += logicSort.StackCount;
                }

                // 인벤토리에 큐브아이템 개수 0개인 경우.
                if (stackCount <= 0)
                {
                    slotData.CountText.SetText("0");
                    slotData.Shadow.gameObject.SetActive(true);
                    continue;
                }

                // 가능큐브만 추림.
                var cubeItem = GetItemUsePriority(datas);

                bool useable = false;
                int needCount = 0;
                // The cost entry for the item's current potential grade lists the allowed cubes.
                // The first entry whose cube code equals this slot's code makes it usable and
                // gives the needed count.
                var needGrade = item.Equip.GetPotentialGrade();
                var flyweight = item.Base.Flyweight;
                var info = flyweight.Equip.Potential.CostRef.InfoTree[needGrade];
                foreach (var costCube in info.Cube )
                {
                    if ( index == costCube.CodeRef.Cube.Code.Index )
                    {
                        useable = true;
                        needCount = costCube.Count;
                        break;
                    }
                }

                if ( !useable )
                {
                    // Cubes the grade does not accept still show their held count but stay
                    // shadowed.
                    slotData.CountText.SetText(stackCount);
                    slotData.Shadow.gameObject.SetActive(true);
                    continue;
                }

                // Only here is the button enabled and the slot data stored.
                slotData.CountText.SetText(stackCount);
                slotData.Shadow.gameObject.SetActive(false);
                slotData.Button.enabled = true;
                slotData.NeedCount = needCount;
                slotData.StackCount = stackCount;
                slotData.cubeItem = cubeItem;
            }
        }


        // 큐브로 가능한 큐브아이템 리턴. ( 기간제인 아이템 중 가장 곧 만료되는 아이템 리턴 / 없으면 null )
        private Item GetItemUsePriority(List<Logic.NFeature.NProperty.Bag.Sort> listSort)
        {
            // Skips expired items, keeps the first live one, and then prefers timed items over
            // unlimited ones, picking the earliest end time. Example: unlimited A, then B ending
            // at 100, then C ending at 50. A is taken first, B replaces it because A is unlimited,
            // and C replaces B because 50 < 100, so C is returned.
            if (listSort.Count == 0)
            {
                return null;
            }

            Item useItem = null;
            foreach (var sortData in listSort)
            {
                var enumerator = sortData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    if (item.Period.IsExpire)
                    {
                        // 큐브사용 마감시간이 꽉찬경우 제외.
                        continue;
                    }
                    if ( useItem == null )
                    {
                        useItem = item;
                        continue;
                    }

                    if (item.Period.IsInfinite)
                    {
                        // 무제한 기간제는 넘어감.
                        continue;
                    }

                    // 선택된 아이템이 무제한인 경우 다음타입으로.
                    // 기간제 선택되있는 경우 만료시간 비교.
                    if ( useItem.Period.IsInfinite  ||  item.Period.EndTime < useItem.Period.EndTime )
                    {
                        useItem = item;
                    }
                }
            }

            return useItem;
        }
    }
}
