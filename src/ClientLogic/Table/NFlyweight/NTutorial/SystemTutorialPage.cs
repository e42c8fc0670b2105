/*
 * Defines the "Client.SystemTutorialPage" sheet, where each row is one page of a tutorial. The
 * Index names its tutorial and PageOffset orders it; sub-records describe a focus highlight, a
 * text box, optional entry, touch and skip commands, and an optional texture. After validation,
 * UpdateLink runs once and links both tables. It registers each distinct tutorial by index and
 * subject and attaches each page to its tutorial's PageTree. It then chains pages whose offsets
 * differ by one, picks the lowest offset as FirstPage, and parses focus and subject texts into
 * enums. Command fields refer to names held in CommandRegister, which the facade fills in its
 * constructor.
 */
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using System;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NTutorial
{
    public class SystemTutorialPage
    {
        [Flyweight("Client.SystemTutorialPage")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Matched against SystemTutorial's Index to find the owning tutorial, so the pages of
            /// one tutorial share an Index and differ by PageOffset.
            /// </summary>
            public Index Index;
            /// <summary>
            /// Orders pages within a tutorial. Neighbours are linked only when offsets differ by
            /// exactly one, so offsets 1, 2, 4 leave page 2 without a Next and page 4 without a
            /// Prev.
            /// </summary>
            public Integer PageOffset;
            public FocusSub Focus;
            public TextSub Text;
            public CommandSub Entry;
            public CommandSub Touch;
            public CommandSub Skip;
            public TtextureSub Texture;

            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.PageOffset = new Integer("PageOffset", this);
                this.Focus = new FocusSub("Focus", this);
                this.Text = new TextSub("Text", this);
                this.Entry = new CommandSub("Entry", this);
                this.Touch = new CommandSub("Touch", this);
                this.Skip = new CommandSub("Skip", this);
                this.Texture = new TtextureSub("Texture", this);
                
                // These four sub-records may be absent from a row; Focus and Text are not marked
                // nullable.
                this.Entry.SetNullable();
                this.Touch.SetNullable();
                this.Skip.SetNullable();
                this.Texture.SetNullable();
                
                // Stay null unless UpdateLink finds a page at offset minus or plus one in the same
                // tutorial.
                this.Prev = null;
                this.Next = null;
            }

            /// <summary>
            /// Set by UpdateLink. It stays null when no registered tutorial has this Index or when
            /// another page already took the same offset, and such pages are skipped by the
            /// chaining pass.
            /// </summary>
            public SystemTutorial.Flyweight Root { get; set; }
            public Flyweight Prev { get; set; }
            public Flyweight Next { get; set; }
            
            public class FocusSub : SubFlyweight
            {
                /// <summary>
                /// Filled from Type and ArrowPoint by UpdateLink; they stay None until then, and
                /// for pages without a Root.
                /// </summary>
                public EFocusType eType = EFocusType.None;
                public EPoint eArrowPoint = EPoint.None;

                public Text Type;
                public Integer X;
                public Integer Y;
                public Integer Width;
                public Integer Height;
                public Text ArrowPoint;
                public Bool UseTouch;

                public FocusSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Type = new Text("Type", this);
                    this.X = new Integer("X", this);
                    this.Y = new Integer("Y", this);
                    this.Width = new Integer("Width", this);
                    this.Height = new Integer("Height", this);
                    this.ArrowPoint = new Text("ArrowPoint", this);
                    this.UseTouch = new Bool("UseTouch", this);

                    // Defaulting to "None" lets a row without these columns parse to
                    // EFocusType.None and EPoint.None instead of making Enum.Parse throw.
                    this.Type.SetDefault("None");
                    this.X.SetDefault(0);
                    this.Y.SetDefault(0);
                    this.Width.SetDefault(0);
                    this.Height.SetDefault(0);
                    this.ArrowPoint.SetDefault("None");
                    this.UseTouch.SetDefault(false);
                }
            }

            public class TextSub : SubFlyweight
            {
                public Text Language;
                public Integer X;
                public Integer Y;
                public Bool FullScreen;

                public Text Portrait;

                public TextSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Language = new Text("Language", this);
                    this.X = new Integer("X", this);
                    this.Y = new Integer("Y", this);
                    this.FullScreen = new Bool("FullScreen", this);
                    this.Portrait = new Text("Portrait", this);

                    this.X.SetDefault(0);
                    this.Y.SetDefault(0);
                    this.FullScreen.SetDefault(false);
                    // A row without a Portrait column uses "npc_01".
                    this.Portrait.SetDefault("npc_01");
                }
            }

            public class CommandSub : SubFlyweight
            {
                public StrategyRef Command;
                public Text Args;

                public CommandSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    // Reading Instance here builds the facade on first use, so the command
                    // reference is bound to that facade's CommandRegister.
                    this.Command = new StrategyRef("Command", this, SystemTutorialPage.Static.Instance.CommandRegister);
                    this.Args = new Text("Args", this);

                    // Args is an empty string when the column is absent.
                    this.Args.SetDefault(string.Empty);
                }
            }

            public class TtextureSub : SubFlyweight
            {
                public Text Code;
                public Bool Foreground;

                public TtextureSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Code = new Text("Code", this);
                    this.Foreground = new Bool("Foreground", this);

                    this.Foreground.SetDefault(false);
                }
            }

            /// <summary>
            /// Names must match the Type text exactly, since UpdateLink uses the case-sensitive
            /// Enum.Parse.
            /// </summary>
            public enum EFocusType
            {
                None,
                Box,
                Circle,
            }

            /// <summary>
            /// Parsed the same way from ArrowPoint, so its text must match one of these names
            /// exactly.
            /// </summary>
            public enum EPoint
            {
                None,
                Top,
                TopLeft,
                TopRight,
                Right,
                Bottom,
                BottomRight,
                BottomLeft,
                Left,
                Center,
            }
        }

        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight aflyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
                Static.Instance.UpdateLink();
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Makes UpdateLink a one-time pass for this facade, even if the validation hook runs
            /// again.
            /// </summary>
            bool link = false;

            /// <summary>
            /// Holds the names a CommandSub's Command may refer to; the list is fixed by the
            /// constructor below.
            /// </summary>
            public Register CommandRegister = new Register();

            public Static()
                : base(new Extend())
            {
                this.CommandRegister.Regist("None");
                this.CommandRegister.Regist("Shop_OpenTempShop");
                this.CommandRegister.Regist("Shop_OpenBuyInfo");
                this.CommandRegister.Regist("Shop_OpenBuyPopup");
                this.CommandRegister.Regist("Shop_CloseBuyPopup");
                this.CommandRegister.Regist("Shop_OpenSellPopup");
                this.CommandRegister.Regist("Shop_CloseSellPopup");
                this.CommandRegister.Regist("Shop_ClearTempShop");
                this.CommandRegister.Regist("WorldMap_OpenTempMap");
                this.CommandRegister.Regist("WorldMap_ChangeWorldTab");
                this.CommandRegister.Regist("WorldMap_ChangeRoadTab");
                this.CommandRegister.Regist("WorldMap_SelectFriend");
                this.CommandRegister.Regist("WorldMap_ClearFriend");
                this.CommandRegister.Regist("WorldMap_OpenChannel");
                this.CommandRegister.Regist("WorldMap_CloseChannel");
                this.CommandRegister.Regist("WorldMap_ClearTempMap");
                this.CommandRegister.Regist("AutoPlay_FakeStart");
                this.CommandRegister.Regist("AutoPlay_FakeEnd");
                this.CommandRegister.Regist("AutoPlay_FakeClear");
                this.CommandRegister.Regist("GoldLeaf_StartFake");
                this.CommandRegister.Regist("GoldLeaf_ClearFake");
                this.CommandRegister.Regist("Transfer_StartFake");
                this.CommandRegister.Regist("Transfer_ClearFake");
                this.CommandRegister.Regist("Transfer_OpenPopup");
                this.CommandRegister.Regist("Transfer_ClosePopup");
                this.CommandRegister.Regist("QuestMenu_StartFake");
                this.CommandRegister.Regist("QuestMenu_ClearFake");
                this.CommandRegister.Regist("GuildMenu_StartFake");
                this.CommandRegister.Regist("GuildMenu_ClearFake");
                this.CommandRegister.Regist("GuildMenu_OpenSearchPopup");
                this.CommandRegister.Regist("GuildMenu_CloseSearchPopup");
                this.CommandRegister.Regist("GuildMenu_OpenCreatePopup");
                this.CommandRegister.Regist("GuildMenu_CloseCreatePopup");
                this.CommandRegister.Regist("Friend_StartFake");
                this.CommandRegister.Regist("Friend_ClearFake");
                this.CommandRegister.Regist("Friend_SelectFriendTab");
                this.CommandRegister.Regist("Friend_SelectPartyTab");
                this.CommandRegister.Regist("Friend_SelectInfoItem");
                this.CommandRegister.Regist("Friend_SelectFriendItem");
                this.CommandRegister.Regist("Mail_StartFake");
                this.CommandRegister.Regist("Mail_ClearFake");
                this.CommandRegister.Regist("Pet_ShowBag");
                this.CommandRegister.Regist("Pet_HideBag");
                this.CommandRegister.Regist("FeverBuff_ShowInfo");
                this.CommandRegister.Regist("FeverBuff_HideInfo");
            }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }

            /// <summary>
            /// The order of the passes matters. Tutorials must be registered before pages look them
            /// up by Index. Each PageTree must also be complete before chaining, because chaining
            /// reads offsets minus and plus one from the tree.
            /// </summary>
            internal void UpdateLink()
            {
                if (link == true)
                    return;

                link = true;

                foreach (AFlyweight iter in SystemTutorial.Static.Instance.Container)
                {
                    SystemTutorial.Flyweight tutorial = iter as SystemTutorial.Flyweight;

                    // A hit means a tutorial with this Index is already registered, so this row is
                    // skipped and stays discarded; a repeated Subject is handled the same way
                    // below. Rows (1, "Pet") and (1, "Friend") keep only the first.
                    SystemTutorial.Flyweight dummyByIndex = SystemTutorial.Static.Instance.Container.SearchIndex(tutorial.Index.Value);
                    if (dummyByIndex != null)
                    {
                        continue;
                    }

                    SystemTutorial.Flyweight dummyBySubject = SystemTutorial.Static.Instance.Container.SearchCode(tutorial.Subject.Value);
                    if (dummyBySubject != null)
                    {
                        continue;
                    }

                    tutorial.Discard = false;
                    // Registers the tutorial under both keys; the checks above and the page loop's
                    // SearchIndex look it up through them.
                    SystemTutorial.Static.Instance.Container.Insert(tutorial.Index.Value, tutorial);
                    SystemTutorial.Static.Instance.Container.Insert(tutorial.Subject.Value, tutorial);
                }


                foreach (AFlyweight iter in this.Container)
                {
                    Flyweight page = iter as Flyweight;

                    SystemTutorial.Flyweight root = SystemTutorial.Static.Instance.Container.SearchIndex(page.Index.Value);
                    if (root == null)
                    {
                        // A page whose Index matches no registered tutorial fails the assertion,
                        // gets no Root, and is skipped by the chaining loop.
                        Swift.Infra.Trace.Assert(false);
                        continue;
                    }

                    // The first page seen at an offset wins; a later duplicate gets no Root and is
                    // not chained.
                    if (root.PageTree.ContainsKey(page.PageOffset.Value) == true)
                        continue;

                    root.PageTree.Add(page.PageOffset.Value, page);
                    page.Root = root;
                }

                // One try covers the whole loop, so the first Enum.Parse failure stops chaining
                // and parsing for every page after it. The error is reported as a validation
                // failure instead of propagating.
                try
                {
                    foreach (AFlyweight iter in this.Container)
                    {
                        Flyweight page = iter as Flyweight;

                        if (page.Root == null)
                            continue;

                        Flyweight prev = null;
                        Flyweight next = null;

                        // TryGetValue leaves prev or next null when no page sits at that offset.
                        // With offsets 1, 2, 3, page 2 gets prev 1 and next 3.
                        page.Root.PageTree.TryGetValue(page.PageOffset.Value - 1, out prev);
                        page.Root.PageTree.TryGetValue(page.PageOffset.Value + 1, out next);
                        
                        if (prev != null)
                        {
                            // Links are written from both sides, so each pair is set twice as the
                            // loop visits both pages; the result does not depend on container
                            // order.
                            prev.Next = page;
                            page.Prev = prev;
                        }

                        if (next != null)
                        {
                            next.Prev = page;
                            page.Next = next;
                        }

                        // Together with the next check, this keeps FirstPage at the lowest offset
                        // seen. Visiting offsets 3, 1, 2 sets it to 3, then 1, and keeps 1.
                        if (page.Root.FirstPage == null)
                        {
                            page.Root.FirstPage = page;
                        }

                        if (page.Root.FirstPage.PageOffset.Value > page.PageOffset.Value)
                        {
                            page.Root.FirstPage = page;
                        }

                        // An unknown Type or ArrowPoint text throws here and ends the loop through
                        // the catch below.
                        page.Focus.eType = (Flyweight.EFocusType)Enum.Parse(typeof(Flyweight.EFocusType), page.Focus.Type.Value);
                        page.Focus.eArrowPoint = (Flyweight.EPoint)Enum.Parse(typeof(Flyweight.EPoint), page.Focus.ArrowPoint.Value);
                    }
                }
                catch (Exception e)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail("SystemTutorial Page Exception : " + e.Message);
                }

                try
                {
                    // Same single-try pattern: one bad Subject stops subject parsing for the
                    // tutorials after it.
                    foreach (AFlyweight iter in SystemTutorial.Static.Instance.Container)
                    {
                        SystemTutorial.Flyweight root = iter as SystemTutorial.Flyweight;

                        // Skips duplicates and any row the first loop did not register.
                        if (root.Discard == true)
                            continue;

                        // A registered tutorial with no pages is reported, and its Subject is not
                        // parsed, so eSubject stays None.
                        if(root.PageTree.Count == 0)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("SystemTutorial PageCount Zero : " + root.Index.Value);
                            continue;
                        }

                        root.eSubject = (SystemTutorial.Flyweight.ESubject) Enum.Parse(typeof(SystemTutorial.Flyweight.ESubject), root.Subject.Value);
                    }
                }
                catch (Exception e)
                {
                    Swift.Infra.NSheet.Static.Error.ValidateFail("SystemTutorial Exception : " + e.Message);
                }
            }
        }
    }
}
