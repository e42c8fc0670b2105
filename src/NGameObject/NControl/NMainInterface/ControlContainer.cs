/*
 * Holds the main interface's control widgets and sorts its skill and potion slots into lookup
 * tables. Initialize must run first. It numbers the SkillList slots by position into SkillTree and
 * splits them by Parent and index range into six lists, a TypeA and a TypeB list for each of three
 * sets. It also resets the three control layouts to TypeA, shows the skill set that matches the
 * user's active quick-slot set, and keys both potion slot lists by Offset. The other methods
 * switch the attack, attack-skill-icon and talk buttons of all three sets, write the auto-hunt
 * label, and set potion slot colliders per page.
 */
namespace NGameObject.NControl.NMainInterface
{
    public class ControlContainer : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Layout choice per skill set; ControlSet, ControlSet2 and ControlSet3 each hold one, and
        /// Initialize sets all three to TypeA.
        /// </summary>
        public enum EControlSet
        {
            TypeA,
            TypeB,
        };

        /// <summary>
        /// Assigned in the inspector; a slot's position here becomes its key in SkillTree and
        /// decides which set it joins, so reordering this list moves slots between sets.
        /// </summary>
        public System.Collections.Generic.List<SkillSlot> SkillList;

        public UnityEngine.GameObject SkillSet1;
        public UnityEngine.GameObject SkillSet2;
        public UnityEngine.GameObject SkillSet3;
        public UnityEngine.GameObject ControlTypeA;
        public UnityEngine.GameObject ControlTypeB;
        public UnityEngine.GameObject ControlTypeA2;
        public UnityEngine.GameObject ControlTypeB2;
        public UnityEngine.GameObject ControlTypeA3;
        public UnityEngine.GameObject ControlTypeB3;
        public UnityEngine.GameObject TouchMark;
        public Controller Controller;
        public UnityEngine.GameObject DisableDirection;
        public UIBase.NComponent.CUIButton SwapButtonA;
        public UIBase.NComponent.CUIButton SwapButtonB;
        public UIBase.NComponent.CUIButton LeftButton;
        public UIBase.NComponent.CUIButton RightButton;
        public UIBase.NComponent.CUIButton UpButton;
        public UIBase.NComponent.CUIButton DownButton;
        public UnityEngine.GameObject AttackTalkSet;
        public UIBase.NComponent.CUIButton AttackButton;
        public UIBase.NComponent.CUIButton TalkButton;
        public UIBase.NComponent.CUIButton AttackSkillIconButton;

        public UnityEngine.GameObject AttackTalkSet2;
        public UIBase.NComponent.CUIButton AttackButton2;
        public UIBase.NComponent.CUIButton TalkButton2;
        public UIBase.NComponent.CUIButton AttackSkillIconButton2;

        public UnityEngine.GameObject AttackTalkSet3;
        public UIBase.NComponent.CUIButton AttackButton3;
        public UIBase.NComponent.CUIButton TalkButton3;
        public UIBase.NComponent.CUIButton AttackSkillIconButton3;

        public UIBase.NComponent.CUIButton ReleaseRidingButton;
        public UIBase.NComponent.CUIButton JumpButton;
        public UIBase.NComponent.CUIButton JumpButtonOver;
        public UIBase.NComponent.CUIButton AutoHuntButton;
        public UIBase.NComponent.CUIButton DisableAutoHuntButton;
        public UIBase.NComponent.CUIText AutoRemainTimeText;
        public RideSlot RideSlot;
        public SetItemRideSlot SetItemRideSlot;
        public System.Collections.Generic.List<PetSlot> ListPetSlot;
        public PetSlot PetSlot0;
        public PetSlot PetSlot1;
        public PetSlot PetSlot2;
        public System.Collections.Generic.List<PotionSlot> ListPotionSlot;
        public System.Collections.Generic.List<PotionSlot> ListPotionViewSlot;
        public UIBase.NComponent.CUISwipe SwipeQuickSlot;
        public PotionSlot HPPotionSlot;
        public PotionSlot MPPotionSlot;
        public UnityEngine.GameObject DirectionDeco;

        /// <summary>
        /// Maps a position in SkillList to its slot and holds every slot whatever its Parent;
        /// Initialize rebuilds it from scratch.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, SkillSlot> skillTree = new System.Collections.Generic.Dictionary<int, SkillSlot>();
        public System.Collections.Generic.Dictionary<int, SkillSlot> SkillTree { get { return skillTree; } }

        /// <summary>
        /// Slots split by Parent and by position: positions 0 to 9 go to the unsuffixed lists, 10
        /// to 19 to the "2" lists and 20 upward to the "3" lists, with TypeA slots in the A lists
        /// and TypeB slots in the B lists.
        /// </summary>
        private System.Collections.Generic.List<SkillSlot> skillListA = new System.Collections.Generic.List<SkillSlot>();
        private System.Collections.Generic.List<SkillSlot> skillListB = new System.Collections.Generic.List<SkillSlot>();
        private System.Collections.Generic.List<SkillSlot> skillListA2 = new System.Collections.Generic.List<SkillSlot>();
        private System.Collections.Generic.List<SkillSlot> skillListB2 = new System.Collections.Generic.List<SkillSlot>();
        private System.Collections.Generic.List<SkillSlot> skillListA3 = new System.Collections.Generic.List<SkillSlot>();
        private System.Collections.Generic.List<SkillSlot> skillListB3 = new System.Collections.Generic.List<SkillSlot>();
        //! 타입 A의 스킬 리스트.
        public System.Collections.Generic.List<SkillSlot> SkillListA { get { return skillListA; } }
        //! 타입 B의 스킬 리스트.
        public System.Collections.Generic.List<SkillSlot> SkillListB { get { return skillListB; } }
        public System.Collections.Generic.List<SkillSlot> SkillListA2 { get { return skillListA2; } }
        public System.Collections.Generic.List<SkillSlot> SkillListB2 { get { return skillListB2; } }
        public System.Collections.Generic.List<SkillSlot> SkillListA3 { get { return skillListA3; } }
        public System.Collections.Generic.List<SkillSlot> SkillListB3 { get { return skillListB3; } }

        /// <summary>
        /// Potion slots keyed by Offset, one table for the usable slots and one for the view slots;
        /// each Offset may appear only once per table.
        /// </summary>
        private System.Collections.Generic.Dictionary<byte, PotionSlot> potionSlotTree = new System.Collections.Generic.Dictionary<byte, PotionSlot>();
        public System.Collections.Generic.Dictionary<byte, PotionSlot> PotionSlotTree { get { return potionSlotTree; } }
        private System.Collections.Generic.Dictionary<byte, PotionSlot> potionSlotViewTree = new System.Collections.Generic.Dictionary<byte, PotionSlot>();
        public System.Collections.Generic.Dictionary<byte, PotionSlot> PotionSlotViewTree { get { return potionSlotViewTree; } }

        /// <summary>
        /// Label colours for the auto-hunt text: AutoHuntTimeColor while a remaining time is shown,
        /// AutoColor while it reads "AUTO"; both are set in Initialize, so SetAutoHuntRemainTime
        /// relies on Initialize having run.
        /// </summary>
        private UnityEngine.Color32 AutoHuntTimeColor;
        private UnityEngine.Color32 AutoColor;

        /// <summary>
        /// Written only through SetLastDirectionControlTick and read by other code through
        /// LastDirectionControlTick.
        /// </summary>
        private ulong lastDirectionControlTick;
        public ulong LastDirectionControlTick { get { return lastDirectionControlTick; } }

        /// <summary>
        /// SetOnAttackButton() clears this flag; nothing else in this class sets it.
        /// </summary>
        public bool IsTalking;

        public EControlSet ControlSet { get; set; }
        public EControlSet ControlSet2 { get; set; }
        public EControlSet ControlSet3 { get; set; }

        /// <summary>
        /// Rebuilds every table from the inspector lists, so calling it again gives the same result
        /// instead of adding duplicates.
        /// </summary>
        public void Initialize()
        {
            
            AutoHuntTimeColor = new UnityEngine.Color32(145, 250, 253, 255); 
            AutoColor = new UnityEngine.Color32(255, 255, 255, 255);

            // Clearing first matters because Dictionary.Add throws on a key that is already
            // present, so a second call would fail at the first slot.
            this.skillTree.Clear();
            this.skillListA.Clear();
            this.skillListB.Clear();
            this.skillListA2.Clear();
            this.skillListB2.Clear();
            this.skillListA3.Clear();
            this.skillListB3.Clear();

            int index = 0;
            foreach (SkillSlot skillSlot in this.SkillList)
            {
                // Each slot is reset before it is registered.
                skillSlot.Clear();

                this.skillTree.Add(index, skillSlot);

                // Example: the slot at position 12 with Parent TypeB lands in SkillTree[12] and
                // skillListB2. A Parent other than these two leaves the slot only in SkillTree.
                if (skillSlot.Parent == SkillSlot.EParent.TypeA)
                {
                    if (index <= 9 )
                    {
                        this.skillListA.Add(skillSlot);
                    }
                    else if (index > 9 && index <= 19)
                    {
                        this.skillListA2.Add(skillSlot);
                    }
                    else if (index > 19)
                    {
                        this.skillListA3.Add(skillSlot);                    
                    }
                }
                else if (skillSlot.Parent == SkillSlot.EParent.TypeB)
                {
                    if (index <= 9 )
                    { 
                        this.skillListB.Add(skillSlot);
                    }
                    else if (index > 9 && index <= 19)
                    {
                        this.skillListB2.Add(skillSlot);
                    }
                    else if (index > 19)
                    {
                        this.skillListB3.Add(skillSlot);
                    }
                }
                // The index advances for every slot, including slots placed in no list, so the
                // keys stay equal to positions in SkillList.
                ++index;
            }

            // Every set starts on TypeA: the TypeA objects are shown and the TypeB ones are hidden
            // for all three sets.
            this.ControlSet = EControlSet.TypeA;
            this.ControlSet2 = EControlSet.TypeA;
            this.ControlSet3 = EControlSet.TypeA;
            this.ControlTypeA.SetActive(true);
            this.ControlTypeB.SetActive(false);
            this.ControlTypeA2.SetActive(true);
            this.ControlTypeB2.SetActive(false);
            this.ControlTypeA3.SetActive(true);
            this.ControlTypeB3.SetActive(false);

            // Shows only the skill set that matches the user's active quick-slot set. A value
            // other than 0, 1 or 2 leaves all three objects as they were.
            switch (Logic.Static.Entity.User.QuickSlot.ActiveSkillSet)
            {
                case 0:
                    this.SkillSet1.SetActive(true);
                    this.SkillSet2.SetActive(false);
                    this.SkillSet3.SetActive(false);
                    break;
                case 1:
                    this.SkillSet1.SetActive(false);
                    this.SkillSet2.SetActive(true);
                    this.SkillSet3.SetActive(false);
                    break;
                case 2:
                    this.SkillSet1.SetActive(false);
                    this.SkillSet2.SetActive(false);
                    this.SkillSet3.SetActive(true);
                    break;
            }

            this.potionSlotTree.Clear();
            foreach (PotionSlot PotionSlot in this.ListPotionSlot)
            {
                // The assert flags a repeated Offset; Dictionary.Add would throw on one anyway.
                Swift.Infra.Trace.Assert(!this.potionSlotTree.ContainsKey(PotionSlot.Offset));
                this.potionSlotTree.Add(PotionSlot.Offset, PotionSlot);
            }

            this.potionSlotViewTree.Clear();
            // The view slots follow the same one-slot-per-Offset rule in their own table.
            foreach (PotionSlot PotionSlot in this.ListPotionViewSlot)
            {
                Swift.Infra.Trace.Assert(!this.potionSlotViewTree.ContainsKey(PotionSlot.Offset));
                this.potionSlotViewTree.Add(PotionSlot.Offset, PotionSlot);
            }
        }

        public void SetLastDirectionControlTick(ulong tick)
        {
            this.lastDirectionControlTick = tick;
        }


        /// <summary>
        /// Swaps the plain attack button for the attack-skill icon in the set whose range ends at
        /// the slot: 9 for the first set, 19 for the second and 29 for the third. Any other index
        /// does nothing.
        /// </summary>
        public void SetOnAttackSkillButton(int slotIndex)
        {
            if (slotIndex == 9)
            {
                this.AttackButton.Disable();
                this.AttackSkillIconButton.Enable();
            }
            else if (slotIndex == 19)
            {
                this.AttackButton2.Disable();
                this.AttackSkillIconButton2.Enable();
            }
            else if (slotIndex == 29)
            {
                this.AttackButton3.Disable();
                this.AttackSkillIconButton3.Enable();
            }

            
        }


        /// <summary>
        /// Does the reverse of SetOnAttackSkillButton for the same three indices and also calls
        /// InitState on both buttons after switching them; any other index does nothing.
        /// </summary>
        public void SetOnAttackButton(int slotIndex)
        {
            if (slotIndex == 9)
            {
                this.AttackButton.Enable();
                this.AttackButton.InitState();
                this.AttackSkillIconButton.Disable();
                this.AttackSkillIconButton.InitState();
            }
            else if(slotIndex == 19)
            {
                this.AttackButton2.Enable();
                this.AttackButton2.InitState();
                this.AttackSkillIconButton2.Disable();
                this.AttackSkillIconButton2.InitState();
            }
            else if (slotIndex == 29)
            {
                this.AttackButton3.Enable();
                this.AttackButton3.InitState();
                this.AttackSkillIconButton3.Disable();
                this.AttackSkillIconButton3.InitState();
            }

            
        }

        /// <summary>
        /// Calls InitState on the attack and talk buttons of all three sets without changing
        /// whether they are enabled.
        /// </summary>
        public void SetAttackTalkButtonInitState()
        {

            this.AttackButton.InitState();
            this.TalkButton.InitState();
            this.AttackButton2.InitState();
            this.TalkButton2.InitState();
            this.AttackButton3.InitState();
            this.TalkButton3.InitState();
        }

        /// <summary>
        /// Puts every set into talk mode, with both attack variants disabled and the talk button
        /// enabled, and calls InitState after each change.
        /// </summary>
        public void SetOnTalkButton()
        {

            this.AttackButton.Disable();
            this.AttackButton.InitState();
            this.AttackButton2.Disable();
            this.AttackButton2.InitState();
            this.AttackButton3.Disable();
            this.AttackButton3.InitState();

            this.AttackSkillIconButton.Disable();
            this.AttackSkillIconButton.InitState();
            this.AttackSkillIconButton2.Disable();
            this.AttackSkillIconButton2.InitState();
            this.AttackSkillIconButton3.Disable();
            this.AttackSkillIconButton3.InitState();

            this.TalkButton.Enable();
            this.TalkButton.InitState();
            this.TalkButton2.Enable();
            this.TalkButton2.InitState();
            this.TalkButton3.Enable();
            this.TalkButton3.InitState();
        }

        /// <summary>
        /// Leaves talk mode in all three sets and clears IsTalking. For each set, a skill in the
        /// user's quick-slot SkillTree at key 9, 19 or 29 shows the skill icon button, and an empty
        /// key shows the plain attack button. Example: a skill only at 19 gives the icon in set two
        /// and plain attack in sets one and three.
        /// </summary>
        public void SetOnAttackButton()
        {
            this.TalkButton.Disable();
            this.TalkButton.InitState();
            this.TalkButton2.Disable();
            this.TalkButton2.InitState();
            this.TalkButton3.Disable();
            this.TalkButton3.InitState();
            this.IsTalking = false;

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill;
            // Only whether the key is present matters; the skill value itself is not used.
            if (Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue((byte)9, out skill))
            {
                this.AttackSkillIconButton.Enable();
                this.AttackButton.Disable();
            }
            else
            {
                this.AttackSkillIconButton.Disable();
                this.AttackButton.Enable();
            }

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill2;
            if (Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue((byte)19, out skill2))
            {
                this.AttackSkillIconButton2.Enable();
                this.AttackButton2.Disable();
            }
            else
            {
                this.AttackSkillIconButton2.Disable();
                this.AttackButton2.Enable();
            }

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill3;
            if (Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue((byte)29, out skill3))
            {
                this.AttackSkillIconButton3.Enable();
                this.AttackButton3.Disable();
            }
            else
            {
                this.AttackSkillIconButton3.Disable();
                this.AttackButton3.Enable();
            }

            // InitState runs on all six buttons only after every enable or disable decision has
            // been made.
            this.AttackButton.InitState();
            this.AttackButton2.InitState();
            this.AttackButton3.InitState();

            this.AttackSkillIconButton.InitState();
            this.AttackSkillIconButton2.InitState();
            this.AttackSkillIconButton3.InitState();
        }

        /// <summary>
        /// 오토 헌트 잔여 시간 갱신
        /// </summary>
        public void SetAutoHuntRemainTime(bool isSetTime)
        {
            // With isSetTime false the label reads "AUTO" in AutoColor. It reads the same when the
            // field's world has EnableControl set and UnlimitAutoPlay off, so a time is shown only
            // in the remaining case.
            if (isSetTime)
            {
                var gameObject = NGameObject.NObject.Static.Instance.Field;
                var world = gameObject.World.Flyweight.Logic;
                if (world.EnableControl && world.UnlimitAutoPlay == false)
                {
                    this.AutoRemainTimeText.SetColor(this.AutoColor);
                    string staminaTime = string.Format("AUTO");
                    this.AutoRemainTimeText.SetText(staminaTime);
                }
                else
                {
                    int maxAutoHuntTime = 0;
                    int dailyAutoHuntTime = 0;
                    int remainTime = 0;
                    int totalRemainTime = 0;
                    // All four values are filled by this call; the divisions below treat
                    // remainTime as seconds.
                    Logic.NPerform.NLogic.NProcess.Stamina.GetAutoPlayTimeLength(out maxAutoHuntTime, out dailyAutoHuntTime, out remainTime, out totalRemainTime);

                    // tempMinute holds whole hours, which are folded into tempRemainMinute so the
                    // label shows total minutes and leftover seconds. Example: remainTime 3725
                    // gives tempMinute 1, tempRemainMinute 125 / 60 + 60 = 62 and tempRemainSecond
                    // 5.
                    int tempMinute = remainTime / 3600;
                    int tempRemainMinute = remainTime % 3600 / 60 + (tempMinute * 60);
                    int tempRemainSecond = remainTime % 3600 % 60;
                    // When the total remaining time is at most maxAutoHuntTime minus
                    // dailyAutoHuntTime, both figures are shown as zero. Example: max 7200, daily
                    // 3600 and total 3000 give 3000 <= 3600, so 0 and 0.
                    if (totalRemainTime <= (maxAutoHuntTime - dailyAutoHuntTime))
                    {
                        tempRemainMinute = 0;
                        tempRemainSecond = 0;
                    }
                    // Minutes are passed as argument 0 and seconds as argument 1 to the localized
                    // format.
                    string remainTimeFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AutoPlayPopup_RemainTimeTag");
                    string staminaTime = string.Format(remainTimeFormat, tempRemainMinute, tempRemainSecond);
                    this.AutoRemainTimeText.SetText(staminaTime);
                    this.AutoRemainTimeText.SetColor(this.AutoHuntTimeColor);
                }
            }
            else
            {
                this.AutoRemainTimeText.SetColor(this.AutoColor);
                string staminaTime = string.Format("AUTO");
                this.AutoRemainTimeText.SetText(staminaTime);
            }
        }

        /// <summary>
        /// Turns on the colliders of the usable potion slots on the given page and turns off all
        /// others. Page p covers Offsets p*4 to p*4+3, so Page 1 enables Offsets 4 to 7. In the
        /// second pass, over the view table, every slot fails the i == 0 test, so all view slot
        /// colliders are switched off.
        /// </summary>
        public void SetPotionSlotCollider(int Page)
        {
            System.Collections.Generic.Dictionary<byte, PotionSlot> temp = potionSlotTree;
            for (int i = 0; i < 2; i++)
            {
                if (i == 1)
                {
                    temp = potionSlotViewTree;
                }
                foreach (var data in temp)
                {
                    var slot = data.Value;
                    if (slot.Offset >= Page * 4 && slot.Offset < (Page + 1) * 4 && i == 0)
                    {
                        // The active and inactive buttons of a slot always get the same collider
                        // state.
                        slot.ActiveButton.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                        slot.InActiveButton.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                    }
                    else
                    {
                        slot.ActiveButton.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                        slot.InActiveButton.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                    }
                            
                }
            }            
        }
    }
}
