/*
 * Static helpers for field agents, split into two cooperating classes. Agent handles interaction
 * with other agents: it starts a user action, lists the worlds an NPC is placed in, decides
 * whether an NPC offers any service, and opens every service that NPC offers. It also rebuilds
 * monster name plates when the gap between user and monster level changes. AnnounceFont builds
 * floating text objects taken from the field's shared pool and registers each one with its agent
 * and with the field manager. The Set*Type methods style a font that Create has already returned,
 * and CallbackReturn puts the pooled object back when the manager calls it.
 */
namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            /// <summary>
            /// Stateless helpers that act on a view agent together with its paired logic agent and
            /// its NPC or monster table data.
            /// </summary>
            public class Agent
            {
                /// <summary>
                /// Runs the shared action setup first, then marks the new action as an entry action
                /// and stores the camera reset flag on the field's single shared camera.
                /// </summary>
                public static void InitializeUserAction(NGameObject.NObject.NField.Agent agent, bool dead, NPhysics.NMatrix.Terrain terrain, int offset, bool direction, bool resetCamera)
                {
                    Common.InitializeAction(agent, dead, terrain, offset, direction);

                    // Set after Common.InitializeAction so that this flag is applied on top of
                    // whatever the common setup produced.
                    agent.ActionNew.IsEnter = true;

                    // Writes to the global field camera, not to the agent, so the last caller's
                    // value is the one in effect.
                    NGameObject.NObject.Static.Instance.Field.Camera.ResetAction = resetCamera;
                }

                /// <summary>
                /// Collects the world of each arrangement entry of an NPC, in ArrangeList order.
                /// The out list is created before any check, so callers always get a list and never
                /// null. It stays empty when npc is null, when its Npc part is null, or when that
                /// part is flagged Null. The list is not deduplicated: two arrangements in the same
                /// world add that world twice.
                /// </summary>
                public static void SearchWorldsContainsNPC(
                    Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npc,
                    out System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight> worldList)
                {
                    worldList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight>();

                    if (null == npc)
                        return;
                    else if (null == npc.Npc)
                        return;
                    else if (npc.Npc.Null == true)
                        return;

                    // Walks ArrangeList with its struct enumerator. The list itself must not be
                    // null once the Npc checks have passed.
                    System.Collections.Generic.List<Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight>.Enumerator it = npc.ArrangeList.GetEnumerator();
                    while (it.MoveNext())
                    {
                        Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange = it.Current;
                        // Adds arrange.World as it stands, with no null filtering.
                        worldList.Add(arrange.World);
                    }
                }

                /// <summary>
                /// Returns true only when the agent's object is active in the hierarchy, its dummy
                /// type is NPC, and at least one service condition holds. Each condition here also
                /// appears in ContactNPC, which additionally checks Expedition and Rune, so a new
                /// service has to be added in both places to be both detected and opened.
                /// </summary>
                public static bool CanContactNpc(NGameObject.NObject.NField.Agent agent)
                {
                    // answer is never reassigned, so every "answer == x" test below is the same as
                    // testing x for true.
                    bool answer = true;
                    if (false == agent.gameObject.activeInHierarchy)
                        return false;

                    Logic.NFeature.IAgent logicAgent = agent.LogicAgent;
                    Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npc = logicAgent.Property.Dummy.Flyweight;
                    // The type check is made on the strategy object held in Type. Dummies such as
                    // monsters fall out here.
                    if (!(npc.Type is NStrategy.NDummyType.NPC))
                        return false;

                    bool check = false;
                    // The chain short-circuits: once check is true, the remaining operands are not
                    // evaluated. For example, when a shop flyweight is present, GoldLeafGate and
                    // every later property are never read.
                    check = check || ((null != agent.QuestBalloon) && (answer == agent.QuestBalloon.IsActive()));
                    // Shop and BeautyShop count only when their reference is not flagged Null and
                    // also holds a flyweight.
                    check = check || ((false == npc.Npc.Shop.Null) && (null != npc.Npc.Shop.Flyweight));
                    check = check || ((null != npc.Npc.GoldLeafGate));
                    check = check || ((0 != npc.Npc.TransferList.Count));
                    check = check || ((answer == npc.Npc.Storage));
                    check = check || ((answer == npc.Npc.EliteDungeon));
                    check = check || ((null != npc.Npc.GuildAgit));
                    check = check || ((answer == npc.Npc.GuildSeal));
                    check = check || ((answer == npc.Npc.GuildGuardian));
                    check = check || ((answer == npc.Npc.GuildBanquet));
                    check = check || ((false == npc.Npc.BeautyShop.Null) && (null != npc.Npc.BeautyShop.Flyweight));
                    check = check || ((false == npc.Npc.BeautyShopGate.Null) && (null != npc.Npc.BeautyShopGate.Gate));
                    check = check || ((answer == npc.Npc.MiniDungeonOpen));
                    check = check || ((answer == npc.Npc.Auction));
                    check = check || ((null != npc.Npc.Store));

                    return check;
                }

                /// <summary>
                /// Opens the services of an NPC one after another. It does nothing for inactive
                /// agents, while the user is navigating between worlds, or for non-NPC dummies.
                /// Apart from the Store case, the checks are independent, so one NPC can open a
                /// quest dialog, a shop, storage and more in the same call.
                /// </summary>
                public static void ContactNPC(NGameObject.NObject.NField.Agent agent)
                {
                    if (false == agent.gameObject.activeInHierarchy)
                        return;

                    // Any contact is blocked while the user's NavigateWorld control flag is set.
                    if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
                        return;

                    Logic.NFeature.IAgent logicAgent = agent.LogicAgent;
                    Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npc = logicAgent.Property.Dummy.Flyweight;
                    if (!(npc.Type is NStrategy.NDummyType.NPC))
                        return;

                    // The tutorial is notified only after every guard has passed, so an inactive
                    // or non-NPC contact does not count toward it.
                    Tutorial.OnContactNPC();

                    // The quest dialog opens without returning, so the services below can open as
                    // well.
                    if (null != agent.QuestBalloon && agent.QuestBalloon.IsActive())
                    {
                        QuestDialog.Open(agent.LogicAgent, true);
                    }
                    // Store takes priority over every service below: after its two requests the
                    // method returns, and only a quest dialog opened above can accompany it.
                    if (null != npc.Npc.Store)
                    {
                        // Reads the store index before sending, so a missing Index makes this
                        // branch throw before any request goes out.
                        int index = npc.Npc.Store.Index.Value;

                        // The tab read is sent first and carries the version of the locally held
                        // CristalShopTabContainer. The store open request follows it.
                        Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
                        Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(2, index, 0);
                        return;
                    }

                    if (false == npc.Npc.Shop.Null)
                    {
                        Logic.NTable.NFlyweight.NShop.ShopList.Flyweight fly = npc.Npc.Shop.Flyweight;
                        // The logic flyweight's pair is cast directly to the client shop type, so
                        // a pair of any other type throws InvalidCastException here.
                        ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight cliFly = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)fly.pair;
                        // The shop kind is chosen by exact, case-sensitive string match on "Shop",
                        // "GoldLeaf" or "EventCoinShop". Any other value opens nothing, but the
                        // later checks still run.
                        if (cliFly.ShopType.Value.Equals("Shop"))
                        {
                            NGameProcess.NField.NFunction.NTransactionSet.NItemShop.ItemShop.NewOpen(fly);
                        }
                        else if (cliFly.ShopType.Value.Equals("GoldLeaf"))
                        {
                            NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop.GoldLeafShop.Open(fly);
                        }
                        else if (cliFly.ShopType.Value.Equals("EventCoinShop"))
                        {
                            NGameProcess.NField.NFunction.NTransactionSet.NItemShop.EventCoinShop.NewOpen(fly);
                        }
                    }
                    // A gold leaf gate opens only the entry popup for the agent. It does not open
                    // the shop itself.
                    if (null != npc.Npc.GoldLeafGate)
                    {
                        NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop.GoldLeafShopEnterPopup.Open(agent);
                    }
                    // Any non-empty transfer list opens the transfer map for the logic agent.
                    if (0 != npc.Npc.TransferList.Count)
                    {
                        Transfer.OpenMap(logicAgent);
                    }
                    if (true == npc.Npc.Storage)
                    {
                        Logic.NPerform.NGame.NItem.QA_ReadStorage.Send();
                    }
                    if (true == npc.Npc.EliteDungeon)
                    {
                        Logic.NPerform.NGame.NElite.CQ_OpenElite.Send();
                    }
                    if (null != npc.Npc.GuildAgit)
                    {
                        Guild.OpenEnterAgitPopup(agent);
                    }
                    if (true == npc.Npc.GuildSeal)
                    {

                    }
                    if (true == npc.Npc.GuildGuardian)
                    {

                    }
                    if (true == npc.Npc.GuildBanquet)
                    {
                        Guild.TouchBanquetNPC();
                    }
                    if (null != npc.Npc.Expedition)
                    {
                    }
                    if (true == npc.Npc.MiniDungeonOpen)
                    {
                        Logic.NPerform.NGame.NMiniDungeon.QA_Open.Send();
                    }
                    // BeautyShop opens the shop for this NPC, while BeautyShopGate below opens
                    // only the entry popup for the agent. Both can fire for the same NPC.
                    if (false == npc.Npc.BeautyShop.Null && null != npc.Npc.BeautyShop.Flyweight)
                    {
                        BeautyShop.Open(npc, npc.Npc.BeautyShop.Flyweight);
                    }
                    if (false == npc.Npc.BeautyShopGate.Null && null != npc.Npc.BeautyShopGate.Gate)
                    {
                        BeautyShop.OpenEnterPopup(agent);
                    }
                    if (true == npc.Npc.Auction)
                    {
                        Auction.OpenAuctionSend();
                    }
                    // The rune touch request identifies the NPC by its logic agent handle.
                    if (true == npc.Npc.Rune.IsRune)
                    {
                        Logic.NPerform.NGame.NWorld.QA_RuneTouch.Send(agent.LogicAgent.Handle);
                    }
                }

                /// <summary>
                /// Walks every logic agent and refreshes the name plates of monsters whose level
                /// cap entry changed. The entry is looked up by monster level minus user level. For
                /// example, user 30 and monster 35 give index 5, and user 40 and monster 35 give
                /// -5. When the looked-up entry uses the same name tag object as the current one,
                /// nothing is rebuilt. Otherwise the plate and sub plate are destroyed and loaded
                /// again, keeping their previous visibility.
                /// </summary>
                public static void UpdateLevelCap()
                {
                    foreach (System.Collections.Generic.KeyValuePair<uint, Logic.NFeature.IAgent> item in Logic.NFeature.NAgent.Static.Container)
                    {
                        Logic.NFeature.IAgent logicAgent = item.Value;

                        // Only Monster logic agents with a paired view object are handled. Players
                        // and NPCs are skipped.
                        if (!(logicAgent is Logic.NFeature.NAgent.Monster))
                            continue;

                        if (null == logicAgent.Pair)
                            continue;

                        // The client-side dummy row is found by the index of the logic dummy
                        // flyweight. Its UseNamePlate flag decides whether the monster shows a
                        // plate at all.
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(logicAgent.Property.Dummy.Flyweight.Index);
                        if (false == dummy.Monster.UseNamePlate)
                            continue;

                        NGameObject.NObject.NField.Agent agent = logicAgent.Pair as NGameObject.NObject.NField.Agent;

                        // The user level comes from the global user entity, not from the iterated
                        // agent, so every monster is measured against the same player.
                        int userLvl = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
                        int monsterLvl = logicAgent.Property.Dummy.Flyweight.Monster.Level;
                        int index = monsterLvl - userLvl;

                        // The Tree indexer receives the signed difference, so negative keys are
                        // looked up when the monster is below the user.
                        ClientLogic.Table.NFlyweight.NCharacter.LevelCap.Flyweight caped = ClientLogic.Table.NFlyweight.NCharacter.LevelCap.Static.Instance.Tree[index];

                        // Only agents that already have a LevelCap are refreshed. The lookup above
                        // runs even for agents that are skipped here.
                        if (null == agent.LevelCap)
                            continue;

                        // The casts to object force a reference comparison of the two tag
                        // flyweights, bypassing any overloaded equality operator.
                        if ((object)agent.LevelCap.MonsterNameTag.Flyweight == (object)caped.MonsterNameTag.Flyweight)
                            continue;

                        agent.LevelCap = caped;

                        Logic.NFeature.NProperty.Dummy property = agent.LogicAgent.Property.Dummy;
                        string monsterNameKey = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummy.Language);

                        string monsterName = monsterNameKey;

                        // With the develop flag on, the handle is appended. For example, "Goblin"
                        // with handle 1234 becomes "Goblin (1234)".
                        if (Logic.NConfig.Static.NLogic.Develop.VisibleNamePlateHandle)
                        {
                            monsterName += (" (" + agent.LogicAgent.Handle + ")");
                        }

                        // The main plate uses offset -5. The sub plate further down uses -25.
                        float positionOffset = 0;
                        bool isActive = false;
                        positionOffset = (-5);

                        // The old plate's active state is read before Destroy, so the new plate
                        // starts shown or hidden exactly as the old one was.
                        if (null != agent.NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate])
                        {
                            isActive = agent.NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate].goRoot.activeInHierarchy;
                            NGameProcess.NField.NFunction.NResource.NHud.Resource.Destroy(agent, NGameObject.NObject.NField.NameTagCategory.NamePlate);
                        }

                        // The label is built as "Lv." plus the level plus a space plus the name.
                        // For example, level 35 gives "Lv.35 Goblin". The style comes from the new
                        // cap's MonsterNameTag.
                        NGameProcess.NField.NFunction.NResource.NHud.Resource.Load(
                                agent.LevelCap.MonsterNameTag.Flyweight,
                                "Lv." + property.Flyweight.Monster.Level + " " + monsterName,
                                agent, NGameObject.NObject.NField.NameTagCategory.NamePlate, positionOffset, 0, isActive);

                        // With no sub name key, the loop moves on right after the main plate. Any
                        // existing sub plate is left as it is.
                        if (dummy.SubNameLanguage.Equals(string.Empty))
                            continue;

                        isActive = false;
                        if (null != agent.NameTags[NGameObject.NObject.NField.NameTagCategory.SubNamePlate])
                        {
                            isActive = agent.NameTags[NGameObject.NObject.NField.NameTagCategory.SubNamePlate].goRoot.activeInHierarchy;
                            NGameProcess.NField.NFunction.NResource.NHud.Resource.Destroy(agent, NGameObject.NObject.NField.NameTagCategory.SubNamePlate);
                        }

                        string titleName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummy.SubNameLanguage);

                        positionOffset = (-25);

                        // The sub plate reuses the same MonsterNameTag style as the main plate,
                        // with the localized title text.
                        NGameProcess.NField.NFunction.NResource.NHud.Resource.Load(
                                agent.LevelCap.MonsterNameTag.Flyweight, titleName,
                                agent, NGameObject.NObject.NField.NameTagCategory.SubNamePlate, positionOffset, 0, isActive);
                    }
                }
            }

            /// <summary>
            /// Builds, styles and returns pooled floating text fonts that belong to an agent.
            /// </summary>
            public static class AnnounceFont
            {
                /// <summary>
                /// Maps a world point into UI space in two steps. First the game camera turns it
                /// into a viewport point, then the UI main camera turns that into its world space.
                /// The z value is then fixed from the screen height. For example, a height of 1080
                /// gives -100 / 540, about -0.185.
                /// </summary>
                private static UnityEngine.Vector3 ConvertUIPosition(UnityEngine.Vector3 worldPosition)
                {
                    UnityEngine.Camera mainCamera = UIBase.UIMain.Instance.CameraManager.MainCamera;
                    NGameObject.NObject.NField.Camera gameCamera = NGameObject.NObject.Static.Instance.Field.Camera;
                    UnityEngine.Vector3 vpPos = gameCamera.GameCamera.WorldToViewportPoint(worldPosition);
                    UnityEngine.Vector3 uiWorldPos = mainCamera.ViewportToWorldPoint(vpPos);

                    uiWorldPos.z = -100.0f / (UnityEngine.Screen.height * 0.5f);
                    return uiWorldPos;
                }
                /// <summary>
                /// Returns null when the field has no pool control. Otherwise it captures a
                /// wrapper, wires CallbackReturn as its return hook, takes an object from the pool
                /// and initializes it. It then positions the font, makes sure it has a
                /// MoveAnimation, stamps the creation time, and registers it first with the agent
                /// and then with the field manager. The caller must style the font afterwards.
                /// </summary>
                public static NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont Create(NGameObject.NObject.NField.Agent agent)
                {
                    NGameObject.NControl.AnnounceFontPool announceFontPool = NGameObject.NObject.Static.Instance.Field.AnnounceFontPool.Control;
                    if (null == announceFontPool)
                        return null;

                    NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont newFont
                        = NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont.Capture();

                    // Setting the callback here ties every created font to CallbackReturn, which
                    // hands the pooled object back when the font ends.
                    newFont.ReturnCallback = CallbackReturn;

                    newFont.FontObject = announceFontPool.Dequeue();
                    newFont.FontObject.Initialize();

                    NGameObject.NObject.NField.NAgent.AnnounceFont announceFont = agent.AnnounceFont;
                    // When the agent is not stacking, the font is placed in world space 100 units
                    // above the agent, converted into UI space. When stacking, it sits one body
                    // font size above the agent's last font in local space. This relies on
                    // LastFont being set whenever IsStackPosition is true.
                    if (false == announceFont.IsStackPosition())
                    {
                        newFont.FontObject.transform.position = ConvertUIPosition(agent.transform.position + new UnityEngine.Vector3(0.0f, 100.0f, 0.0f));
                    }
                    else
                    {
                        NGameObject.NControl.NAnnounceFontPool.AnnounceFont lastFont = announceFont.LastFont.FontObject;
                        UnityEngine.Vector3 position = lastFont.transform.localPosition;
                        // For example, a last font at local y 20 with body font size 24 puts the
                        // new font at y 44.
                        position.y += lastFont.BodyText.Label.fontSize;
                        newFont.FontObject.transform.localPosition = position;
                    }

                    // The component is added only when missing, so a pooled object reused many
                    // times keeps a single MoveAnimation. CallbackReturn disables it rather than
                    // removing it.
                    NGameObject.NControl.NAnnounceFontPool.MoveAnimation animation = NBase.NObject.ComponentGetter<NGameObject.NControl.NAnnounceFontPool.MoveAnimation>.Get(newFont.FontObject.gameObject);
                    if (null == animation)
                    {
                        newFont.FontObject.gameObject.AddComponent<NGameObject.NControl.NAnnounceFontPool.MoveAnimation>();
                    }

                    // realtimeSinceStartup ignores Time.timeScale, so the age of a font is
                    // measured in real time even when the game is paused or slowed.
                    newFont.CreateTime = UnityEngine.Time.realtimeSinceStartup;

                    // 캐릭터에 추가!
                    agent.AnnounceFont.Capture(newFont);

                    // 매니저에 등록!
                    NGameObject.NObject.NField.AnnounceFontManager manager = NGameObject.NObject.Static.Instance.Field.AnnounceFontManager;
                    manager.Regist(newFont);

                    return newFont;
                }

                /// <summary>
                /// Styles all three labels in the experience color with a black outline and the
                /// head, default and tail sizes. It then sets "+", the value and the localized
                /// experience message. For example, 150 shows as "+", "150" and the message.
                /// </summary>
                public static void SetExpType(NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font, int value)
                {
                    string expMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Notice_GetExperience");

                    font.FontObject.HeadText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.EXP_COLOR);
                    font.FontObject.HeadText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.HeadText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.HEAD_FONT_SIZE;

                    font.FontObject.BodyText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.EXP_COLOR);
                    font.FontObject.BodyText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.BodyText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DEFAULT_FONT_SIZE;

                    font.FontObject.TailText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.EXP_COLOR);
                    font.FontObject.TailText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.TailText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.TAIL_FONT_SIZE;

                    font.FontObject.SetText("+", value.ToString(), expMessage, 5.0f);
                }

                /// <summary>
                /// Same layout as SetExpType, but uses the party experience color and prefixes the
                /// tail message with "P".
                /// </summary>
                public static void SetPartyExpType(NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font, int value)
                {
                    string expMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Notice_GetExperience");

                    font.FontObject.HeadText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.PARTY_EXP);
                    font.FontObject.HeadText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.HeadText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.HEAD_FONT_SIZE;

                    font.FontObject.BodyText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.PARTY_EXP);
                    font.FontObject.BodyText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.BodyText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DEFAULT_FONT_SIZE;

                    font.FontObject.TailText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.PARTY_EXP);
                    font.FontObject.TailText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.TailText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.TAIL_FONT_SIZE;

                    font.FontObject.SetText("+", value.ToString(), "P" + expMessage, 5.0f);
                }

                /// <summary>
                /// Same layout in the money color, with the Notice_GetMoney message.
                /// </summary>
                public static void SetMoneyType(NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font, int value)
                {
                    string methoMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Notice_GetMoney");

                    font.FontObject.HeadText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.HeadText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.HeadText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.HEAD_FONT_SIZE;

                    font.FontObject.BodyText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.BodyText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.BodyText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DEFAULT_FONT_SIZE;

                    font.FontObject.TailText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.TailText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.TailText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.TAIL_FONT_SIZE;

                    font.FontObject.SetText("+", value.ToString(), methoMessage, 5.0f);
                }

                /// <summary>
                /// Reuses the money color but shows the Notice_GetGoldLeaf message. The four
                /// Set*Type methods differ only in color and message key.
                /// </summary>
                public static void SetGoldLeafType(NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font, int value)
                {
                    string methoMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Notice_GetGoldLeaf");

                    font.FontObject.HeadText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.HeadText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.HeadText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.HEAD_FONT_SIZE;

                    font.FontObject.BodyText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.BodyText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.BodyText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DEFAULT_FONT_SIZE;

                    font.FontObject.TailText.SetColor(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.METHO_COLOR);
                    font.FontObject.TailText.SetOutline(NGameObject.NControl.NAnnounceFontPool.AnnounceFont.BLACK);
                    font.FontObject.TailText.Label.fontSize = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.TAIL_FONT_SIZE;

                    font.FontObject.SetText("+", value.ToString(), methoMessage, 5.0f);
                }
                /// <summary>
                /// Shows how an equipment item changes the agent's stats. It returns silently when
                /// the item is not equipment, when the agent's level is below the item's
                /// requirement, or when the agent's job is excluded. Without an item in the
                /// matching slot, the item's own values are shown with Up colors. With one, the
                /// compared values are shown, and negatives are turned positive with Down colors.
                /// Weapons show attack and magic attack. Every other part shows defense and magic
                /// defense.
                /// </summary>
                public static void SetItemType(NGameObject.NObject.NField.Agent agent, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
                {
                    if (true == itemFlyweight.Equip.Null)
                        return;

                    int heroLevel = agent.LogicAgent.Property.Player.Level.Level.Index.Value;
                    // Equal levels pass. For example, level 20 can use a level 20 item, while
                    // level 19 returns here.
                    if (heroLevel < itemFlyweight.Equip.Level)
                        return;

                    if (false == itemFlyweight.Equip.JobSet.IsInclude(agent.LogicAgent.Property.Player.Job, itemFlyweight))
                        return;

                    Logic.NFeature.NProperty.Suit suitProperty = agent.LogicAgent.Property.Suit;

                    bool hasEquip = false;

                    Logic.NFeature.Item equippedItem = null;

                    string itemPartsCode = itemFlyweight.Equip.Parts.Code.Value;

                    // Scans the equipped slots in SlotTree order and stops at the first match, so
                    // only one equipped item is ever compared.
                    foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> item in suitProperty.SlotTree)
                    {
                        Logic.NFeature.NProperty.Suit.Slot slot = item.Value;
                        // Vehicle items are skipped, so they never count as the equipped item for
                        // a part.
                        if (!slot.Item.Base.Flyweight.Vehicle.Null)
                            continue;

                        Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts = slot.Item.Base.Flyweight.Equip.Parts;
                        string slotPartsCode = parts.Code.Value;

                        // A slot matches on the same parts code. LongCoat and Clothes are also
                        // treated as interchangeable in both directions.
                        if (slotPartsCode == itemPartsCode)
                        {
                            hasEquip = true;
                            equippedItem = slot.Item;
                            break;
                        }
                        else if (slotPartsCode == ClientLogic.EPartsType.LongCoat.ToString() && itemPartsCode == ClientLogic.EPartsType.Clothes.ToString())
                        {
                            hasEquip = true;
                            equippedItem = slot.Item;
                            break;
                        }
                        else if (slotPartsCode == ClientLogic.EPartsType.Clothes.ToString() && itemPartsCode == ClientLogic.EPartsType.LongCoat.ToString())
                        {
                            hasEquip = true;
                            equippedItem = slot.Item;
                            break;
                        }
                    }

                    bool hasAttack = false;
                    bool hasMagicAttack = false;
                    bool hasDefense = false;
                    bool hasMagicDefense = false;

                    NGameObject.NObject.NField.NControl.NCommon.IData attack = null;
                    NGameObject.NObject.NField.NControl.NCommon.IData magicAttack = null;
                    NGameObject.NObject.NField.NControl.NCommon.IData defense = null;
                    NGameObject.NObject.NField.NControl.NCommon.IData magicDefense = null;

                    NGameObject.NObject.NField.NControl.NCommon.ValueData attackValue = null;
                    NGameObject.NObject.NField.NControl.NCommon.ValueData magicAttackValue = null;

                    int mainValue = 0;
                    int subValue = 0;

                    NGameObject.NControl.NAnnounceFontPool.AnnounceFont.ItemTypeColor mainItemTypeColor = null;
                    NGameObject.NControl.NAnnounceFontPool.AnnounceFont.ItemTypeColor subItemTypeColor = null;

                    // 장착없을 때
                    NGameObject.NObject.NField.NControl.NCommon.ItemInfo itemInfo = NGameProcess.NField.NFunction.NCommon.ItemInfo.ParseDummy(itemFlyweight, 0);

                    // The no-equipment path shows CombineValue, the item's own value, and always
                    // uses the Up colors.
                    if (false == hasEquip)
                    {
                        // 무기
                        if (itemPartsCode == ClientLogic.EPartsType.Weapon.ToString() ||
                            itemPartsCode == ClientLogic.EPartsType.SubWeapon.ToString() ||
                            itemPartsCode == ClientLogic.EPartsType.Weapon_Cash.ToString())
                        {
                            // A missing option key leaves its value at 0, which is then displayed
                            // as 0 with the Up color.
                            hasAttack = itemInfo.NewMainOptionTree.TryGetValue("Attack", out attack);
                            hasMagicAttack = itemInfo.NewMainOptionTree.TryGetValue("MagicAttack", out magicAttack);

                            mainValue = 0;
                            mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.AttackOption_Up;

                            if (true == hasAttack)
                            {
                                attackValue = attack as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                                mainValue = attackValue.CombineValue;
                            }

                            subValue = 0;
                            subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicAttackOption_Up;

                            if (true == hasMagicAttack)
                            {
                                magicAttackValue = magicAttack as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                                subValue = magicAttackValue.CombineValue;
                            }
                        }
                        else // 방어구
                        {
                            // The attack variables are reused to hold the defense options.
                            hasDefense = itemInfo.NewMainOptionTree.TryGetValue("Defense", out defense);
                            hasMagicDefense = itemInfo.NewMainOptionTree.TryGetValue("MagicDefense", out magicDefense);

                            mainValue = 0;
                            mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DefenceOption_Up;

                            if (true == hasDefense)
                            {
                                attackValue = defense as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                                mainValue = attackValue.CombineValue;
                            }

                            subValue = 0;
                            subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicDefenceOption_Up;

                            if (true == hasMagicDefense)
                            {
                                magicAttackValue = magicDefense as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                                subValue = magicAttackValue.CombineValue;
                            }
                        }

                        // Returns here so that the comparison path below runs only when an item is
                        // equipped.
                        setItemType(agent, mainItemTypeColor, mainValue, subItemTypeColor, subValue);
                        return;
                    }

                    // 장착있을 때
                    NGameObject.NObject.NField.NControl.NCommon.ItemInfo equipItemInfo = NGameProcess.NField.NFunction.NCommon.ItemInfo.Parse(equippedItem, 1);
                    // After this comparison, the branches below read ComparedValue, which is the
                    // difference from the equipped item, instead of CombineValue.
                    itemInfo.Compare(equipItemInfo);

                    // 무기
                    if (itemPartsCode == ClientLogic.EPartsType.Weapon.ToString() ||
                        itemPartsCode == ClientLogic.EPartsType.SubWeapon.ToString() ||
                        itemPartsCode == ClientLogic.EPartsType.Weapon_Cash.ToString())
                    {
                        hasAttack = itemInfo.NewMainOptionTree.TryGetValue("Attack", out attack);
                        hasMagicAttack = itemInfo.NewMainOptionTree.TryGetValue("MagicAttack", out magicAttack);

                        mainValue = 0;
                        mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.AttackOption_Up;

                        if (true == hasAttack)
                        {
                            attackValue = attack as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                            mainValue = attackValue.ComparedValue;

                            // A negative difference is shown as its absolute value with the Down
                            // color. For example, -12 is displayed as 12 with AttackOption_Down,
                            // and 0 stays with the Up color.
                            if (0 > mainValue)
                            {
                                mainValue *= -1;
                                mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.AttackOption_Down;
                            }
                        }

                        subValue = 0;
                        subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicAttackOption_Up;

                        if (true == hasMagicAttack)
                        {
                            magicAttackValue = magicAttack as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                            subValue = magicAttackValue.ComparedValue;

                            if (0 > subValue)
                            {
                                subValue *= -1;
                                subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicAttackOption_Down;
                            }
                        }
                    }
                    else // 방어구
                    {
                        hasDefense = itemInfo.NewMainOptionTree.TryGetValue("Defense", out defense);
                        hasMagicDefense = itemInfo.NewMainOptionTree.TryGetValue("MagicDefense", out magicDefense);

                        mainValue = 0;
                        mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DefenceOption_Up;

                        if (true == hasDefense)
                        {
                            attackValue = defense as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                            mainValue = attackValue.ComparedValue;

                            mainValue = attackValue.ComparedValue;

                            // Same sign handling for defense: the value is flipped to positive and
                            // switched to DefenceOption_Down.
                            if (0 > mainValue)
                            {
                                mainValue *= -1;
                                mainItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.DefenceOption_Down;
                            }
                        }

                        subValue = 0;
                        subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicDefenceOption_Up;

                        if (true == hasMagicDefense)
                        {
                            magicAttackValue = magicDefense as NGameObject.NObject.NField.NControl.NCommon.ValueData;
                            subValue = magicAttackValue.ComparedValue;

                            if (0 > subValue)
                            {
                                subValue *= -1;
                                subItemTypeColor = NGameObject.NControl.NAnnounceFontPool.AnnounceFont.MagicDefenceOption_Down;
                            }
                        }
                    }

                    // Both values always reach setItemType, even when zero.
                    setItemType(agent, mainItemTypeColor, mainValue, subItemTypeColor, subValue);
                }

                /// <summary>
                /// Creates the sub font first and the main font second. If the sub font cannot be
                /// created, nothing is shown. If only the main font fails, the sub font stays on
                /// screen alone. The narrower body label is shifted left by half the width
                /// difference, and both icons are placed left of the wider label plus 15.
                /// </summary>
                private static void setItemType(
                    NGameObject.NObject.NField.Agent agent,
                    NGameObject.NControl.NAnnounceFontPool.AnnounceFont.ItemTypeColor mainItemTypeColor,
                    int mainValue,
                    NGameObject.NControl.NAnnounceFontPool.AnnounceFont.ItemTypeColor subItemTypeColor,
                    int subValue)
                {
                    NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont subFont = Create(agent);

                    if (null == subFont)
                        return;

                    subFont.FontObject.SetText(subItemTypeColor, subValue);

                    NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont mainFont = Create(agent);
                    if (null == mainFont)
                        return;

                    mainFont.FontObject.SetText(mainItemTypeColor, mainValue);

                    // For example, a main width of 80 and a sub width of 50 give diff 40 - 25 =
                    // 15, so the sub label goes to x = -15 and both icons to x = -(40 + 15) = -55.
                    if (mainFont.FontObject.BodyText.Label.width > subFont.FontObject.BodyText.Label.width)
                    {
                        float diff = mainFont.FontObject.BodyText.Label.width / 2;
                        diff -= (subFont.FontObject.BodyText.Label.width / 2);

                        UnityEngine.Vector3 pos = subFont.FontObject.BodyText.Label.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= diff;
                        subFont.FontObject.BodyText.Label.transform.localPosition = pos;

                        float subPos = mainFont.FontObject.BodyText.Label.width / 2 + 15;

                        pos = mainFont.FontObject.IconSprite.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= subPos;
                        mainFont.FontObject.IconSprite.transform.localPosition = pos;

                        pos = subFont.FontObject.IconSprite.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= subPos;
                        subFont.FontObject.IconSprite.transform.localPosition = pos;
                    }
                    else
                    {
                        // Equal widths also land here with diff 0, which resets the main label to
                        // x = 0 and places the icons at -(width / 2 + 15).
                        float diff = subFont.FontObject.BodyText.Label.width / 2;
                        diff -= (mainFont.FontObject.BodyText.Label.width / 2);

                        UnityEngine.Vector3 pos = mainFont.FontObject.BodyText.Label.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= diff;
                        mainFont.FontObject.BodyText.Label.transform.localPosition = pos;

                        float subPos = subFont.FontObject.BodyText.Label.width / 2 + 15;

                        pos = mainFont.FontObject.IconSprite.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= subPos;
                        mainFont.FontObject.IconSprite.transform.localPosition = pos;

                        pos = subFont.FontObject.IconSprite.transform.localPosition;
                        pos.x = 0.0f;
                        pos.x -= subPos;
                        subFont.FontObject.IconSprite.transform.localPosition = pos;
                    }

                }

                /// <summary>
                /// Disables any running MoveAnimation so the pooled object does not keep moving. It
                /// then returns the object to the field pool, releases the wrapper and clears the
                /// caller's reference through ref.
                /// </summary>
                public static void CallbackReturn(ref NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font)
                {
                    // MoveAnimation 컴포넌트가 있다면 미리 비활성화 시켜준다.
                    NGameObject.NControl.NAnnounceFontPool.MoveAnimation moveAni = NBase.NObject.ComponentGetter<NGameObject.NControl.NAnnounceFontPool.MoveAnimation>.Get(font.FontObject.gameObject);
                    if (null != moveAni && moveAni.enabled)
                    {
                        moveAni.enabled = false;
                    }

                    NGameObject.NControl.AnnounceFontPool announceFontPool = NGameObject.NObject.Static.Instance.Field.AnnounceFontPool.Control;
                    // Enqueue runs before Release because it still needs font.FontObject. Unlike
                    // Create, the pool control is not checked for null here.
                    announceFontPool.Enqueue(font.FontObject);
                    font.Release();
                    font = null;
                }
            }
        }
    }
}
