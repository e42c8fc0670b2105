/*
 * Builds user-side request packets, one class per request, and posts each one to the shared
 * network channel. Each class stores the values passed to its constructor. Execute opens a Swift
 * packet Writer with that request's code from Logic.NProtocol.NCode.Game.User, writes the fields
 * in a fixed order and passes the writer to Static.Entity.Channel.Post. The static Send methods
 * build a command and execute it at once; some first clean their input or change shared state.
 * Description only returns a readable label with the captured values and has no effect on what is
 * sent.
 */
namespace Logic.NPerform.NGame.NUser
{
    /// <summary>
    /// Sends one chat message string after the request code. The text is fixed at construction, and
    /// Execute writes it exactly as stored.
    /// </summary>
    public class QA_ChatAll : ICommand
    {
        private string message;

        public QA_ChatAll(string message)
        {
            this.message = message;
        }

        /// <summary>
        /// The label is the request name followed by the raw message, so "hello" gives
        /// "User.QA_ChatAll hello". Nothing from this text goes into the packet.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Format("User.QA_ChatAll {0}", message);
            }
        }

        /// <summary>
        /// The payload is the message string alone. The receiver reads fields in the order they are
        /// written, so any field added here must match the order on the receiving side.
        /// </summary>
        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ChatAll);

            writer.Write(message);

            // The writer must be complete before this call, because nothing is written to it
            // afterwards.
            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Strips three control characters from the message, then sends it straight away. A null
        /// message throws NullReferenceException at the first Replace, before any packet is built.
        /// </summary>
        public static void Send(string message)
        {
            // Tab, line feed and carriage return are deleted rather than replaced with spaces, so
            // "a\r\nb" becomes "ab" and "a\tb" becomes "ab". Spaces and all other characters pass
            // through unchanged.
            string sendMessage = message.Replace("\t", string.Empty);
            sendMessage = sendMessage.Replace("\n", string.Empty);
            sendMessage = sendMessage.Replace("\r", string.Empty);

            // Building the command and calling Execute directly skips this stripping. Only Send
            // guarantees that the three characters are gone.
            QA_ChatAll command = new QA_ChatAll(sendMessage);

            command.Execute();
        }
    }

    /// <summary>
    /// Has the same payload as the whole-channel chat command. Only the request code given to the
    /// Writer tells the two apart on the wire.
    /// </summary>
    public class QA_ChatGuild : ICommand
    {
        private string message;

        public QA_ChatGuild(string message)
        {
            this.message = message;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_ChatGuild {0}", message);
            }
        }

        public void Execute()
        {
            // The guild chat code is the only difference from the other single-string chat
            // packets.
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ChatGuild);

            writer.Write(message);

            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Applies the same tab, line-feed and carriage-return removal as the other chat Send
        /// methods. A message made only of those characters is still sent, as an empty string.
        /// </summary>
        public static void Send(string message)
        {
            string sendMessage = message.Replace("\t", string.Empty);
            sendMessage = sendMessage.Replace("\n", string.Empty);
            sendMessage = sendMessage.Replace("\r", string.Empty);

            QA_ChatGuild command = new QA_ChatGuild(sendMessage);

            command.Execute();
        }
    }

    /// <summary>
    /// Party version of the chat commands; its payload is the single message string.
    /// </summary>
    public class QA_ChatParty : ICommand
    {
        private string message;

        public QA_ChatParty(string message)
        {
            this.message = message;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_ChatParty {0}", message);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ChatParty);

            writer.Write(message);

            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Cleans the message and sends it. No length or emptiness check is made before sending.
        /// </summary>
        public static void Send(string message)
        {
            string sendMessage = message.Replace("\t", string.Empty);
            sendMessage = sendMessage.Replace("\n", string.Empty);
            sendMessage = sendMessage.Replace("\r", string.Empty);

            QA_ChatParty command = new QA_ChatParty(sendMessage);

            command.Execute();
        }
    }

    /// <summary>
    /// Private chat to one character identified by its number. The recipient number is written
    /// before the text.
    /// </summary>
    public class QA_ChatWhisper : ICommand
    {
        private ulong recvCharNo;
        private string message;

        public QA_ChatWhisper(ulong recvCharNo, string message)
        {
            this.recvCharNo = recvCharNo;
            this.message = message;
        }

        public string Description
        {
            get
            {
                // Shows both recipient and text, so 42 and "hi" give "User.QA_ChatWhisper 42 /
                // hi".
                return string.Format("User.QA_ChatWhisper {0} / {1}", recvCharNo, message);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ChatWhisper);

            // Writes the recipient first as a ulong, then the message string. The receiving side
            // must read them in this same order.
            writer.Write(recvCharNo);
            writer.Write(message);

            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Only the message is cleaned. The recipient number is passed on as given, so zero or any
        /// other value is still sent.
        /// </summary>
        public static void Send(ulong recvCharNo, string message)
        {
            string sendMessage = message.Replace("\t", string.Empty);
            sendMessage = sendMessage.Replace("\n", string.Empty);
            sendMessage = sendMessage.Replace("\r", string.Empty);

            QA_ChatWhisper command = new QA_ChatWhisper(recvCharNo, sendMessage);

            command.Execute();
        }
    }

    /// <summary>
    /// Requests a reward identified by a package index and a product index, each sent as an int.
    /// Unlike the chat commands, this class does not declare ICommand, although it has the same
    /// Description, Execute and Send members.
    /// </summary>
    class QA_CheerupReward
    {
        private int packageIndex;
        private int productIndex;

        public QA_CheerupReward(int packageIndex, int productIndex)
        {
            this.packageIndex = packageIndex;
            this.productIndex = productIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("NUser.QA_CheerupReward {0} / {1}", packageIndex, productIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_CheerupReward);

            // The package index is written before the product index. Neither value is
            // range-checked here.
            writer.Write(packageIndex);
            writer.Write(productIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int packageIndex, int productIndex)
        {
            QA_CheerupReward command = new QA_CheerupReward(packageIndex, productIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Carries six values for a shape-customization request. They are written in field order: shop
    /// index, order, isMale, the bag-item flag, the item handle and the shop time.
    /// </summary>
    class QA_CustomizeShape
    {
        /// <summary>
        /// Filled from the constructor's beautyShopIndex parameter; the parameter and the field
        /// have different names but hold the same value.
        /// </summary>
        private ushort shopIndex;
        private ushort order;
        private bool isMale;
        private bool isFirstDecrementBagItemHandle;
        private ulong itemHandle;
        /// <summary>
        /// Whatever DateTime the caller passes is sent unchanged through the Writer's DateTime
        /// overload. No time is read here.
        /// </summary>
        private System.DateTime shopInitialTime;

        public QA_CustomizeShape(ushort beautyShopIndex, ushort order, bool isMale, bool isFirstDecrementBagItemHandle, ulong itemHandle, System.DateTime shopInitialTime)
        {
            this.shopIndex = beautyShopIndex;
            this.order = order;
            this.isMale = isMale;
            this.isFirstDecrementBagItemHandle = isFirstDecrementBagItemHandle;
            this.itemHandle = itemHandle;
            this.shopInitialTime = shopInitialTime;
        }

        public string Description
        {
            get
            {
                // Formats all six values. string.Format renders the DateTime in the current
                // culture's default format, so the label can differ between machines.
                return string.Format("NUser.QA_CustomizeShape {0} / {1} / {2} / {3} / {4} / {5}",
                    shopIndex, order, isMale, isFirstDecrementBagItemHandle, itemHandle, shopInitialTime);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_CustomizeShape);

            // The Write overload is chosen by each field's static type (ushort, ushort, bool,
            // bool, ulong, DateTime). Changing a field's type selects a different overload and may
            // change the bytes sent.
            writer.Write(shopIndex);
            writer.Write(order);
            writer.Write(isMale);
            writer.Write(isFirstDecrementBagItemHandle);
            writer.Write(itemHandle);
            writer.Write(shopInitialTime);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort beautyShopIndex, ushort order, bool isMale, bool isFirstDecrementBagItemHandle, ulong itemHandle, System.DateTime shopInitialTime)
        {
            QA_CustomizeShape command = new QA_CustomizeShape(beautyShopIndex, order, isMale, isFirstDecrementBagItemHandle, itemHandle, shopInitialTime);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with no payload: the packet carries only its code.
    /// </summary>
    class QA_Dropout
    {
        public QA_Dropout()
        {
        }

        public string Description
        {
            get
            {
                // string.Format without arguments returns the literal unchanged, including its
                // trailing space.
                return string.Format("NUser.QA_Dropout ");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_Dropout);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_Dropout command = new QA_Dropout();

            command.Execute();
        }
    }

    /// <summary>
    /// Sends one ushort place index as the whole payload.
    /// </summary>
    class QA_EnterBeautyShop
    {
        private ushort toPlaceIndex;

        public QA_EnterBeautyShop(ushort toPlaceIndex)
        {
            this.toPlaceIndex = toPlaceIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("NUser.QA_EnterBeautyShop {0}", toPlaceIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_EnterBeautyShop);

            writer.Write(toPlaceIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort toPlaceIndex)
        {
            QA_EnterBeautyShop command = new QA_EnterBeautyShop(toPlaceIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Identifies the NPC by a 32-bit uint handle, unlike the 64-bit ulong item handle in the
    /// customize-shape request.
    /// </summary>
    class QA_EnterGoldLeafShop
    {
        private uint NpcHandle;

        public QA_EnterGoldLeafShop(uint NpcHandle)
        {
            this.NpcHandle = NpcHandle;
        }

        public string Description
        {
            get
            {
                return string.Format("NUser.QA_EnterGoldLeafShop {0}", NpcHandle);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_EnterGoldLeafShop);

            writer.Write(NpcHandle);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(uint NpcHandle)
        {
            QA_EnterGoldLeafShop command = new QA_EnterGoldLeafShop(NpcHandle);

            command.Execute();
        }

    }

    /// <summary>
    /// Answers a friend request by naming the requester's character number.
    /// </summary>
    public class QA_FriendAccept : ICommand
    {
        private ulong requesterCharNo;

        public QA_FriendAccept(ulong requesterCharNo)
        {
            this.requesterCharNo = requesterCharNo;
        }

        public string Description
        {
            get
            {
                // Built by string concatenation, so the ulong uses its default ToString, for
                // example "User.QA_FriendAccept : 7".
                return "User.QA_FriendAccept : " + requesterCharNo;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendAccept);
            writer.Write(requesterCharNo);

            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Builds the command and runs it at once. No local state is changed before or after
        /// sending.
        /// </summary>
        public static void Send(ulong requesterCharNo)
        {
            QA_FriendAccept accept = new QA_FriendAccept(requesterCharNo);

            accept.Execute();
        }
    }

    /// <summary>
    /// Removes a friend by character number; that single ulong is the whole payload.
    /// </summary>
    public class QA_FriendDelete : ICommand
    {
        private ulong friendCharNo;

        public QA_FriendDelete(ulong friendCharNo)
        {
            this.friendCharNo = friendCharNo;
        }

        public string Description
        {
            get
            {
                return "User.QA_FriendDelete : " + friendCharNo;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendDelete);
            // The friend number is the only value written after the code.
            writer.Write(friendCharNo);

            Static.Entity.Channel.Post(writer);

        }

        public static void Send(ulong friendCharNo)
        {
            QA_FriendDelete delete = new QA_FriendDelete(friendCharNo);

            delete.Execute();
        }
    }

    /// <summary>
    /// Asks to follow a friend. After posting the request, Execute installs a callback on the game
    /// server entity so that a later channel-away notice becomes a friend-follow event.
    /// </summary>
    public class QA_FriendFollow : ICommand
    {
        private ulong friendCharNo;
        /// <summary>
        /// Written as a uint right after the friend number. Its value is not interpreted here.
        /// </summary>
        private uint type;

        public QA_FriendFollow(ulong friendCharNo, uint type)
        {
            this.friendCharNo = friendCharNo;
            this.type = type;
        }

        public string Description
        {
            get
            {
                return "User.QA_FriendFollow : " + friendCharNo + ", " + type;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendFollow);
            writer.Write(friendCharNo);
            writer.Write(type);

            Static.Entity.Channel.Post(writer);

            // Execute, not Send, assigns the callback, so running the command directly still sets
            // up the away handling. Each call assigns a newly created AwayCallback, and the
            // assignment happens only after Post.
            Static.Entity.GameServer.AwayCallback = new AwayCallback();

        }

        public static void Send(ulong friendCharNo, uint type)
        {
            QA_FriendFollow follow = new QA_FriendFollow(friendCharNo, type);

            follow.Execute();
        }

        /// <summary>
        /// Holds no state. When the game server calls OnChannelAway, it forwards the call to the
        /// game-user event hub's OnFriendFollowAway.
        /// </summary>
        private class AwayCallback : Logic.NFeature.GameServer.IAwayCallback
        {
            public AwayCallback()
            {
            }

            public void OnChannelAway()
            {
                Logic.NEvent.Static.GameUser.OnFriendFollowAway();
            }
        }
    }

    /// <summary>
    /// Declines a friend request from the given requester. It matches the accept command except for
    /// the request code.
    /// </summary>
    public class QA_FriendRefuse : ICommand
    {
        private ulong requesterCharNo;

        public QA_FriendRefuse(ulong requesterCharNo)
        {
            this.requesterCharNo = requesterCharNo;
        }

        public string Description
        {
            get
            {
                return "User.QA_FriendRefuse : " + requesterCharNo;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendRefuse);
            writer.Write(requesterCharNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong requesterCharNo)
        {
            QA_FriendRefuse refuse = new QA_FriendRefuse(requesterCharNo);

            refuse.Execute();
        }
    }

    /// <summary>
    /// Sends a friend request. The stored number names the character who would accept it, not the
    /// sender.
    /// </summary>
    public class QA_FriendRequest : ICommand
    {
        private ulong accepterCharNo;

        public QA_FriendRequest(ulong accepterCharNo)
        {
            this.accepterCharNo = accepterCharNo;
        }

        public string Description
        {
            get
            {
                return "User.QA_FriendRequest : " + accepterCharNo;
            }
        }

        public void Execute()
        {
            // The target's character number is the only payload value.
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendRequest);
            writer.Write(accepterCharNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong accepterCharNo)
        {
            QA_FriendRequest request = new QA_FriendRequest(accepterCharNo);

            request.Execute();
        }
    }

    /// <summary>
    /// Chooses an automatic HP potion setting by ushort index.
    /// </summary>
    public class QA_HpPotionUseRate : ICommand
    {
        private ushort autoPotionIndex;

        public QA_HpPotionUseRate(ushort autoPotionIndex)
        {
            this.autoPotionIndex = autoPotionIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_HpPotionUseRate {0}", autoPotionIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_HpPotionUseRate);

            writer.Write(autoPotionIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort autoPotionIndex)
        {
            QA_HpPotionUseRate command = new QA_HpPotionUseRate(autoPotionIndex);

            command.Execute();
        }

    }

    /// <summary>
    /// MP version of the HP potion command: the same single ushort payload under a different
    /// request code.
    /// </summary>
    public class QA_MpPotionUseRate : ICommand
    {
        private ushort autoPotionIndex;

        public QA_MpPotionUseRate(ushort autoPotionIndex)
        {
            this.autoPotionIndex = autoPotionIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_MpPotionUseRate {0}", autoPotionIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_MpPotionUseRate);

            writer.Write(autoPotionIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort autoPotionIndex)
        {
            QA_MpPotionUseRate command = new QA_MpPotionUseRate(autoPotionIndex);

            command.Execute();
        }

    }

    /// <summary>
    /// Searches for a character by name. The name is sent as given, without the control-character
    /// stripping the chat Send methods apply.
    /// </summary>
    public class QA_NickNameSearch : ICommand
    {
        private string searchCharName;
        
        public QA_NickNameSearch(string searchCharName)
        {
            this.searchCharName = searchCharName;
        }

        public string Description
        {
            get
            {
                return "User.QA_NickNameSearch : " + searchCharName;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_NickNameSearch);
            // Written through the string overload. A null name is passed to the Writer as it is.
            writer.Write(searchCharName);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string searchCharName)
        {
            QA_NickNameSearch search = new QA_NickNameSearch(searchCharName);

            search.Execute();
        }
    }

    /// <summary>
    /// Request with only a code: it has no payload and, unlike the follow command, installs no away
    /// callback.
    /// </summary>
    public class QA_OpenFriendFollow : ICommand
    {
        public QA_OpenFriendFollow()
        {
        }

        public string Description
        {
            get
            {
                return "User.QA_OpenFriendFollow :";
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_OpenFriendFollow);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_OpenFriendFollow follow = new QA_OpenFriendFollow();

            follow.Execute();
        }
    }

    /// <summary>
    /// Request with only a code; it carries no party number and no leader number.
    /// </summary>
    public class QA_PartyLeaderFollow : ICommand
    {
        public QA_PartyLeaderFollow()
        {
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PartyLeaderFollow");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PartyLeaderFollow);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_PartyLeaderFollow command = new QA_PartyLeaderFollow();

            command.Execute();
        }
    }

    /// <summary>
    /// Assigns an item to a pet buff slot: a byte slot index followed by a ushort item index.
    /// </summary>
    public class QA_PetBuffItemRegist : ICommand
    {
        private byte slotIndex;
        private ushort itemIndex;

        public QA_PetBuffItemRegist(byte slotIndex, ushort itemIndex)
        {
            this.slotIndex = slotIndex;
            this.itemIndex = itemIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffItemRegist : {0} / {1}", slotIndex, itemIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffItemRegist);

            // Because the slot is a byte, its index is limited to 0–255. Callers holding a wider
            // index must convert it before constructing the command.
            writer.Write(slotIndex);
            writer.Write(itemIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex, ushort itemIndex)
        {
            QA_PetBuffItemRegist command = new QA_PetBuffItemRegist(slotIndex, itemIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Clears the item from a pet buff slot; only the byte slot index is sent.
    /// </summary>
    public class QA_PetBuffItemRegistClear : ICommand
    {
        private byte slotIndex;

        public QA_PetBuffItemRegistClear(byte slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffItemRegistClear : {0}", slotIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffItemRegistClear);

            writer.Write(slotIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex)
        {
            QA_PetBuffItemRegistClear command = new QA_PetBuffItemRegistClear(slotIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Same slot-and-index layout as the item command, but for a set skill and under its own
    /// request code.
    /// </summary>
    public class QA_PetBuffSetSkillRegist : ICommand
    {
        private byte slotIndex;
        private ushort skillIndex;

        public QA_PetBuffSetSkillRegist(byte slotIndex, ushort skillIndex)
        {
            this.slotIndex = slotIndex;
            this.skillIndex = skillIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffSetSkillRegist : {0} / {1}", slotIndex, skillIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffSetSkillRegist);

            writer.Write(slotIndex);
            writer.Write(skillIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex, ushort skillIndex)
        {
            QA_PetBuffSetSkillRegist command = new QA_PetBuffSetSkillRegist(slotIndex, skillIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Clears the set-skill slot with the given index.
    /// </summary>
    public class QA_PetBuffSetSkillRegistClear : ICommand
    {
        private byte slotIndex;

        public QA_PetBuffSetSkillRegistClear(byte slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffSetSkillRegistClear : {0}", slotIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffSetSkillRegistClear);

            writer.Write(slotIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex)
        {
            QA_PetBuffSetSkillRegistClear command = new QA_PetBuffSetSkillRegistClear(slotIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Registers a skill in a pet buff slot. It differs from the set-skill command only in its
    /// request code.
    /// </summary>
    public class QA_PetBuffSkillRegist : ICommand
    {
        private byte slotIndex;
        private ushort skillIndex;

        public QA_PetBuffSkillRegist(byte slotIndex, ushort skillIndex)
        {
            this.slotIndex = slotIndex;
            this.skillIndex = skillIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffSkillRegist : {0} / {1}", slotIndex, skillIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffSkillRegist);

            writer.Write(slotIndex);
            writer.Write(skillIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex, ushort skillIndex)
        {
            QA_PetBuffSkillRegist command = new QA_PetBuffSkillRegist(slotIndex, skillIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Clears a skill slot; it is the counterpart of the skill registration command above.
    /// </summary>
    public class QA_PetBuffSkillRegistClear : ICommand
    {
        private byte slotIndex;

        public QA_PetBuffSkillRegistClear(byte slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetBuffSkillRegistClear : {0}", slotIndex);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetBuffSkillRegistClear);

            writer.Write(slotIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(byte slotIndex)
        {
            QA_PetBuffSkillRegistClear command = new QA_PetBuffSkillRegistClear(slotIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Turns a pet setting on or off with one bool. False is written explicitly, so both states
    /// produce a packet.
    /// </summary>
    public class QA_PetFeverRegist : ICommand
    {
        private bool enable;

        public QA_PetFeverRegist(bool enable)
        {
            this.enable = enable;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_PetFeverRegist : {0}", enable);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PetFeverRegist);

            writer.Write(enable);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(bool enable)
        {
            QA_PetFeverRegist command = new QA_PetFeverRegist(enable);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with only a code. Its Description uses the NUser prefix, as most of the classes here
    /// that don't declare ICommand do.
    /// </summary>
    class QA_ReadFriendsLocation
    {
        public QA_ReadFriendsLocation()
        {
        }

        public string Description
        {
            get
            {
                return "NUser.QA_ReadFriendsLocation";
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ReadFriendsLocation);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_ReadFriendsLocation command = new QA_ReadFriendsLocation();

            command.Execute();
        }
    }

    /// <summary>
    /// Requests a party's member list by the leader's character number. Its Send also resets the
    /// shared party load flag.
    /// </summary>
    class QA_ReadPartyUserList
    {
        private ulong partyLeaderCharNo;

        public QA_ReadPartyUserList(ulong partyLeaderCharNo)
        {
            this.partyLeaderCharNo = partyLeaderCharNo;
        }

        public string Description
        {
            get
            {
                // Uses the "Party." prefix even though the request code comes from the User group.
                return "Party.QA_ReadPartyUserList : " + partyLeaderCharNo;
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_ReadPartyUserList);

            writer.Write(partyLeaderCharNo);

            Static.Entity.Channel.Post(writer);
        }

        /// <summary>
        /// Sets LoadPartySuccess on the shared PartyGroup to false before posting, so code reading
        /// that flag sees false until something sets it again. Calling Execute directly skips this
        /// reset.
        /// </summary>
        public static void Send(ulong partyLeaderCharNo)
        {
            // Static.Entity.PartyGroup is read on every call. If it is null, the next line throws
            // NullReferenceException and no packet is sent.
            Logic.NFeature.PartyGroup group = Static.Entity.PartyGroup;
            group.LoadPartySuccess = false;

            QA_ReadPartyUserList command = new QA_ReadPartyUserList(partyLeaderCharNo);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with only a code, for the channel list.
    /// </summary>
    public class QA_RefreshChannelList : ICommand
    {
        public QA_RefreshChannelList()
        {
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_RefreshChannelList");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_RefreshChannelList);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_RefreshChannelList command = new QA_RefreshChannelList();

            command.Execute();
        }
    }

    /// <summary>
    /// Looks up a character by number; the single ulong is the whole payload.
    /// </summary>
    public class QA_SearchOffline : ICommand
    {
        private ulong charNo;

        public QA_SearchOffline(ulong charNo)
        {
            this.charNo = charNo;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_SearchOffline {0}", charNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_SearchOffline);

            writer.Write(charNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong charNo)
        {
            QA_SearchOffline command = new QA_SearchOffline(charNo);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with only a code; no amount or price is sent.
    /// </summary>
    public class QA_PurchaseStamina : ICommand
    {
        public QA_PurchaseStamina()
        {
        }

        public string Description
        {
            get
            {
                return "User.QA_PurchaseStamina";
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_PurchaseStamina);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_PurchaseStamina command = new QA_PurchaseStamina();

            command.Execute();
        }
    }

    /// <summary>
    /// Sends one character setting as an int type followed by a bool value. Which setting each type
    /// means is not decided here.
    /// </summary>
    public class QA_SetupCharacter : ICommand
    {
        private int type;
        private bool value;

        public QA_SetupCharacter(int type, bool value)
        {
            this.type = type;
            this.value = value;
        }

        public string Description
        {
            get
            {
                // Example: type 3 and true give "User.QA_SetupCharacter 3 / True", because a bool
                // formats as True or False.
                return string.Format("User.QA_SetupCharacter {0} / {1}", type, value);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_SetupCharacter);

            writer.Write(type);
            writer.Write(value);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int type, bool value)
        {
            QA_SetupCharacter command = new QA_SetupCharacter(type, value);

            command.Execute();
        }
    }

    /// <summary>
    /// Starts the tutorial identified by a ushort index.
    /// </summary>
    public class QA_StartSystemTutorial : ICommand
    {
        private ushort index;

        public QA_StartSystemTutorial(ushort index)
        {
            this.index = index;
        }

        public string Description
        {
            get
            {
                // The format string leaves a trailing space after the index.
                return string.Format("User.QA_StartSystemTutorial {0} ", index);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_StartSystemTutorial);

            writer.Write(index);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort index)
        {
            QA_StartSystemTutorial command = new QA_StartSystemTutorial(index);

            command.Execute();
        }
    }

    /// <summary>
    /// Skips the tutorial with the given index. It sends the same payload as the start command
    /// under a different code.
    /// </summary>
    public class QA_TutorialSkip : ICommand
    {
        private ushort index;

        public QA_TutorialSkip(ushort index)
        {
            this.index = index;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_TutorialSkip {0}", index);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_TutorialSkip);

            writer.Write(index);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ushort index)
        {
            QA_TutorialSkip command = new QA_TutorialSkip(index);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with only a code; no flag or amount is sent.
    /// </summary>
    public class QA_UseFreeStamina : ICommand
    {
        private bool enable;

        public QA_UseFreeStamina()
        {
        }

        public string Description
        {
            get
            {
                return "User.QA_UseFreeStamina";
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_UseFreeStamina);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_UseFreeStamina command = new QA_UseFreeStamina();

            command.Execute();
        }
    }

    /// <summary>
    /// Requests a view of one character by character number.
    /// </summary>
    public class QA_UserMiniView : ICommand
    {
        private ulong charNo;

        public QA_UserMiniView(ulong charNo)
        {
            this.charNo = charNo;
        }

        public string Description
        {
            get
            {
                return string.Format("User.QA_UserMiniView {0}", charNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_UserMiniView);

            // The character number is the only payload value.
            writer.Write(charNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong charNo)
        {
            QA_UserMiniView command = new QA_UserMiniView(charNo);

            command.Execute();
        }
    }
}
