/*
 * Shows the combo count with per-digit sprites, choosing one of four sprite sets by count size and
 * a separate max display once the user's maximum is reached. Start records each sprite's original
 * transform so the digit bounce tween always starts from the same rest position. SetCombo clears
 * everything, picks the level, then either plays the max sprites and shows the boost or plays the
 * digits and hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic.NFeature;

namespace NGameObject.NControl.NMainInterface
{
    public class Combo : MonoBehaviour
    {        
        /// <summary>
        /// Level1 to Level4 equal 0 to 3 and index levels; LevelMax uses maxCombo0 and maxCombo1
        /// instead.
        /// </summary>
        public enum ELevel
        {
            None = -1,
            Level1,
            Level2,
            Level3,
            Level4,
            LevelMax,
        }

        public class EzSprTransOri
        {
            public Vector3 localPosition;
            public Quaternion localRotation;
            public Vector3 localScale;
        }

        [Serializable]
        public  class Level
        {
            public string tag;
            public EzPackedSprite[] num;
            public EzPackedSprite combo;
        }
        
        public Combo.Level[] levels;
        public EzPackedSprite maxCombo0;
        public EzPackedSprite maxCombo1;
        public string comboName = "Combo";
        private Combo.ELevel eCurLevel = Combo.ELevel.None;
        private List<char> NumberReverseList = new List<char>();
        private Dictionary<EzPackedSprite, EzSprTransOri> OriEzSprTransformDic = new Dictionary<EzPackedSprite, EzSprTransOri>();
        
        /// <summary>
        /// Records transforms for every digit, combo and max sprite; null sprites are skipped.
        /// </summary>
        private void Start()
        {
            this.eCurLevel = ELevel.None;
            this.HideAll();
            NumberReverseList.Clear();
            OriEzSprTransformDic.Clear();

            if(this.levels != null)
            {
                for(int i = 0; i < this.levels.Length; ++i)
                {
                    Combo.Level item = this.levels[i];
                    if(item == null) continue;

                    if(item.num != null)
                    {
                        for(int j = 0; j < item.num.Length; ++j)
                        {
                            EzPackedSprite spr = item.num[j];
                            AddEzSprTransOri(spr);
                        }
                    }
                    AddEzSprTransOri(item.combo);
                }
            }
            AddEzSprTransOri(maxCombo0);
            AddEzSprTransOri(maxCombo1);
        }

        public void Clear()
        {
            this.eCurLevel = ELevel.None;
            this.HideAll();
            NumberReverseList.Clear();            
        }

        /// <summary>
        /// Does nothing when no levels are set, so neither boost call is made.
        /// </summary>
        public void SetCombo(int value)
        {
            this.Clear();

            if (this.levels == null)
                return;

            if (this.levels.Length == 0)
                return;

            var level = this.GetLevel(value);

            if (this.eCurLevel != level) this.HideAll();
            this.eCurLevel = level;

            if (this.eCurLevel == ELevel.LevelMax)
            {
                this.PlayMaxCombo();
                return;
            }

            this.Play(this.eCurLevel, value);
            NGameProcess.NField.NFunction.Combo.HideBoost();
        }

        void HideAll()
        {
            if (this.levels == null)
                return;            

            for (int i = 0; i < this.levels.Length; ++i)
            {
                var item = this.levels[i];
                if (item == null) continue;

                if (item.num != null)
                {
                    for (int j = 0; j < item.num.Length; ++j)
                    {
                        var spr = item.num[j];
                        if (null == spr)
                            continue;

                        spr.gameObject.SetActive(false);
                    }
                }

                item.combo.gameObject.SetActive(false);
            }

            if (null != this.maxCombo0)
                this.maxCombo0.gameObject.SetActive(false);

            if (null != this.maxCombo1)
                this.maxCombo1.gameObject.SetActive(false);            
        }

        void PlayMaxCombo()
        {
            this.maxCombo0.gameObject.SetActive(true);
            this.maxCombo0.PlayAnim("0");
            
            this.maxCombo1.gameObject.SetActive(true);
            this.maxCombo1.PlayAnim(this.comboName);

            NGameProcess.NField.NFunction.Combo.ShowBoost();
        }

        /// <summary>
        /// Shows nothing, not even the combo label, when the number has more digits than the level
        /// has digit sprites.
        /// </summary>
        void Play(ELevel eLevel, int value)
        {
            if (this.levels == null)
                return;

            if (eLevel == ELevel.LevelMax)
                return;

            string str = value.ToString();
            var level = this.levels[(int)eLevel];
            if(str.Length > level.num.Length)
                return;
                        
            NumberReverseList.Clear();
            NumberReverseList.AddRange(str.ToCharArray());
            // Index 0 becomes the ones digit, so num[0] shows the last digit.
            NumberReverseList.Reverse();//123 -> |321
            
            for (int i = 0; i < NumberReverseList.Count; ++i)
            {
                char ch = NumberReverseList[i];
                var spr = level.num[i];
                if (null == spr)
                    continue;

                spr.gameObject.SetActive(true);          
                spr.PlayAnim(ch.ToString());

                var originalPosition = GetOriLocalPos(spr);

                // Each digit tweens for 0.5 seconds from 5 units below its recorded position back
                // up to it.
                var tweenPosition = TweenPosition.Begin(spr.gameObject, 0.5f, originalPosition);
                tweenPosition.from = originalPosition;
                tweenPosition.to = originalPosition;
                tweenPosition.from.y -= 5f;
            }

            if (null != level.combo)
            {
                level.combo.gameObject.SetActive(true);
                level.combo.PlayAnim(this.comboName);
            }
        }

        /// <summary>
        /// Max wins whenever the user's count limit is known and reached; otherwise 150 gives
        /// Level3 and 30 gives Level2.
        /// </summary>
        ELevel GetLevel(int value)
        {
            var user = Logic.Static.Entity.User;

            if (user != null && 
                user.Combo != null && user.Combo.Flyweight != null &&
                value >= user.Combo.Flyweight.MaxCount
                )
            {
                return ELevel.LevelMax;
            }

            if (value > 199)
                return ELevel.Level4;
            if (value > 99)
                return ELevel.Level3;
            if (value > 29)
                return ELevel.Level2;
            return ELevel.Level1;
        }
        
        /// <summary>
        /// Overwrites an existing entry with the current transform.
        /// </summary>
        void AddEzSprTransOri(EzPackedSprite ezPackSpr)
        {
            if (OriEzSprTransformDic == null) return;
            if (null == ezPackSpr) return;

            EzSprTransOri transOri = null;
            if (!OriEzSprTransformDic.ContainsKey(ezPackSpr))
            {
                transOri = new Combo.EzSprTransOri();
                OriEzSprTransformDic.Add(ezPackSpr, transOri);
            }
            else
                transOri = OriEzSprTransformDic[ezPackSpr];

            transOri.localPosition = ezPackSpr.transform.localPosition;
            transOri.localRotation = ezPackSpr.transform.localRotation;
            transOri.localScale = ezPackSpr.transform.localScale;
        }

        /// <summary>
        /// Gives Vector3.zero for a sprite never recorded, which would tween it to the local
        /// origin.
        /// </summary>
        Vector3 GetOriLocalPos(EzPackedSprite ezPackSpr)
        {
            if (OriEzSprTransformDic != null)
            {
                EzSprTransOri transOri = null;
                if (OriEzSprTransformDic.TryGetValue(ezPackSpr, out transOri))
                {
                    return transOri.localPosition;
                }
            }
            return Vector3.zero;
        }

        Vector3 GetOriLocalScale(EzPackedSprite ezPackSpr)
        {
            if (OriEzSprTransformDic != null)
            {
                EzSprTransOri transOri = null;
                if (OriEzSprTransformDic.TryGetValue(ezPackSpr, out transOri))
                {
                    return transOri.localScale;
                }
            }
            return Vector3.zero;
        }
    }
}
