using System.Collections.Generic;
using Swift.Infra;

namespace Logic
{
    public class HotTimeType
    {
        /// <summary>
        /// Numeric codes for hot-time bonus kinds. The thousands digit groups them: 1xxx percent
        /// recovery, 2xxx permill combat stats, 4xxx percent rewards and discounts, 7xxx event
        /// values, 8xxx time sales and rate-up events. A new code must not reuse an existing value,
        /// or Insert asserts.
        /// </summary>
        public class Type
        {
            /// <summary>
            /// 체력 회복량 증가.
            /// 퍼센트(RecoveryType.Percent) 단위.
            /// </summary>
            public const int Option_Percent_Add_RecoveryHealth = 1001;

            /// <summary>
            /// 마나 회복량 증가.
            /// 퍼센트(RecoveryType.Percent) 단위.
            /// </summary>
            public const int Option_Percent_Add_RecoveryMana = 1002;

            /// <summary>
            /// 물리 공격력 증가.
            /// PermillType.PhysicalAttack 단위.
            /// </summary>
            public const int Option_Permill_Add_Physical_Attack = 2001;

            /// <summary>
            /// 물리 방어 증가.
            /// PermillType.PhysicalDefence 단위.
            /// </summary>     
            public const int Option_Permill_Add_Physical_Defence = 2002;

            /// <summary>
            /// 마법 공격력 증가.
            /// PermillType.MagicAttack 단위.
            /// </summary>
            public const int Option_Permill_Add_Magic_Attack = 2003;

            /// <summary>
            /// 마법 방어 증가.
            /// PermillType.MagicDefence 단위.
            /// </summary>
            public const int Option_Permill_Add_Magic_Defence = 2004;

            /// <summary>
            /// 이동 속도 증가.
            /// PermillType.SpeedPermill 단위.
            /// </summary>
            public const int Option_Permill_Add_SpeedPermill = 2005;

            /// <summary>
            /// 물리 데미지 증가.
            /// PermillType.Physical_DamageIncreasePermill 단위.
            /// </summary>
            public const int Option_Permill_Add_Physical_DamageIncreasePermill = 2006;

            /// <summary>
            /// 물리 데미지 감소.
            /// PermillType.Physical_DamageDecreasePermill 단위.
            /// </summary>
            public const int Option_Permill_Add_Physical_DamageDecreasePermill = 2007;

            /// <summary>
            /// 마법 데미지 증가.
            /// PermillType.Magic_DamageIncreasePermill 단위.
            /// </summary>
            public const int Option_Permill_Add_Magic_DamageIncreasePermill = 2008;

            /// <summary>
            /// 마법 데미지 감소.
            /// PermillType.Magic_DamageDecreasePermill 단위.
            /// </summary>
            public const int Option_Permill_Add_Magic_DamageDecreasePermill = 2009;

            /// <summary>
            /// 경험치 추가.
            /// </summary>
            public const int Etc_Percent_Add_Exp = 4001;

            /// <summary>
            /// 메소 추가.
            /// </summary>
            public const int Etc_Percent_Add_Meso = 4002;

            /// <summary>
            /// 아이템 드랍률 증가.
            /// </summary>
            public const int Etc_Percent_Add_ItemDrop = 4003;

            /// <summary>
            /// 골드리프 추가.
            /// </summary>
            public const int Etc_Percent_Add_Goldleaf = 4004;

            /// <summary>
            /// 아이템 감정 가격 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Valuation_Cost = 4005;

            /// <summary>
            /// 아이템 재감정 가격 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Retry_Valuation_Cost = 4006;

            /// <summary>
            /// 판매 상점 수수료 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Auction_Commission_Cost = 4007;

            /// <summary>
            /// 무한의 사원 전투 버프 마법석 소모량 할인.
            /// </summary>
            public const int Etc_Percent_Discount_MiniDungeon_Buff_Cost = 4008;

            /// <summary>
            /// 스타포스 강화 확률 증가.
            /// </summary>
            public const int Etc_Percent_Add_Starforce_Upgrade_Success = 4009;

            /// <summary>
            /// 스타포스 강화 소모 비용 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Starforce_Upgrade_Cost = 4010;

            /// <summary>
            /// 피버 충전 적극 활용 이벤트 충전량 증가.
            /// </summary>
            public const int Etc_Percent_Add_FeverBuff_Charge = 4011;

            /// <summary>
            /// 펫 장비 강화 비용 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Pet_Equip_Upgrade_Cost = 4012;

            /// <summary>
            /// 아이템 분해 골드 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Disassemble_Cost = 4013;

            /// <summary>
            /// 아이템 분해 골드리프 추가.
            /// </summary>
            public const int Etc_Percent_Add_Disassemble_Goldleaf = 4014;

            /// <summary>
            /// 길드 생성 골드 할인.
            /// </summary>
            public const int Etc_Percent_Discount_Guild_Create_Cost = 4015;

            /// <summary>
            /// 아이템 상점 판매 골드 할증.
            /// </summary>
            public const int Etc_Percent_ExtraCharge_ItemShop_Sell_Cost = 4016;

            /// <summary>
            /// 아이템 상점 구매 골드 할인.
            /// </summary>
            public const int Etc_Percent_Discount_ItemShop_Buy_Cost = 4017;

            /// <summary>
            /// 골드리프 상점 구매 크리스탈 할인.
            /// </summary>
            public const int Etc_Percent_Discount_GoldleafShop_Buy_Cost = 4018;

            /// <summary>
            /// 파티 경험치 추가.
            /// </summary>
            public const int Etc_Percent_Add_PartyExp = 4019;

            /// <summary>
            /// 원정대 이벤트 값.
            /// </summary>
            public const int Expedition = 7001;

            /// <summary>
            /// OX퀴즈 이벤트 값.
            /// </summary>
            public const int QuizDungeon = 7002;

            /// <summary>
            /// 크리스탈 상점 카테고리 타임 세일 이벤트.
            /// </summary>
            public const int TimeSale_Crystal_Category = 8001;

            /// <summary>
            /// 크리스탈 상점 서브 카테고리 타임 세일 이벤트.
            /// </summary>
            public const int TimeSale_Crystal_Subcategory = 8002;

            /// <summary>
            /// 크리스탈 상점 상품 타임 세일 이벤트.
            /// </summary>
            public const int TimeSale_Crystal_Product = 8003;

            /// <summary>
            /// 가챠 파츠 타임 세일 이벤트.
            /// </summary>
            public const int TimeSale_Gacha_Parts = 8004;

            /// <summary>
            /// 가챠 캐릭터 레벨 타임 세일 이벤트.
            /// </summary>
            public const int TimeSale_Gacha_Level = 8005;

            /// <summary>
            /// 가챠 파츠 고유 옵션 확률 증가 이벤트.
            /// </summary>
            public const int Gacha_Unique_Rate_Up_Parts = 8006;

            /// <summary>
            /// 가챠 캐릭터 레벨 고유 옵션 확률 증가 이벤트.
            /// </summary>
            public const int Gacha_Unique_Rate_Up_Level = 8007;

            /// <summary>
            /// 골드 사과 S 등급 확률 증가 이벤트.
            /// </summary>
            public const int GoldApple_S_Rate_Up = 8008;
        }
        /// <summary>
        /// Maps each registered code to its TypeData. It is filled only by the constructor, and the
        /// private setter keeps outside code from replacing the dictionary.
        /// </summary>
        public Dictionary<int, TypeData> TypeTree { get; private set; }

        /// <summary>
        /// One registered code paired with its Sort. Both are set once in the constructor and
        /// read-only afterwards.
        /// </summary>
        public class TypeData
        {
            public int Type { get; private set; }
            public Sort ESort { get; private set; }
            public TypeData(int type, Sort sort)
            {
                Type = type;
                ESort = sort;
            }
        }
        /// <summary>
        /// How a code's value is measured. Option_Integer, Option_Boolean and Etc_Count are not
        /// given to any code registered in this file.
        /// </summary>
        public enum Sort
        {
            Option_Integer,
            Option_Percent,
            Option_Permill,
            Option_Boolean,
            Etc_Percent,
            Etc_Count,
        }

        /// <summary>
        /// Builds the lookup once per instance. The registration order has no effect on lookups; it
        /// only decides which registration of a repeated code triggers the assertion.
        /// </summary>
        public HotTimeType()
        {
            // Only Option_Percent, Option_Permill and Etc_Percent codes are registered here. The
            // 7xxx and 8xxx codes have constants but no entry, so looking them up in TypeTree
            // finds nothing.
            TypeTree = new Dictionary<int, TypeData>();
            Insert(TypeTree, Type.Option_Percent_Add_RecoveryHealth, Sort.Option_Percent);
            Insert(TypeTree, Type.Option_Percent_Add_RecoveryMana, Sort.Option_Percent);
            
            // Permill codes: a value of 50 means 50/1000, which is 5%.
            Insert(TypeTree, Type.Option_Permill_Add_Physical_Attack, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Physical_Defence, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Magic_Attack, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Magic_Defence, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_SpeedPermill, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Physical_DamageIncreasePermill, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Physical_DamageDecreasePermill, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Magic_DamageIncreasePermill, Sort.Option_Permill);
            Insert(TypeTree, Type.Option_Permill_Add_Magic_DamageDecreasePermill, Sort.Option_Permill);

            // Etc_Percent codes: a value of 10 means 10%.
            Insert(TypeTree, Type.Etc_Percent_Add_Exp, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_Meso, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_ItemDrop, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_Goldleaf, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Valuation_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Retry_Valuation_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Auction_Commission_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_MiniDungeon_Buff_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_Starforce_Upgrade_Success, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Starforce_Upgrade_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_FeverBuff_Charge, Sort.Etc_Percent);
			Insert(TypeTree, Type.Etc_Percent_Discount_Pet_Equip_Upgrade_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Disassemble_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_Disassemble_Goldleaf, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_Guild_Create_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_ExtraCharge_ItemShop_Sell_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_ItemShop_Buy_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Discount_GoldleafShop_Buy_Cost, Sort.Etc_Percent);
            Insert(TypeTree, Type.Etc_Percent_Add_PartyExp, Sort.Etc_Percent);
        }
        /// <summary>
        /// The parameter name hides the property of the same name. Every call passes the property,
        /// so both names refer to the same dictionary.
        /// </summary>
        void Insert(Dictionary<int, TypeData> TypeTree, int type, Sort sort)
        {
            // A code registered twice keeps its first Sort: the assertion fires, and the return
            // skips Add, which would otherwise throw on the duplicate key.
            bool isN = TypeTree.ContainsKey(type);
            if (isN)
            {
                Trace.Assert(false);
                return;
            }

            TypeTree.Add(type, new TypeData(type, sort));
        }
    }
}
