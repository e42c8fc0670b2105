/*
 * Builds and shows a follow list of either online friends or the party leader, with one
 * FriendListItem row per entry. Each row gets the character number and name in its SelectUserData,
 * a job icon from the job table, channel and world-name texts, and a new BtnFollow handler with
 * the row as its return key. The parameterless Open always lists friends. Open(EType) chooses
 * friends or party from its argument and stores that choice in OpenType. Close sets the player's
 * CallPartyFollow flag, destroys the rows, empties the list and hides the popup.
 */
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using NGameProcess.NField.NFunction;
using UnityEngine;
using System;

namespace NGameObject.NControl.NUserList.NPopup
{
    public class FriendFollow : MonoBehaviour
    {
        /// <summary>
        /// Chooses the source that Open(EType) lists and the title it shows. Friend lists online
        /// friends; Party lists only the party leader.
        /// </summary>
        public enum EType
        {
            Friend = 0,
            Party  = 1,
        }

        #region CacheBind
        public FriendFollowHelp FriendFollowHelp;

        public CUIButton BtnHelp;

        public CUIButton BtnClose;

        public CUIText TextFollowCount;

        public CUIText TextInitRemainTime;

        public GameObject BlankObject;

        public CUIListNew FriendList;

        public GameObject Title_Friend;

        public GameObject Title_Party;
        #endregion

        /// <summary>
        /// Only Open(EType) sets this field; the parameterless Open leaves it as it was.
        /// </summary>
        private EType OpenType;

        /// <summary>
        /// Shows the popup with the friend title and the blank placeholder before any rows are
        /// built. The placeholder therefore stays visible when friend data is missing or no friend
        /// is online.
        /// </summary>
        public void Open()
        {
            this.gameObject.SetActive(true);

            this.BlankObject.SetActive(true);
            Title_Friend.SetActive(true);
            Title_Party.SetActive(false);

            StackBackButton.Push(this.BtnClose);

            Logic.NFeature.User rUser = Logic.Static.Entity.User;
            Logic.NFeature.NProperty.Friend rFriend = rUser.Friend;
            // Without friend data the method returns at once: the popup stays open with the
            // placeholder, and the list is neither repositioned nor sorted.
            if (null == rFriend)
            {
                return;
            }

            foreach (var rPair in rFriend.Tree)
            {
                Logic.NFeature.NProperty.Friend.Info rInfo = rPair.Value;

                var rFriendData = rInfo.FriendData;
                if (null == rFriendData)
                {
                    continue;
                }

                // Offline friends are skipped, so every row here belongs to an online friend.
                if (false == rFriendData.Online)
                {
                    continue;
                }

                string worldName = string.Empty;
                // A WorldIndex of 0, or one that the world table does not contain, leaves the
                // position text empty. Otherwise the world's name key is turned into text through
                // the language table.
                if (0 != rFriendData.WorldIndex)
                {
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight rWorldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(rFriendData.WorldIndex);
                    if (null != rWorldFlyweight)
                    {
                        var rClientFlyweight = rWorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                        worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(rClientFlyweight.WorldName);
                    }
                }

                // The added object is cast to FriendListItem. The lines below depend on the list's
                // items carrying that component.
                var rObject = FriendList.Add(new UIBase.NComponent.NList.ListItem(), false);
                var rItem = rObject as NFriendFollow.FriendListItem;

                rItem.SelectUserData.CharNo = rFriendData.CharNo;
                // Handle is set to 0, so only CharNo and CharName describe the target in this
                // row's SelectUserData.
                rItem.SelectUserData.Handle = 0;
                rItem.SelectUserData.CharName = rFriendData.Name;

                Logic.NTable.NFlyweight.NCharacter.Job.Flyweight rJobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(rFriendData.JobIndex);
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight rClientFlyweight1 = rJobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                
                rItem.JopSprite.SetSprite(rClientFlyweight1.IconName.Value);
                rItem.TextName.SetText(rFriendData.Name);
                rItem.TextChannel.SetText(rFriendData.ChannelIndex.ToString());
                rItem.TextPosition.SetText(worldName);

                // Each row gets its own handler instance, and the row itself is passed as the
                // button's return key, so the row and its SelectUserData travel with the press.
                rItem.BtnFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NFriendFollow.BtnFollow();
                rItem.BtnFollow.SetReturnKey(rItem);
            }

            // Positions are reset and rows sorted only after every row has been added. The
            // placeholder is hidden once at least one row exists.
            this.FriendList.ResetPosition();
            this.FriendList.Sort();

            if (0 != this.FriendList.Count)
            {
                this.BlankObject.SetActive(false);
            }
        }

        /// <summary>
        /// For Friend this runs the same steps as Open() and also stores openType. For Party it
        /// lists the party leader instead. Titles are switched only inside the two branches, so any
        /// other value shows the popup with the placeholder and leaves the titles unchanged.
        /// </summary>
        public void Open(EType openType)
        {
            this.gameObject.SetActive(true);

            this.BlankObject.SetActive(true);

            StackBackButton.Push(this.BtnClose);

            Logic.NFeature.User rUser = Logic.Static.Entity.User;
            {
                OpenType = openType;

                if (EType.Friend == openType)
                {
                    Title_Friend.SetActive(true);
                    Title_Party.SetActive(false);

                    Logic.NFeature.NProperty.Friend rFriend = rUser.Friend;
                    if (null == rFriend)
                    {
                        return;
                    }

                    foreach (var rPair in rFriend.Tree)
                    {
                        Logic.NFeature.NProperty.Friend.Info rInfo = rPair.Value;

                        var rFriendData = rInfo.FriendData;
                        if (null == rFriendData)
                        {
                            continue;
                        }

                        if (false == rFriendData.Online)
                        {
                            continue;
                        }

                        string worldName = string.Empty;
                        if (0 != rFriendData.WorldIndex)
                        {
                            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight rWorldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(rFriendData.WorldIndex);
                            if (null != rWorldFlyweight)
                            {
                                var rClientFlyweight = rWorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                                worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(rClientFlyweight.WorldName);
                            }
                        }

                        var rObject = FriendList.Add(new UIBase.NComponent.NList.ListItem(), false);
                        var rItem = rObject as NFriendFollow.FriendListItem;

                        rItem.SelectUserData.CharNo = rFriendData.CharNo;
                        rItem.SelectUserData.Handle = 0;
                        rItem.SelectUserData.CharName = rFriendData.Name;

                        Logic.NTable.NFlyweight.NCharacter.Job.Flyweight rJobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(rFriendData.JobIndex);
                        ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight rClientFlyweight1 = rJobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                        
                        rItem.JopSprite.SetSprite(rClientFlyweight1.IconName.Value);
                        rItem.TextName.SetText(rFriendData.Name);
                        rItem.TextChannel.SetText(rFriendData.ChannelIndex.ToString());
                        rItem.TextPosition.SetText(worldName);

                        rItem.BtnFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NFriendFollow.BtnFollow();
                        rItem.BtnFollow.SetReturnKey(rItem);
                    }

                    this.FriendList.ResetPosition();
                    this.FriendList.Sort();

                    if (0 != this.FriendList.Count)
                    {
                        this.BlankObject.SetActive(false);
                    }
                }
                else if(EType.Party == openType)
                {
                    Title_Friend.SetActive(false);
                    Title_Party.SetActive(true);

                    Logic.NFeature.Party rParty = rUser.Property.Player.Party;
                    // With no party the method returns after showing the party title and the
                    // placeholder, and no rows are added.
                    if (null == rParty)
                    {
                        return;
                    }

                    // Walks every partner but adds a row only for the one whose CharNo equals the
                    // leader's. When Leader is null, no row is added.
                    foreach (var rPair in rParty.UserTree)
                    {
                        Logic.NFeature.Party.Partner rPartner = rPair.Value;
                        {
                            if (null != rParty.Leader && rParty.Leader.CharNo == rPair.Value.CharNo)
                            {
                                string worldName = string.Empty;
                                // The world name comes straight from the partner's World entry.
                                // The position text stays empty when World is null.
                                if (null != rPartner.World)
                                {
                                    var rClientFlyweight = rPartner.World.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                                    worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(rClientFlyweight.WorldName);
                                }

                                var rObject = FriendList.Add(new UIBase.NComponent.NList.ListItem(), false);
                                var rItem = rObject as NFriendFollow.FriendListItem;

                                rItem.SelectUserData.CharNo = rPartner.CharNo;
                                rItem.SelectUserData.Handle = 0;
                                rItem.SelectUserData.CharName = rPartner.CharName;

                                Logic.NTable.NFlyweight.NCharacter.Job.Flyweight rJobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(rPartner.JopIndex);
                                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight rClientFlyweight1 = rJobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                        
                                rItem.JopSprite.SetSprite(rClientFlyweight1.IconName.Value);
                                rItem.TextName.SetText(rPartner.CharName);
                                // The channel shown is the one this client is connected to; it is
                                // not read from the partner.
                                rItem.TextChannel.SetText(Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex.ToString());
                                rItem.TextPosition.SetText(worldName);

                                rItem.BtnFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NFriendFollow.BtnFollow();
                                rItem.BtnFollow.SetReturnKey(rItem);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                    this.FriendList.ResetPosition();
                    this.FriendList.Sort();

                    if (0 != this.FriendList.Count)
                    {
                        this.BlankObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets CallPartyFollow on the player first. The row GameObjects are then destroyed before
        /// ListItem is cleared, so the next Open builds on an empty list.
        /// </summary>
        public void Close()
        {
            Logic.Static.Entity.User.Property.Player.CallPartyFollow = true;

            for (int i = 0; i < FriendList.ListItem.Count; ++i )
            {
                UIBase.NComponent.NList.ListItem rItem = this.FriendList.ListItem[i];
                Destroy(rItem.Item.gameObject);
            }

            FriendList.ListItem.Clear();

            this.gameObject.SetActive(false);
        }
    }
}
