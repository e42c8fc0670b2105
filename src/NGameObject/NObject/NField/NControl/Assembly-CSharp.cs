/*
 * Builds client-side field visuals and skill-popup text. The popup and mini-dungeon classes wrap a
 * control from GetControl and expose it under its specific type, along with a few flags.
 * FontObject collects one sprite per glyph of a floating damage number. It lays the sprites out on
 * the first LateUpdate after Display, drives alpha, position and scale actions over a one-second
 * real-time window, and then returns the sprites to their pools. NPCTimer hangs a body sprite, a
 * boss icon and a text mesh over an agent and rewrites the text with the time left in the current
 * open-expedition window. The skill strategies and CommonOption add description rows: a value that
 * matches the previous flyweight goes in the contents column, and a changed value goes in the
 * description column.
 */
namespace NGameObject.NObject.NField.NControl {
    /// <summary>
    /// Exposes the attached control under its specific type. The cast uses as, so Control is null
    /// when GetControl returns a control of any other type.
    /// </summary>
    public class ExpeditionNotOpenPopup : AObjectControl {
        
        public ExpeditionNotOpenPopup() : 
                base() {
        }
        
        public NGameObject.NControl.ExpeditionNotOpenPopup Control {
            get {
                return GetControl() as NGameObject.NControl.ExpeditionNotOpenPopup;
            }
        }
    }


    /// <summary>
    /// Same typed wrapper as above, plus an error code that callers can set and read.
    /// </summary>
    public class ExpeditionRestrictionPopup : AObjectControl {
        
        public ExpeditionRestrictionPopup() : 
                base() {
        }
        
        public NGameObject.NControl.ExpeditionRestrictionPopup Control {
            get {
                return GetControl() as NGameObject.NControl.ExpeditionRestrictionPopup;
            }
        }
        
        public uint errorCode { get; set; }
    }


    /// <summary>
    /// Carries three flags for a mini dungeon. The constructor sets all three to false, so a new
    /// instance starts with the result closed, play time off and no revive popup.
    /// </summary>
    public class MiniDungeon : AObjectControl {
        
        public MiniDungeon() : 
                base() {
            ResultOpen = false;
            PlayTime = false;
            OpenRevivePopup = false;
        }
        
        public NGameObject.NControl.MiniDungeon Control {
            get {
                return GetControl() as NGameObject.NControl.MiniDungeon;
            }
        }
        
        public bool ResultOpen { get; set; }
        
        public bool PlayTime { get; set; }
        
        public bool OpenRevivePopup { get; set; }
    }


    /// <summary>
    /// No constructor sets these properties, so Open starts false and both integers start at zero
    /// until a caller assigns them.
    /// </summary>
    public class MiniDungeonPopup : AObjectControl {
        
        public MiniDungeonPopup() : 
                base() {
        }
        
        public NGameObject.NControl.MiniDungeonPopup Control {
            get {
                return GetControl() as NGameObject.NControl.MiniDungeonPopup;
            }
        }
        
        public bool Open { get; set; }
        
        public int InitRemainTime { get; set; }
        
        public int MonsterSetFlyIndex { get; set; }
    }
}

namespace NGameObject.NObject.NField.NDamageFont {
    using global::System.Collections.Generic;
    using UnityEngine;
    
    
    /// <summary>
    /// Lifecycle of one damage number: call AddSprite once per glyph, then Display. The first
    /// LateUpdate after Display runs Prepare and returns. Later frames compare elapsed real time
    /// with _displayLength and update the actions until the ratio passes 1, then the object tears
    /// itself down.
    /// </summary>
    public class FontObject : MonoBehaviour {
        
        /// <summary>
        /// Kept in the order AddSprite was called, which is the left-to-right layout order. Each
        /// entry also holds the pool its sprite goes back to.
        /// </summary>
        private List<FontSprite> _listSpriteInfo = new List<FontSprite>();
        
        private bool _isStartAnim;
        
        private bool _isInitAnim;
        
        /// <summary>
        /// Taken from realtimeSinceStartup, so the animation runs on unscaled time and ignores
        /// Time.timeScale. The same value is handed to every action created in Prepare.
        /// </summary>
        private global::System.Single _displayStartTime;
        
        private List<NObjectProperty.IAction> _listAction = new List<NObjectProperty.IAction>();
        
        /// <summary>
        /// Length of the display in seconds. The elapsed time is divided by this to get the 0-to-1
        /// progress ratio.
        /// </summary>
        private global::System.Single _displayLength = 1F;
        
        private global::System.Single _limitY = 30F;
        
        /// <summary>
        /// Progress ratio at which GetState switches from Moving to Hiding. With a one-second
        /// display that happens after 0.7 s.
        /// </summary>
        private global::System.Single _hideStartRatio = 0.7F;
        
        private global::System.Single _betweenOffset = -8F;
        
        /// <summary>
        /// Average sprite height, set by Prepare. It stays zero until the first LateUpdate after
        /// Display.
        /// </summary>
        private global::System.Single _height;
        
        /// <summary>
        /// Display stores the position and animation here because Prepare runs on a later frame,
        /// not inside Display.
        /// </summary>
        private UnityEngine.Vector3 position;
        
        private NDamage.NXml.Animation animation;
        
        /// <summary>
        /// World y plus 80% of the average glyph height. For example, y = 100 and _height = 20 give
        /// 116. Before Prepare runs, _height is 0, so this returns the current y.
        /// </summary>
        public float NextHeight {
            get {
                return this.transform.position.y + (this._height * 0.8f);
            }
        }
        
        public Agent TargetAgent { get; set; }
        
        public uint MarkerHandle { get; set; }
        
        /// <summary>
        /// Does nothing until Display has set _isStartAnim, so sprites added beforehand stay idle.
        /// </summary>
        private void LateUpdate() {
            if (!this._isStartAnim) {
                return;
            }
            // The first frame after Display only lays out the sprites and builds the actions.
            // Action updates start on the following frame.
            if (!this._isInitAnim) {
                this.Prepare(this.position);
                this._isInitAnim = true;
                return;
            }
            // Example: started at 10.0 and now 10.75 with a length of 1 gives 0.75, which is the
            // Hiding state. Only the Destroy state changes control flow here.
            float currentRate = ((UnityEngine.Time.realtimeSinceStartup - this._displayStartTime) / this._displayLength);
            // Each action's Destroy runs before the sprites are returned and the GameObject is
            // destroyed. _isStartAnim is cleared so nothing runs again.
            if ((this.GetState(currentRate) == FontObject.EState.Destroy)) {
                foreach (NObjectProperty.IAction iAction in this._listAction) {
                    iAction.Destroy();
                }
                this._isStartAnim = false;
                this.Destroy();
                return;
            }
            foreach (NObjectProperty.IAction iAction in this._listAction) {
                iAction.Update();
            }
        }
        
        /// <summary>
        /// A ratio of exactly 1.0 still counts as Hiding. Only values strictly above 1 return
        /// Destroy.
        /// </summary>
        private FontObject.EState GetState(float ratio) {
            if ((ratio > 1F)) {
                return FontObject.EState.Destroy;
            }
            if ((ratio < this._hideStartRatio)) {
                return FontObject.EState.Moving;
            }
            return FontObject.EState.Hiding;
        }
        
        /// <summary>
        /// Resets each sprite's alpha to 1 and pauses its animation before enqueuing it. A sprite
        /// taken from the pool later therefore starts opaque and not mid-animation. After that,
        /// this object is destroyed and the field's DamageFontCount drops by one.
        /// </summary>
        private void Destroy() {
            global::System.Collections.Generic.List<FontSprite>.Enumerator enumerator = _listSpriteInfo.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext() == true; ) {
                    FontSprite fontSprite = enumerator.Current;
                    EzPackedSprite ezPackedSprite = fontSprite.PackedSprite;
                    UnityEngine.Color color = ezPackedSprite.color;
                    color.a = 1F;
                    ezPackedSprite.SetColor(color);
                    ezPackedSprite.PauseAnim();
                    fontSprite.ReturnPool.Enqueue(ezPackedSprite);
                }
            }
            finally {
                enumerator.Dispose();
            }
            UnityEngine.Object.DestroyImmediate(this.gameObject);
            Field field = Static.Instance.Field;
            field.EffectManager.DamageFontCount -= 1;
        }
        
        /// <summary>
        /// With no sprites this returns before adding any actions. LateUpdate then just waits until
        /// the ratio passes 1 and destroys the object.
        /// </summary>
        private void Prepare(UnityEngine.Vector3 position) {
            if ((this._listSpriteInfo.Count == 0)) {
                return;
            }
            float z = 0F;
            float startX = 0F;
            float height = 0F;
            global::System.Collections.Generic.List<FontSprite>.Enumerator enumerator = _listSpriteInfo.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext() == true; ) {
                    FontSprite fontSprite = enumerator.Current;
                    EzPackedSprite ezPackedSprite = fontSprite.PackedSprite;
                    // Each sprite is placed at the running x offset with a random vertical jitter
                    // between -3 and 3. Each later sprite gets a z 0.01 below the previous one.
                    ezPackedSprite.transform.localPosition = new UnityEngine.Vector3(startX, UnityEngine.Random.Range(-3f, 3f), z);
                    ezPackedSprite.PlayAnim(fontSprite.AnimName, 0);
                    ezPackedSprite.gameObject.SetActive(true);
                    float multiplyValue;
                    // Critical marks advance x by 30% of their width and other glyphs by 80%, so
                    // neighbours overlap. Example: three 20-wide digits sit at x 0, 16 and 32, and
                    // startX ends at 48.
                    if (fontSprite.IsCriticalMark) {
                        multiplyValue = 0.3f;
                    }
                    else {
                        multiplyValue = 0.8f;
                    }
                    startX += (ezPackedSprite.width * multiplyValue);
                    height += ezPackedSprite.height;
                    z -= 0.01f;
                }
            }
            finally {
                enumerator.Dispose();
            }
            // Cannot divide by zero because the empty case returned earlier.
            float localHeight = (height / _listSpriteInfo.Count);
            this._height = localHeight;
            // Centres the row on the requested x. Sprites are placed by their centres, so the
            // row's left end is shifted back by half the first sprite's width. Example: total
            // advance 48, first width 20, request x 0 gives a root x of 0 - 24 + 10 = -14.
            float tempX = (startX / 2);
            UnityEngine.Vector3 temp = position;
            temp.x = ((temp.x - tempX) + (this._listSpriteInfo[0].PackedSprite.width * 0.5f));
            this.transform.position = temp;
            // Three actions are added in the order alpha, position, scale. All three share
            // _displayStartTime, so their timelines match the ratio that LateUpdate uses.
            this._listAction.Add(new NObjectProperty.ChangeAlpha(ref _listSpriteInfo, _displayStartTime, animation.Alpha));
            this._listAction.Add(new NObjectProperty.ChangePosition(this.gameObject, _displayStartTime, animation.Position));
            this._listAction.Add(new NObjectProperty.ChangeScale(this.gameObject, _displayStartTime, animation.Scale));
        }
        
        /// <summary>
        /// The incoming z is replaced by layer before the position is stored. The object is
        /// reparented under the field's DamageFont.Using and the clock starts. Sprites added after
        /// the next LateUpdate's Prepare are not laid out.
        /// </summary>
        public void Display(UnityEngine.Vector3 position, NDamage.NXml.Animation animation, float layer) {
            position.z = layer;
            this.position = position;
            this.animation = animation;
            this.transform.parent = Static.Instance.Field.DamageFont.Using.transform;
            this.transform.position = position;
            this._displayStartTime = UnityEngine.Time.realtimeSinceStartup;
            this._isStartAnim = true;
        }
        
        /// <summary>
        /// A null sprite is ignored. Otherwise the sprite becomes a child of this object, so it
        /// moves and scales with the root.
        /// </summary>
        public void AddSprite(EzPackedSprite sprite, string animName, FontPool returnPool, bool isCriticalMark) {
            if ((null == sprite)) {
                return;
            }
            sprite.transform.parent = this.transform;
            FontSprite fontImage = new FontSprite(sprite, animName, returnPool, isCriticalMark);
            this._listSpriteInfo.Add(fontImage);
        }
        
        /// <summary>
        /// Progress phases returned by GetState.
        /// </summary>
        public enum EState {
            
            Moving = 0,
            
            Hiding = 1,
            
            Destroy = 2,
        }
    }
}

namespace NGameObject.NObject.NField.NHud {
    using UnityEngine;
    using global::System;
    
    
    /// <summary>
    /// A plain class, not a component, that builds an "NPCTimer" root under a parent object. The
    /// root holds a body sprite, a boss icon and a text mesh. The static Update refreshes the text
    /// for a given agent.
    /// </summary>
    public class NPCTimer {
        
        public UnityEngine.GameObject gameObject;
        
        public UnityEngine.GameObject parent;
        
        public EzPackedSprite BodySprite;
        
        public EzPackedSprite BossIconSprite;
        
        public UnityEngine.GameObject Timer;
        
        /// <summary>
        /// Shared by every NPCTimer instance. It is loaded from Resources on the first Initialize
        /// and reused afterwards.
        /// </summary>
        private static UnityEngine.Object s_npcTime = null;
        
        /// <summary>
        /// Both the body and the boss icon are instances of the same prefab, told apart only by the
        /// animation each plays. The root ends up at the parent's world x and z, at y = parent y +
        /// height - 50, with x and y scale halved. Example: parent y 200 and height 120 put the
        /// root at y 270.
        /// </summary>
        public void Initialize(UnityEngine.GameObject parent, int layer, float height, Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight flyweight) {
            // The boss icon animation name is read from this client-side pair of the expedition
            // flyweight.
            ClientLogic.Table.NFlyweight.NWorld.Expedition.Flyweight flyweightPair = flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Expedition.Flyweight;
            GameObject timerRoot = new GameObject("NPCTimer");
            timerRoot.transform.parent = parent.transform;
            this.parent = parent;
            this.gameObject = timerRoot;
            if ((null == s_npcTime)) {
                s_npcTime = Resources.Load("UI_Hud/NPCTimer/NPCTimer", typeof(GameObject));
            }
            GameObject goTimerBody = UnityEngine.Object.Instantiate(s_npcTime) as GameObject;
            goTimerBody.transform.parent = this.gameObject.transform;
            Vector3 bodyPosition = goTimerBody.transform.localPosition;
            goTimerBody.transform.localPosition = bodyPosition;
            this.BodySprite = goTimerBody.GetComponent<EzPackedSprite>();
            this.BodySprite.PlayAnim("TimerBody");
            GameObject goTimerBossIcon = UnityEngine.Object.Instantiate(s_npcTime) as GameObject;
            goTimerBossIcon.transform.parent = this.gameObject.transform;
            Vector3 bossPosition = goTimerBossIcon.transform.localPosition;
            // The icon sits 67 units left of the root in local space, in front of the body at z
            // -0.5.
            bossPosition.x = -67.0f;
            bossPosition.y = 0.0f;
            bossPosition.z = -0.5f;
            goTimerBossIcon.transform.localPosition = bossPosition;
            this.BossIconSprite = goTimerBossIcon.GetComponent<EzPackedSprite>();
            this.BossIconSprite.PlayAnim(flyweightPair.BossSmallIcon.Value);
            // Children use local positions, so building the text before moving the root keeps
            // every part in place relative to it.
            this.CreateText();
            Vector3 targetPosition = parent.transform.position;
            Vector3 root = this.gameObject.transform.position;
            root.x = targetPosition.x;
            root.y = targetPosition.y + height - 50;
            root.z = targetPosition.z;
            this.gameObject.transform.position = root;
            Vector3 rootScale = this.gameObject.transform.localScale;
            rootScale.x = 0.5f;
            rootScale.y = 0.5f;
            this.gameObject.transform.localScale = rootScale;
        }
        
        /// <summary>
        /// Adds a TextMesh child initialised to "00:00" at local (-15, 19, -0.5). Update later
        /// shifts x between -15 and -26. The font's material is assigned to the renderer so the
        /// mesh draws with that font's atlas.
        /// </summary>
        private void CreateText() {
            Font font = Static.Instance.Font.Resource.Value;
            GameObject timer = new GameObject();
            timer.name = "text";
            timer.transform.parent = this.gameObject.transform;
            Vector3 localPosition = timer.transform.localPosition;
            localPosition.z = -1.0f;
            timer.transform.localPosition = localPosition;
            TextMesh text = timer.AddComponent<TextMesh>();
            text.font = font;
            text.text = "00:00";
            text.characterSize = 4.0f;
            text.fontSize = 100;
            text.color = new Color(255.0f, 255.0f, 255.0f);
            MeshRenderer renderer = timer.GetComponent<MeshRenderer>();
            renderer.material = font.material;
            Vector3 pos = timer.transform.localPosition;
            pos.x = -15.0f;
            pos.y = 19.0f;
            pos.z = -0.5f;
            timer.transform.localPosition = pos;
            this.Timer = timer;
        }
        
        /// <summary>
        /// Returns quietly when the agent has no timer or the timer is inactive in the hierarchy.
        /// Otherwise it encodes the server's local time as an HHMMSS integer and looks for the
        /// first OpenExpedition entry whose window contains that time. The start is inclusive and
        /// the end exclusive.
        /// </summary>
        public static void Update(Agent actor) {
            if ((actor.NPCTimer == null)) {
                return;
            }
            if ((actor.NPCTimer.gameObject.activeInHierarchy == false)) {
                return;
            }
            global::System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Example: 14:05:09 becomes 140509. A window whose end value is below its start value
            // can never match this test.
            int time = (((now.Hour * 10000) 
                        + (now.Minute * 100)) 
                        + now.Second);
            global::System.DateTime baseTime = now;
            // Removes hours, minutes and seconds but keeps the milliseconds of now. The difference
            // to now computed below therefore comes out in whole seconds.
            baseTime = baseTime.AddSeconds((-1 * baseTime.Second));
            baseTime = baseTime.AddMinutes((-1 * baseTime.Minute));
            baseTime = baseTime.AddHours((-1 * baseTime.Hour));
            Vector3 position = actor.NPCTimer.Timer.transform.localPosition;
            TextMesh text = actor.NPCTimer.Timer.GetComponent<TextMesh>();
            Swift.Infra.NFlyweight.Container<Logic.NTable.NFlyweight.NStatic.OpenExpedition.Flyweight> container = Logic.NTable.NFlyweight.NStatic.OpenExpedition.Static.Instance.Container;
            foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in container) {
                Logic.NTable.NFlyweight.NStatic.OpenExpedition.Flyweight flyweightPair = flyweight as Logic.NTable.NFlyweight.NStatic.OpenExpedition.Flyweight;
                if (((time >= flyweightPair.startConvertTime) 
                            && (time < flyweightPair.endConvertTime))) {
                    // Splits the HHMMSS end value. For example, 153000 gives hour 15, minute 30
                    // and second 0, which are added to the base time to get today's end.
                    int hour = (flyweightPair.endConvertTime / 10000);
                    int minute = ((flyweightPair.endConvertTime - (hour * 10000)) 
                                / 100);
                    int second = ((flyweightPair.endConvertTime - (hour * 10000)) 
                                - (minute * 100));
                    baseTime = baseTime.AddSeconds(second);
                    baseTime = baseTime.AddMinutes(minute);
                    baseTime = baseTime.AddHours(hour);
                    TimeSpan end = (baseTime - now);
                    // At 100 minutes or more the minutes field has three digits. The text is moved
                    // further left to -26 so it stays inside the body sprite.
                    if ((100.0 <= end.TotalMinutes)) {
                        position.x = -26.0f;
                        actor.NPCTimer.Timer.transform.localPosition = position;
                    }
                    else {
                        position.x = -15.0f;
                        actor.NPCTimer.Timer.transform.localPosition = position;
                    }
                    // Shows total minutes, not hours, before the colon. For example, 1 h 40 min 5
                    // s displays as "100:05". The 0# format pads single digits such as 5 to "05".
                    int remainMinute = ((int)(end.TotalMinutes));
                    int remainSecond = end.Seconds;
                    text.text = string.Format("{0:0#}:{1:0#}", remainMinute, remainSecond);
                    return;
                }
            }
            // No window contains the current time. The text returns to the default position and
            // shows "00:00".
            position.x = -15.0f;
            actor.NPCTimer.Timer.transform.localPosition = position;
            text.text = "00:00";
        }
    }
}

namespace NGameProcess.NField.NFunction.NStrategy.NSkill {
    using ClientLogic.Table.NFlyweight.NBattle.NSkill;
    using UIBase.NComponent;
    using System.Text;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Swift.Infra.NFlyweight;
    using Logic.NTable.NFlyweight.NBattle.NSkill;
    
    
    /// <summary>
    /// Type is the key that identifies this strategy. AddContents adds one row whose contents
    /// column is the localized label. The consumed-servant name goes into the contents column when
    /// there is no previous flyweight, no previous Active block, or the same servant entry;
    /// otherwise it goes into the description column.
    /// </summary>
    internal class ActiveConsumePet : IDescription, Swift.Infra.NFlyweight.IStrategy {
        
        public ActiveConsumePet() : 
                base() {
        }
        
        public string Type {
            get {
                return "ActiveConsumePet";
            }
        }

        public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode) {
            // When Active is flagged Null, no row is added at all.
            if (flyweight.Logic.Active.Null) {
                return;
            }
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
            // The row is added before any comparison, so every path after this point fills the
            // same row exactly once.
            UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
            NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
            System.Text.StringBuilder contentsString = new System.Text.StringBuilder();
            contentsString.Append(language);
            System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
            Logic.NTable.NFlyweight.NDummy.ServantSet.Flyweight consumePetFlyweight = flyweight.Logic.Active.ConsumeServant;
            string consumePet = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(consumePetFlyweight.Language.Value);
            if ((null == prevflyweight)) {
                contentsString.Append(consumePet);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            if ((null == prevflyweight.Logic.Active)) {
                contentsString.Append(consumePet);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            Logic.NTable.NFlyweight.NDummy.ServantSet.Flyweight prevConsumePetFlyweight = prevflyweight.Logic.Active.ConsumeServant;
            // Compares table entries by reference. Two distinct entries with identical text still
            // count as changed.
            if (object.ReferenceEquals(consumePetFlyweight, prevConsumePetFlyweight)) {
                contentsString.Append(consumePet);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            string prev = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(prevConsumePetFlyweight.Language.Value);
            descriptionString.Append(consumePet);
            defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
        }
    }


    /// <summary>
    /// Shows the individual cooldown in seconds followed by the localized "SkillDesc.Second"
    /// suffix. For example, a stored value of 2500 becomes 2.5. The value goes into the contents
    /// column when it matches the previous flyweight and into the description column when it
    /// differs.
    /// </summary>
    internal class ActiveCooltimeIndividualTimeLength : IDescription, Swift.Infra.NFlyweight.IStrategy {
        
        public ActiveCooltimeIndividualTimeLength() : 
                base() {
        }
        
        public string Type {
            get {
                return "ActiveCooltimeIndividualTimeLength";
            }
        }

        public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode) {
            if (flyweight.Logic.Active.Null) {
                return;
            }
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
            UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
            NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
            System.Text.StringBuilder contentsString = new System.Text.StringBuilder();
            System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
            contentsString.Append(language);
            string second = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("SkillDesc.Second");
            // The stored length is divided by 1000, so 2500 becomes 2.5. StringBuilder formats the
            // float with the current culture.
            float cooltimeTimeIndividualLength = (flyweight.Logic.Active.Cooltime.IndividualTimeLength * 1f / 1000.0f);
            System.Text.StringBuilder cooltimeIndividualString = new System.Text.StringBuilder();
            cooltimeIndividualString.Append(cooltimeTimeIndividualLength);
            cooltimeIndividualString.Append(second);
            if ((null == prevflyweight)) {
                contentsString.Append(cooltimeIndividualString);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            float prevCooltimeTimeIndividualLength = (prevflyweight.Logic.Active.Cooltime.IndividualTimeLength * 1f / 1000.0f);
            // Compares the already-divided floats, so both sides go through the same conversion.
            if ((cooltimeTimeIndividualLength == prevCooltimeTimeIndividualLength)) {
                contentsString.Append(cooltimeIndividualString);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            descriptionString.Append(cooltimeIndividualString);
            defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
        }
    }


    /// <summary>
    /// Puts the skill's NeedMana into the contents column when there is no previous flyweight or
    /// the amount is unchanged. Otherwise the amount goes into the description column.
    /// </summary>
    internal class ActiveNeedMana : IDescription, Swift.Infra.NFlyweight.IStrategy {
        
        public ActiveNeedMana() : 
                base() {
        }
        
        public string Type {
            get {
                return "ActiveNeedMana";
            }
        }

        public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode) {
            if (flyweight.Logic.Active.Null) {
                return;
            }
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
            UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
            NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
            System.Text.StringBuilder contentsString = new System.Text.StringBuilder();
            System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
            contentsString.Append(language);
            if ((null == prevflyweight)) {
                contentsString.Append(flyweight.Logic.Active.NeedMana);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            if ((flyweight.Logic.Active.NeedMana == prevflyweight.Logic.Active.NeedMana)) {
                contentsString.Append(flyweight.Logic.Active.NeedMana);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            descriptionString.Append(flyweight.Logic.Active.NeedMana);
            defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
        }
    }


    /// <summary>
    /// Looks up mana per state. The first State element whose Order equals stateOrder supplies
    /// NeedMana, and 0 is used when none matches. Example: with orders 1 and 2 and stateOrder 2,
    /// the second element's cost is shown.
    /// </summary>
    internal class ActiveStateNeedMana : IDescription, Swift.Infra.NFlyweight.IStrategy {
        
        public ActiveStateNeedMana() : 
                base() {
        }
        
        public string Type {
            get {
                return "ActiveStateNeedMana";
            }
        }

        public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode) {
            if (flyweight.Logic.Active.Null) {
                return;
            }
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            int targetValue = 0;
            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement element in flyweight.Logic.Active.State) {
                if ((stateOrder != element.Order)) {
                    continue;
                }
                targetValue = element.NeedMana;
                break;
            }
            UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
            UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
            NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
            System.Text.StringBuilder contentsString = new System.Text.StringBuilder();
            System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
            contentsString.Append(language);
            if ((null == prevflyweight)) {
                contentsString.Append(targetValue);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            // Uses the same lookup on the previous flyweight. A state missing there yields 0, so a
            // current non-zero cost counts as changed.
            int prevValue = 0;
            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement prevElement in prevflyweight.Logic.Active.State) {
                if ((stateOrder != prevElement.Order)) {
                    continue;
                }
                prevValue = prevElement.NeedMana;
                break;
            }
            if ((targetValue == prevValue)) {
                contentsString.Append(targetValue);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            descriptionString.Append(targetValue);
            defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
        }
    }


    /// <summary>
    /// The target label comes from a message key built as languageCode, a dot, and the target
    /// type's text; for example, "A" and "B" give "A.B".
    /// </summary>
    internal class ActiveTarget : IDescription, Swift.Infra.NFlyweight.IStrategy {
        
        public ActiveTarget() : 
                base() {
        }
        
        public string Type {
            get {
                return "ActiveTarget";
            }
        }

        public void AddContents(UIBase.NComponent.CUIListNew listView, bool current, bool baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode) {
            if (flyweight.Logic.Active.Null) {
                return;
            }
            string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
            System.Text.StringBuilder contindex = new System.Text.StringBuilder();
            contindex.Append(languageCode);
            contindex.Append(".");
            contindex.Append(flyweight.Logic.Active.Target.Type.Text);
            string target = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contindex.ToString());
            UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
            UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
            NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
            System.Text.StringBuilder contentsString = new System.Text.StringBuilder();
            System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
            contentsString.Append(language);
            if ((null == prevflyweight)) {
                contentsString.Append(target);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            // A previous flyweight without an Active block is treated like having no previous
            // flyweight at all.
            if ((null == prevflyweight.Logic.Active)) {
                contentsString.Append(target);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            System.Text.StringBuilder prevcont = new System.Text.StringBuilder();
            prevcont.Append(languageCode);
            prevcont.Append(".");
            prevcont.Append(prevflyweight.Logic.Active.Target.Type.Text);
            string prev = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(prevcont.ToString());
            // Compares the localized strings, so two target types that translate to the same text
            // count as unchanged.
            if (target.Equals(prev)) {
                contentsString.Append(target);
                defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
                return;
            }
            descriptionString.Append(target);
            defaultListItem.SetNormalContents(itemListItem, contentsString.ToString(), descriptionString.ToString());
        }
    }
}

namespace NGameProcess.NField.NFunction.NStrategy.NSkill {
    using ClientLogic.Table.NFlyweight.NBattle.NSkill;
    using UIBase.NComponent;
    using Logic.NTable.NSubFlyweight;
    using System.Text;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using System.Collections.Generic;
    using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
    using UnityEngine;
    using Swift.Infra.Basis;
    
    
    /// <summary>
    /// Turns a current option and a previous option into description rows. Each option becomes a
    /// dictionary from localized label to formatted value, and one row is added per entry of the
    /// current option. Every step is logged to the Unity console.
    /// </summary>
    internal class CommonOption {
        
        public CommonOption() : 
                base() {
        }
        
        public static void BuildDescription(UIBase.NComponent.CUIListNew listView, Logic.NTable.NSubFlyweight.Option prevOption, Logic.NTable.NSubFlyweight.Option option, string prefix) {
            System.Collections.Generic.Dictionary<string, string> targetTree = default(System.Collections.Generic.Dictionary<string, string>);
            // A null option yields an empty dictionary. With no previous option, every value
            // therefore lands in the contents column.
            OptionBuildDescription(option, prefix, out targetTree);
            System.Collections.Generic.Dictionary<string, string> prevTree = default(System.Collections.Generic.Dictionary<string, string>);
            OptionBuildDescription(prevOption, prefix, out prevTree);
            // Rows follow Dictionary enumeration order, which the type does not promise to be
            // insertion order.
            System.Collections.Generic.Dictionary<string, string>.Enumerator enumerator = targetTree.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext() == true; ) {
                    System.Collections.Generic.KeyValuePair<string, string> pair = enumerator.Current;
                    System.Text.StringBuilder contentString = new System.Text.StringBuilder();
                    System.Text.StringBuilder descriptionString = new System.Text.StringBuilder();
                    UIBase.NComponent.NList.ListItem itemListItem = new UIBase.NComponent.NList.ListItem();
                    UIBase.NObject.NList.UIListItem ret = listView.Add(itemListItem, false);
                    NGameObject.NControl.NSkillPopup.DescriptionListItem defaultListItem = ret as NGameObject.NControl.NSkillPopup.DescriptionListItem;
                    contentString.Append(pair.Key);
                    UnityEngine.Debug.Log(((("[CommonOption][Origin][Key : " + pair.Key) 
                                    + "][Value : ") 
                                    + (pair.Value + "]")));
                    string valueString;
                    // Matching is by localized label, not by option index.
                    bool exist =  prevTree.TryGetValue(pair.Key, out valueString);
                    // An entry that is new compared with the previous option is shown as plain
                    // contents. Entries that exist only in the previous option get no row.
                    if ((false == exist)) {
                        UnityEngine.Debug.Log(((("[CommonOption][false == exist] [contentsString.Append] [Key : " + pair.Key) 
                                        + "][Value : ") 
                                        + (pair.Value + "]")));
                        contentString.Append(pair.Value);
                        defaultListItem.SetNormalContents(itemListItem, contentString.ToString(), descriptionString.ToString());
                        continue;
                    }
                    // Unchanged values go to the contents column and changed values to the
                    // description column. Both paths then fill the same row.
                    if (pair.Value.Equals(valueString)) {
                        UnityEngine.Debug.Log(((("[CommonOption][true == pair.Value.Equals( valueString )] [contentsString.Append] [Key : " + pair.Key) 
                                        + "][Value : ") 
                                        + (pair.Value + "]")));
                        contentString.Append(pair.Value);
                    }
                    else {
                        UnityEngine.Debug.Log(((("[CommonOption][else] [descriptionString.Append] [Key : " + pair.Key) 
                                        + "][Value : ") 
                                        + (pair.Value + "]")));
                        descriptionString.Append(pair.Value);
                    }
                    defaultListItem.SetNormalContents(itemListItem, contentString.ToString(), descriptionString.ToString());
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Reads the integer, percent, permill and boolean lists in that order into a fresh
        /// dictionary. Each key is the message for prefix + ".Option.&lt;Kind&gt;." + enum name.
        /// Dictionary.Add throws if two entries produce the same localized key.
        /// </summary>
        private static void OptionBuildDescription(Logic.NTable.NSubFlyweight.Option option, string prefix, out System.Collections.Generic.Dictionary<string, string> StringTree) {
            StringTree = new System.Collections.Generic.Dictionary<string, string>();
            if ((null == option)) {
                return;
            }
            Logic.NTable.NSubFlyweight.Option.Integer integerElement;
            System.Collections.Generic.List<Logic.NTable.NSubFlyweight.Option.Integer>.Enumerator enumerator = option.IntegerList.GetEnumerator();
            try {
                for (
                ; enumerator.MoveNext() == true; ) {
                    integerElement = enumerator.Current;
                    // Integer entries with value 0 add no row.
                    if ((0 == integerElement.Value)) {
                        continue;
                    }
                    System.Text.StringBuilder contindex = new System.Text.StringBuilder();
                    contindex.Append(prefix);
                    contindex.Append(".Option.Integer.");
                    // The stored index is cast to the enum. An index that is not a defined member
                    // gives its number from ToString, and that number becomes part of the message
                    // key.
                    Logic.NTable.NSubFlyweight.Option.Type.EInteger type = ((Logic.NTable.NSubFlyweight.Option.Type.EInteger)(integerElement.Index));
                    contindex.Append(type.ToString());
                    string contkey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contindex.ToString());
                    string value = integerElement.Value.ToString();
                    // Looks up a display format by the enum name. When one exists, its
                    // UINumberFormat strategy produces the text; otherwise the raw integer text is
                    // kept.
                    ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type.ToString());
                    if ((null != optionLabelFlyweight)) {
                        NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy optionLabelStrategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
                        value = optionLabelStrategy.GetConvertValue(type, integerElement.Value);
                    }
                    StringTree.Add(contkey, value);
                }
            }
            finally {
                ((System.IDisposable)(enumerator)).Dispose();
            }
            // Entries whose raw value equals that of a newly constructed Percent are skipped, just
            // as zero integers are skipped above.
            Swift.Infra.Basis.Percent rateRestSum = new Swift.Infra.Basis.Percent();
            foreach (Logic.NTable.NSubFlyweight.Option.Percentage ratePercentage in option.PercentList) {
                if ((rateRestSum.RawValue == ratePercentage.Value.RawValue)) {
                    continue;
                }
                System.Text.StringBuilder contindex = new System.Text.StringBuilder();
                contindex.Append(prefix);
                contindex.Append(".Option.Percent.");
                Logic.NTable.NSubFlyweight.Option.Type.EPercent type = ((Logic.NTable.NSubFlyweight.Option.Type.EPercent)(ratePercentage.Index));
                contindex.Append(type.ToString());
                string contkey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contindex.ToString());
                // Falls back to the raw percent value when no OptionLabel entry is found for this
                // type.
                string value = ratePercentage.Value.RawValue.ToString();
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type.ToString());
                if ((null != optionLabelFlyweight)) {
                    NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy optionLabelStrategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
                    value = optionLabelStrategy.GetConvertValue(type, ratePercentage.Value.RawValue);
                }
                StringTree.Add(contkey, value);
            }
            // Same skip rule for permill entries, compared against a newly constructed Permill.
            Swift.Infra.Basis.Permill permillRestSum = new Swift.Infra.Basis.Permill();
            foreach (Logic.NTable.NSubFlyweight.Option.Permillage ratePermillage in option.PermillList) {
                if ((permillRestSum.RawValue == ratePermillage.Value.RawValue)) {
                    continue;
                }
                System.Text.StringBuilder contindex = new System.Text.StringBuilder();
                contindex.Append(prefix);
                contindex.Append(".Option.Permill.");
                Logic.NTable.NSubFlyweight.Option.Type.EPermill type = ((Logic.NTable.NSubFlyweight.Option.Type.EPermill)(ratePermillage.Index));
                contindex.Append(type.ToString());
                string contkey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contindex.ToString());
                string value = ratePermillage.Value.RawValue.ToString();
                ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type.ToString());
                if ((null != optionLabelFlyweight)) {
                    NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy optionLabelStrategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
                    value = optionLabelStrategy.GetConvertValue(type, ratePermillage.Value.RawValue);
                }
                StringTree.Add(contkey, value);
            }
            // Boolean entries are never skipped. Each one adds its label with an empty value, so
            // presence alone is shown, and two present flags always compare as unchanged.
            foreach (Logic.NTable.NSubFlyweight.Option.Boolean boolElement in option.BooleanList) {
                System.Text.StringBuilder contindex = new System.Text.StringBuilder();
                contindex.Append(prefix);
                contindex.Append(".Option.Boolean.");
                Logic.NTable.NSubFlyweight.Option.Type.EBoolean type = ((Logic.NTable.NSubFlyweight.Option.Type.EBoolean)(boolElement.Index));
                contindex.Append(type.ToString());
                string contkey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(contindex.ToString());
                StringTree.Add(contkey, string.Empty);
            }
        }
    }
}
