/*
 * Opens the panel showing another player's profile and fills it from the Info passed to Process.
 * Process starts the UI load only when Field holds no SelectUser yet, and keeps the info on the
 * new object. The loader's callback then wires button handlers and fills in name, guild, job,
 * level, location, online-dependent button states, equipment, pets, jewels and a character
 * preview. The avatar texture loads on its own and is applied in LoadCompleteTexture. All steps
 * share state through Field.SelectUser.
 */
using System;
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField.NHandler.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NFeature;
using Logic.NFeature.NProperty.NBattler;
using Option = Logic.NFeature.NProperty.NBattler.Option;
using static Logic.NConfig.UserView;
using Swift.Infra;
using NSelectUser = NGameProcess.NField.NHandler.NControl.NSelectUser;
using SelectUser = NGameObject.NObject.NField.NControl.SelectUser;

namespace NGameProcess.NField.NFunction
{
    public static class UserInfo
    {
        public static void Process(Info info)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            // A non-null SelectUser means a panel is already open or loading, so a second request
            // is ignored rather than replacing it.
            if (null != field.SelectUser)
            {
                return;
            }
            field.SelectUser = Loader<SelectUser>.Load(LoadComplete);
            // info is stored only after Load returns, yet LoadComplete reads info.view, so the
            // load callback must not run before Process finishes.
            field.SelectUser.info = info;
        }
        
        // OnSuccess
        private static void LoadComplete(SelectUser objectControl)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            // The object handed back by the loader must be the one Process stored in Field; every
            // step below reads through Field.
            Trace.Assert(objectControl == field.SelectUser);
            field.SelectUser.Control.Enable(true);
            field.SelectUser.Control.Info.BtnClose.Handler = new NSelectUser.Close();
            field.SelectUser.Control.Info.BtnGuild.Handler = new NSelectUser.Guild();
            field.SelectUser.Control.Info.BtnGuildDisable.Handler = new NSelectUser.GuildDisable();
            field.SelectUser.Control.Info.BtnFriend.Handler = new NSelectUser.Friend();
            field.SelectUser.Control.Info.BtnFriendDisable.Handler = new NSelectUser.FriendDisable();
            field.SelectUser.Control.Info.BtnParty.Handler = new NSelectUser.Party();
            field.SelectUser.Control.Info.BtnPartyDisable.Handler = new NSelectUser.PartyDisable();
            // Whisper, ChatBlock and ChatPossible handlers capture the target's charNo (and name)
            // when the panel opens.
            field.SelectUser.Control.Info.BtnWhisper.Handler = new NSelectUser.Whisper(field.SelectUser.info.view.charNo, field.SelectUser.info.view.charName);
            field.SelectUser.Control.Info.BtnWhisperDisable.Handler = new NSelectUser.WhisperDisable();
            field.SelectUser.Control.Info.BtnChatBlock.Handler = new NSelectUser.ChatBlock(field.SelectUser.info.view.charNo);
            field.SelectUser.Control.Info.BtnChatPossible.Handler = new NSelectUser.ChatPossible(field.SelectUser.info.view.charNo);
            // Registering BtnClose on the back-button stack lets the device back action close this
            // panel like the close button.
            NGameObject.NControl.StackBackButton.Push(field.SelectUser.Control.Info.BtnClose);
            field.SelectUser.Control.Tab.Link(new NSelectUser.SelectTab());
            field.SelectUser.Control.EquipInfo.Group.Link(new NSelectUser.SelectEquipSlot());
            field.SelectUser.Control.Info.BtnItemInfo.SetState(true, true);
            field.SelectUser.Control.Info.BtnPetInfo.SetState(false, true);
            // Chat block is the default; the scan below swaps to the chat-possible button when the
            // target is already blocked.
            field.SelectUser.Control.Info.BtnChatBlock.SetActive(true);
            field.SelectUser.Control.Info.BtnChatPossible.SetActive(false);
            if(null != Logic.Static.Entity.User.Property.Player.ChatBlockList)
            {
                for (int i = 0; i < Logic.Static.Entity.User.Property.Player.ChatBlockList.Count; i++ )
                {
                    // Linear search that stops at the first matching charNo; a null list leaves
                    // the default block button shown.
                    if (Logic.Static.Entity.User.Property.Player.ChatBlockList[i] == field.SelectUser.info.view.charNo)
                    {
                        field.SelectUser.Control.Info.BtnChatBlock.SetActive(false);
                        field.SelectUser.Control.Info.BtnChatPossible.SetActive(true);
                        break;
                    }
                }
            }
            // 유저 Id 선언
            NGameObject.NControl.SelectUser selectuser = global::NGameObject.NObject.Static.Instance.Field.SelectUser.Control;
            selectuser.Enable(true);
            selectuser.CharNo = field.SelectUser.info.view.charNo;
            selectuser.CharName = field.SelectUser.info.view.charName;
            selectuser.UserHandle = field.SelectUser.info.view.handle;

            // 이름 & 소속길드
            selectuser.Info.TextName.SetText(field.SelectUser.info.view.charName);
            // An empty guild name means no guild: only the disabled guild marker is shown, and the
            // name text is set empty below.
            if(field.SelectUser.info.view.guildName.Equals(string.Empty))
            {
                selectuser.Info.GuildEnable.SetActive(false);
                selectuser.Info.GuildDisable.SetActive(true);
            }
            else
            {
                selectuser.Info.GuildEnable.SetActive(true);
                selectuser.Info.GuildDisable.SetActive(false);
            }
            selectuser.Info.TextGuildName.SetText(field.SelectUser.info.view.guildName);

            // 직업
            Logic.NTable.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = field.SelectUser.info.view.jobFlyweight;
            // The job entry's pair is cast to the client-side table type, which supplies both the
            // localized job name and the thumbnail used for the avatar.
            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFw = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            selectuser.Info.TextJobName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(jobFw.JobName.Value));

            // 레벨
            selectuser.Info.TextLevel.SetText(field.SelectUser.info.view.levelFlyweight.Level.Index.Value.ToString());

            // 아바타
            field.SelectUser.Control.Info.Texture.Resource =
                NBase.NProcess.NPerform.Resource.AsyncLoadTexture(jobFw.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200);
            
            // 위치
            string WorldName = string.Empty;
            // worldIndex 0 means no location, leaving the place text empty; an index not found in
            // the table also leaves it empty.
            if(0 != field.SelectUser.info.view.worldIndex)
            {
                Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(field.SelectUser.info.view.worldIndex);
                if(null != worldFlyweight)
                {
                    ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldFw = worldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                    if(worldFlyweight.StarForce.Count > 0)
                    {
                        // A world with a StarForce count gets a prefix, e.g. count 3 gives "<★3> "
                        // followed by the localized world name.
                        WorldName = "<★" + worldFlyweight.StarForce.Count + "> " + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldFw.WorldName);
                    }
                    else
                    {
                        WorldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldFw.WorldName);
                    }
                }
            } 
            selectuser.Info.TextPlace.SetText(WorldName);
            // 귓속말, 파티, 친구, 길드신청 활성화됐는지 체크하자.

            // 0. 마지막 생존시간이 로그아웃시간 이후이고, 현재시간이 생존시간+유지시간 이전이면 접속 중인 유저임. 이 때만 활성화상태가 됨.
            bool isOnUserOnlyTime = false;
            System.DateTime userLoginTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // The config value is in milliseconds; integer division gives whole seconds, e.g.
            // 90000 becomes 90.
            int conditionTime = Logic.NConfig.Static.NLogic.Account.dbAliverTimeLength / 1000; // ms를 초로 변경.
            System.DateTime userLogoutTime = field.SelectUser.info.view.aliveTime.AddSeconds(conditionTime);

            // Online only if the last alive time is not before the last logout and now is before
            // aliveTime plus the window, e.g. still online 60 s after aliveTime with a 90 s
            // window, offline at 91 s.
            if (field.SelectUser.info.view.aliveTime >= field.SelectUser.info.view.logoutTime && userLoginTime < userLogoutTime)
            {
                isOnUserOnlyTime = true;
            }

            // All four buttons start disabled with generic messages; the checks below overwrite
            // this, so a later call wins.
            selectuser.Info.WhisperButtonDisable("SelectUser_Btn_Whisper_Disable_Message");
            selectuser.Info.PartyButtonDisable("SelectUser_Btn_Party_Disable_Message");
            selectuser.Info.FriendButtonDisable("SelectUser_Btn_Friend_Disable_Message");
            selectuser.Info.GuildButtonDisable("SelectUser_Btn_Guild_Disable_Message");

            // 1. 자기 자신을 선택했으면 모두 비활성화
            var bSelf = Logic.Static.Entity.User;
            ulong id = bSelf.Property.Player.CharNo;
            // Selecting one's own character keeps all four disabled but swaps in self-specific
            // messages.
            if (id == field.SelectUser.info.view.charNo)
            {
                selectuser.Info.WhisperButtonDisable("SelectUser_Whisper_Not_Self");
                selectuser.Info.PartyButtonDisable("SelectUser_Invite_Not_Self");
                selectuser.Info.FriendButtonDisable("SelectUser_Invite_Not_Self");
                selectuser.Info.GuildButtonDisable("SelectUser_Invite_Not_Self");
            }

            // 2. 로그인 상태가 아니면 다 Back
            if (id != field.SelectUser.info.view.charNo && isOnUserOnlyTime)
            {
                // 귓속말
                selectuser.Info.WhisperButtonEnable();

                // 파티 : 로그인된 사람이면 제한 X
                selectuser.Info.PartyButtonEnable();

                // Party invites stay disabled when the viewer's party has a Leader set.
                if (bSelf.Property.Player.Party != null)
                {
                    if (bSelf.Property.Player.Party.Leader != null)
                    {
                        selectuser.Info.PartyButtonDisable("SelectUser_Btn_Party_Disable_Message_NotLeader");
                    }
                }

                // 친구 : 로그인 되어있는 사람에게만 신청 가능, 친구에게 신청 X
                selectuser.Info.FriendButtonEnable();
                Logic.NFeature.NProperty.Friend.Info search = bSelf.Friend.Search(field.SelectUser.info.view.charNo);
                // A target already in the viewer's friend list cannot be sent another request.
                if (search != null)
                {
                    selectuser.Info.FriendButtonDisable("SelectUser_Btn_Friend_Disable_Message_Friend_User");
                }

                // 길드 : 로그인된 진급자에게만 신청 가능
                selectuser.Info.GuildButtonEnable();
                Logic.NFeature.Guild guild = bSelf.Property.Guilder.Guild;
                if(guild != null)
                {
                    if(Guild.IsGuildLeader(bSelf))
                    {
                        // A guild leader can invite only targets at or above the guild's join
                        // level, e.g. join level 30 blocks a level 25 target.
                        if(guild.guildJoinLevel > field.SelectUser.info.view.levelFlyweight.Level.Index.Value)
                        {
                            selectuser.Info.GuildButtonDisable("SelectUser_Btn_Guild_Disable_Message_NotJoinCondition");
                        }
                    }
                    else
                    {
                        selectuser.Info.GuildButtonDisable("SelectUser_Btn_Guild_Disable_Message_NotLeader");
                    }
                }
                else
                {
                    selectuser.Info.GuildButtonDisable("SelectUser_Btn_Guild_Disable_Message_NotJoinGuild");
                }

                // Checked last so it overrides every earlier guild outcome: a target already in a
                // guild can never be invited.
                if(field.SelectUser.info.view.guildName.Equals(string.Empty) == false)
                {
                    selectuser.Info.GuildButtonDisable("SelectUser_Btn_Guild_Disable_Message_OtherGuilder");
                }
            }

            // 장비
            for (int i = 0; i < field.SelectUser.info.suitView.suits.Count; i++)
            {
                int itemIndex = field.SelectUser.info.suitView.suits[i];
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
                // Item indices missing from the item table are skipped, leaving their slots empty.
                if (null == itemFlyweight)
                {
                    continue;
                }
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFw = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                {
                    // 스프라이트
                    string parts = itemFlyweight.Equip.Parts.Code.Value;
                    NGameObject.NControl.NSelectUser.EquipSlot equipSlot = null;
                    byte i_numbering = 0;
                    // Slots of the same parts code are tried in order 0, 1, 2...; the first still
                    // marked IsFirst takes this item, so two items of one parts code fill two
                    // slots, and an item with no free slot is not shown.
                    while(true)
                    {
                        equipSlot = selectuser.EquipInfo.GetSlot(parts, i_numbering);
                        if(null == equipSlot)
                        {
                            break;
                        }

                        if(equipSlot.IsFirst)
                        {
                            equipSlot.IsFirst = false;
                            equipSlot.Button.SetState(true, true);
                            equipSlot.ItemIcon.SetSpriteCustomSize(itemFw.IconName, 2);
                            if(null == itemFw.Equip.Grade)
                            {
                                equipSlot.GradeIcon.Disable();
                            }
                            else
                            {
                                equipSlot.GradeIcon.SetSprite(itemFw.Equip.Grade.IconName.Value);
                            }
                            break;
                        }

                        i_numbering++;
                    }
                }
            }
            
            // 펫 정보
            foreach(var defaultPetSlot in selectuser.PetInfo.listPets)
            {
                // 기본적으로 다 비우고 들어간다.
                defaultPetSlot.Clear();
            }

            // Pet slots are cleared first, so only keys present in treePets show data; each key is
            // used directly as an index into listPets.
            foreach(var slot in field.SelectUser.info.suitView.treePets)
            {
                NGameObject.NControl.NSelectUser.ItemSlot itemSlot = selectuser.PetInfo.listPets[slot.Key];
                SuitView.Pet pet = slot.Value;

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFw = pet.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                itemSlot.SetIcon(itemFw.IconName);

                string strPetName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFw.Language);
                Option option = new Option();
                // Stats add up from the pet's base option, its level option and, with equipment,
                // the equip option plus the one equip-level option matching the equip's
                // UsableOption stat.
                option.Init();
                option.Append(pet.Flyweight.Pet.Option);
                option.Append(pet.LevelFlyweight.Option);
                if (null != pet.EquipFlyweight)
                {
                    option.Append(pet.EquipFlyweight.PetEquip.Option);
                    if (null != pet.EquipLevelFlyweight)
                    {
                        if (pet.EquipFlyweight.PetEquip.UsableOption == Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatAttack)
                        {
                            option.Append(pet.EquipLevelFlyweight.AttackOption);
                        }
                        else if (pet.EquipFlyweight.PetEquip.UsableOption == Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatDefense)
                        {
                            option.Append(pet.EquipLevelFlyweight.DefenseOption);
                        }
                        else if (pet.EquipFlyweight.PetEquip.UsableOption == Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatHealth)
                        {
                            option.Append(pet.EquipLevelFlyweight.HealthOption);
                        }
                        else if (pet.EquipFlyweight.PetEquip.UsableOption == Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatMana)
                        {
                            option.Append(pet.EquipLevelFlyweight.ManaOption);
                        }
                    }
                }

                // Stat1 to Stat4 show the summed attack, defense, health and mana values in that
                // order.
                int hp = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatAttack);
                int mana = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatDefense);
                int statValue3 = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatHealth);
                int statValue4 = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatMana);

                string strPetLevel = "Lv." + pet.LevelFlyweight.Index.Value;

                itemSlot.Level.SetText(strPetLevel);
                itemSlot.Name.SetText(strPetName);
                itemSlot.Stat1.SetText(hp.ToString());
                itemSlot.Stat2.SetText(mana.ToString());
                itemSlot.Stat3.SetText(statValue3.ToString());
                itemSlot.Stat4.SetText(statValue4.ToString());
            }
            
            // 보석
            Jewel.ResetJewelDeckSlot(selectuser.JewelInfo, field.SelectUser.info.suitView.jewelDeck, field.SelectUser.info.view.levelFlyweight.Level.Index.Value);
        
            // 캐릭터 붙이기.
            bool IsLeft = true;
            // The preview faces left unless the panel's Look winding order is clockwise.
            if(EzSpriteRoot.WINDING_ORDER.CW == selectuser.Info.Look)
            {
                IsLeft = false;
            }
            // The attached creature is kept on Field.SelectUser.
            field.SelectUser.creature = Common.AttachUserOnUI(selectuser.Info.AttachCharacter.gameObject, selectuser.Info.AttachBackGround, field.SelectUser.info, selectuser.Info.PreviewScale, IsLeft);
        }

        /// <summary>
        /// Lets Field record the loaded UI, then runs the setup above on the stored SelectUser,
        /// then applies fonts to its controls.
        /// </summary>
        private static void LoadComplete(UnityEngine.Object obj, IContext context)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.SelectUser);
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.SelectUser.Control);
        }

        private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.SelectUser selectUser = field.SelectUser.Control;
            // Applies the finished texture held in Texture.Resource to the avatar widget.
            selectUser.Info.Texture.SetTexture(selectUser.Info.Texture.Resource.Value, true);
        }

    }
}
