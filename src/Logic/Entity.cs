/*
 * Keeps per-connection client state and drives a state machine over the network channel, one
 * packet at a time. OnMessage is the pump: it ticks the current state, sends an activation
 * message, then reads every queued packet. Codes 128, 192 and 129 go to OnOpen or OnClose, two
 * codes are handled by the entity itself, and the rest go to the current IState. Any IState a
 * handler returns becomes the new State through the setter, which traces the change and stamps
 * Session.InitTick when the new state is Init. TSession and the feature objects are created with
 * the entity and exposed through getter-only properties, so callers change them in place rather
 * than replace them.
 */
using Logic.NFeature;
using Logic.NPerform.NGame.NJoin;
using Logic.NProtocol.NState;
using Logic.NSystem;
using Logic.NTable.NBanner;
using Swift.Infra;
using Swift.Infra.Network.Packet;

namespace Logic
{
    public class Entity
    {
        /// <summary>
        /// Holds session values that are filled in by callers. Only Pause, set in this constructor,
        /// and PingCount, set by Entity, get explicit values in the code here.
        /// </summary>
        public class TSession
        {
            public TSession()
            {
                #region 할당
                Pause = false;
                #endregion
            }

            public bool Reconnectable { get; set; }
            public bool Pause { get; set; }

            /// <summary>
            /// Stamped with the ticker value by the State setter on every assignment of the Init
            /// state.
            /// </summary>
            public long InitTick { get; set; }

            /// <summary>
            /// IP
            /// </summary>
            public string IP { get; set; }

            /// <summary>
            /// PORT
            /// </summary>
            public ushort Port { get; set; }

            /// <summary>
            /// DevLogin
            /// </summary>
            public bool DevLogin { get; set; }

            /// <summary>
            /// DevToy
            /// </summary>
            public bool DevToy { get; set; }

            /// <summary>
            /// ClientVersion
            /// </summary>
            public string ClientVersion { get; set; }

            /// <summary>
            /// AssetBundleVersion
            /// </summary>
            public string AssetBundleVersion { get; set; }

            /// <summary>
            /// ID
            /// </summary>
            public string ID { get; set; }

            /// <summary>
            /// Token
            /// </summary>
            public string Token { get; set; }

            /// <summary>
            /// AccountNo
            /// </summary>
            public string AccountNo { get; set; }

            /// <summary>
            /// ServerGroupIndex
            /// </summary>
            public ushort ServerGroupIndex { get; set; }

            /// <summary>
            /// CharacterNo
            /// </summary>
            public ulong CharacterNo { get; set; }

            /// <summary>
            /// DeviceInfo
            /// </summary>
            public string DeviceInfo { get; set; }

            /// <summary>
            /// Country
            /// </summary>
            public string Country { get; set; }

            /// <summary>
            /// Locale
            /// </summary>
            public string Locale { get; set; }

            /// <summary>
            /// OsType
            /// </summary>
            public byte OsType { get; set; }

            /// <summary>
            /// MarketType
            /// </summary>
            public byte MarketType { get; set; }

            /// <summary>
            /// 핑 재시도 횟수
            /// </summary>
            public int PingCount { get; set; }
        }

        private TSession session = new TSession();
        /// <summary>
        /// Fixed at 2 and exposed read-only through Version.
        /// </summary>
        private ushort version = 2;
        private Account account = new Account();
        private User user = new User();
        private GameServer gameServer = new GameServer();
        private Monitor monitor = new Monitor();
        private LastConnection lastConnection = new LastConnection();
        /// <summary>
        /// Starts at Init through a field initializer, which bypasses the State setter. This first
        /// state therefore produces no trace line and no InitTick stamp.
        /// </summary>
        private IState state = NProtocol.NState.Static.Init;
        private int currentCommand = 0;
        private Swift.Infra.IChannel channel;
        /// <summary>
        /// Stays 0 until SetGoogleStoreType sets it to 1 or SetAppleStoreType sets it to 2.
        /// </summary>
        private byte storeType;
        private PartyGroup partyGroup = new PartyGroup();
        private FieldUser fieldUser = new FieldUser();
        private EventReward eventReward = new EventReward();

        private IState prevState;

        /// <summary>
        /// PingCount is zeroed here and again whenever packet code 129 arrives.
        /// </summary>
        public Entity()
        {
            Session.PingCount = 0;
        }

        public TSession Session
        {
            get
            {
                return session;
            }
        }

        public ushort Version
        {
            get
            {
                return version;
            }
        }

        public bool Developer { get; set; }

        public Logic.NFeature.Account Account
        {
            get
            {
                return account;
            }
        }

        public Logic.NFeature.User User
        {
            get
            {
                return user;
            }
        }

        public Logic.NFeature.GameServer GameServer
        {
            get
            {
                return gameServer;
            }
        }

        public Logic.NFeature.Monitor Monitor
        {
            get
            {
                return monitor;
            }
        }

        public LastConnection LastConnection
        {
            get
            {
                return lastConnection;
            }
        }

        public PartyGroup PartyGroup
        {
            get
            {
                return partyGroup;
            }
        }

        public FieldUser FieldUser
        {
            get
            {
                return fieldUser;
            }
        }

        public EventReward EventReward
        {
            get
            {
                return eventReward;
            }
        }

        public int CurrentCommand
        {
            get
            {
                return currentCommand;
            }
            set
            {
                currentCommand = value;
            }
        }

        public byte StoreType
        {
            get
            {
                return storeType;
            }
        }

        public IState State
        {
            get { return state; }
            // Both names fall back to "Null", so a null on either side still yields a trace line,
            // for example "State : Init -> Null". The old value is saved to prevState before the
            // swap. The Init check reads the new value, so assigning Init while already in Init
            // still refreshes InitTick.
            set
            {
                #region Trace
                string prev = "Null";
                string current = "Null";

                if (state != null)
                {
                    prev = state.GetName();
                }
                if (value != null)
                {
                    current = value.GetName();
                }

                NSystem.Static.Trace.WriteLine("State : " + prev + " -> " + current);
                #endregion

                this.prevState = state;
                this.state = value;

                if (state == NProtocol.NState.Static.Init)
                {
                    Session.InitTick = Swift.Infra.Static.Ticker.Tick;
                }
            }
        }

        public Swift.Infra.IChannel Channel
        {
            set
            {
                channel = value;
            }
            get
            {
                return channel;
            }
        }

        /// <summary>
        /// Returns 0 when no channel is attached, otherwise the channel's own Tick.
        /// </summary>
        public ulong ServerTick
        {
            get
            {
                if (channel == null)
                {
                    return 0;
                }
                return channel.Tick;
            }
        }

        /// <summary>
        /// Compares by reference with the shared Run instance, so only that exact object counts as
        /// running.
        /// </summary>
        public bool IsRun
        {
            get
            {
                if (state != NProtocol.NState.Static.Run)
                {
                    return false;
                }
                return true;
            }
        }

        public void SetGoogleStoreType()
        {
            storeType = 1;
        }

        public void SetAppleStoreType()
        {
            storeType = 2;
        }

        /// <summary>
        /// Replaces the whole banner table from one packet. The container is emptied first, then a
        /// uint count is read, then that many ushort-number and string-path pairs, each added as a
        /// Tapjoy entry keyed by its number. The packet's field order must match these reads
        /// exactly. With a count of 0 the table ends empty and GameJoin.OnInitBanner still fires.
        /// </summary>
        void OnInitBanner(Reader reader)
        {
            bool result = true;

            NTable.NBanner.Static.Instance.Container.Clear();

            uint size;
            result = reader.Read(out size);
            Swift.Infra.Trace.Assert(result == true);

            for (uint i = 0; i < size; ++i)
            {
                ushort no;
                result = reader.Read(out no);

                string path;
                result = reader.Read(out path);
                Swift.Infra.Trace.Assert(result == true);

                Logic.NTable.NBanner.Tapjoy data = new Logic.NTable.NBanner.Tapjoy(no, path);
                NTable.NBanner.Static.Instance.Container.Add(no, data);
            }

            NEvent.Static.GameJoin.OnInitBanner();
        }

        /// <summary>
        /// Hands the reader to the contents container, which reads its own fields from it.
        /// </summary>
        void OnContentsVersion(Reader reader)
        {
            NConfig.NContents.Static.Instance.Container.Deserialize(reader);
        }

        /// <summary>
        /// 서버로부터 메시지를 수신합니다.
        /// </summary>
        public void OnMessage()
        {
            // The current state is ticked on every call, even when no channel is attached and the
            // method returns right after.
            state.OnTick();

            if (Channel == null)
            {
                return;
            }

            // Sent once per OnMessage call, before any queued packet is read.
            CN_Activate.Send();

            // Drains every packet the channel has ready; a null from Read ends the loop.
            for (Reader reader = Channel.Read(); reader != null; reader = Channel.Read())
            {
                IState nextState = null;
                switch (reader.Code)
                {
                    // Codes 128 and 192 both go to OnOpen and differ only in the flag; 128 also
                    // marks gameServer.LocalActive active before the state sees it.
                    case 128:
                        {
                            gameServer.LocalActive.Active = true;

                            nextState = state.OnOpen(true);
                        }

                        break;

                    case 192:
                        {
                            nextState = state.OnOpen(false);
                        }

                        break;

                    // The ping retry count is cleared before OnClose runs, so it starts from 0
                    // afterwards.
                    case 129:
                        {
                            Session.PingCount = 0;
                            nextState = state.OnClose();
                        }

                        break;

                    // This code and the next are handled by the entity itself in every state,
                    // bypassing the IState. They leave nextState null, so they never cause a
                    // transition.
                    case 268632331:
                        {
                            OnInitBanner(reader);
                        }

                        break;

                    case 268632338:
                        {
                            OnContentsVersion(reader);
                        }

                        break;
                    // Any other code is left to the current state, which returns the next state,
                    // or null to stay.
                    default:
                        nextState = state.OnPacket(reader);
                        break;
                }

                //다음 수신을 위한 준비
                reader.Release();

                // The transition is applied only after the reader has been released, and only when
                // a handler returned a state. It goes through the State setter, so it is traced.
                if (nextState != null)
                {
                    State = nextState;
                }

                // Checked again after every packet because the channel may have become null while
                // the packet was handled; the next Read call would then have nothing to read from.
                if (Channel == null)
                {
                    break;
                }
            }
        }
    }
}
