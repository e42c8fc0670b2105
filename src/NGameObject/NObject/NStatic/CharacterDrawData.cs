/*
 * Holds a character's appearance selections (job, gender, body, ear, face, hair, hair colour, lens
 * colour and vehicle item) and the items worn for each part. Save copies the current selections
 * into a new object stored in PrevData. Only one level of history is kept, because each Save
 * replaces the earlier snapshot.
 */
namespace NGameObject.NObject.NStatic {
    using global::System.Collections.Generic;
    
    using Logic.NTable.NFlyweight;
    /// <summary>
    /// 의상 정보
    /// </summary>
    public class CharacterDrawData
    {
        /// <summary>
        /// Maps each part to its list of items. It starts empty and is handed out directly through
        /// DicSuit, so callers fill it in place.
        /// </summary>
        private Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> dicSuit;
        public CharacterDrawData PrevData;

        /// <summary>
        /// 의상 파츠에 대한 테이블
        /// </summary>
        public Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> DicSuit { get { return this.dicSuit; } }
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight VehicleItemFlyweight { get; set; }

        /// <summary>
        /// 직업 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight JobFlyweight { get; set; }

        /// <summary>
        /// 성별 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NStatic.Gender.Flyweight GenderFlyweight { get; set; }

        /// <summary>
        /// 신체 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight BodyFlyweight { get; set; }

        /// <summary>
        /// 귀 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight EarFlyweight { get; set; }

        /// <summary>
        /// 얼굴 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight FaceFlyweight { get; set; }

        /// <summary>
        /// 머리스타일 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight HairFlyweight { get; set; }

        /// <summary>
        /// 머리카락 색상 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight HairColorFlyweight { get; set; }

        /// <summary>
        /// 눈 색상 플라이웨이트
        /// </summary>
        public Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight LensColorFlyweight { get; set; }


        public CharacterDrawData()
        {
            this.dicSuit = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>>();
        }

        public void Save()
        {
            CharacterDrawData newData = new CharacterDrawData();
            newData.JobFlyweight = this.JobFlyweight;
            newData.GenderFlyweight = this.GenderFlyweight;
            newData.BodyFlyweight = this.BodyFlyweight;
            newData.EarFlyweight = this.EarFlyweight;
            newData.FaceFlyweight = this.FaceFlyweight;
            newData.HairFlyweight = this.HairFlyweight;
            newData.HairColorFlyweight = this.HairColorFlyweight;
            newData.LensColorFlyweight = this.LensColorFlyweight;
            newData.VehicleItemFlyweight = this.VehicleItemFlyweight;
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> keyValuePair in this.dicSuit)
            {
                // The snapshot gets its own dictionary but shares the same item lists. Adding or
                // removing parts here later does not affect PrevData, but changing items inside a
                // list shows in both.
                newData.DicSuit.Add(keyValuePair.Key, keyValuePair.Value);
            }

            // The snapshot's own PrevData stays null, so a second Save discards the first snapshot
            // rather than chaining to it.
            this.PrevData = newData;
        }
    }
}
