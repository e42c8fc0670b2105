/*
 * Fills the guild menu's search list with up to three fake guilds built from a colon-separated
 * argument string. Execute parses the string into TempData records and drops any record whose mark
 * or level lookup fails. It then stores the guild menu in a new tutorial Context and converts the
 * records into SearchInfo entries for Guild.RefreshSearchList. Finally it pushes each leader's
 * name through Guild.RefreshSearchLeaderInfo and sets field.GuildMenu to null. After that, the
 * guild-menu Open strategies can reach the menu only through the stored context.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu
{
    using System.Collections.Generic;
    using Logic.NFeature;
    using NGameObject.NControl;
    using NGameObject.NObject;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NGuild;

    /// <summary>
    /// 길드메뉴의 길드리스트에 가짜데이터를 삽입하는 전략
    /// </summary>
    public class StartFake : IStrategy
    {
        /// <summary>
        /// Holds one parsed fake guild. JoinType and GuildMaxGuilderCount are never filled from the
        /// arguments, so they stay 0 when copied into SearchInfo.
        /// </summary>
        private class TempData
        {
            /// <summary>
            /// 가짜 길드인덱스
            /// </summary>
            public ulong GuildNo;

            /// <summary>
            /// 가짜 길드장 캐릭터인덱스
            /// </summary>
            public ulong LeaderNo;

            /// <summary>
            /// 길드문장 바이너리
            /// </summary>
            public Mark.BinaryFlyweight GuildMark;

            /// <summary>
            /// 길드레벨
            /// </summary>
            public Logic.NTable.NFlyweight.NGuild.Level.Flyweight GuildLevel;

            /// <summary>
            /// 길드가입 최소레벨
            /// </summary>
            public int JoinLevel;

            /// <summary>
            /// 길드원수
            /// </summary>
            public int GuilderCount;

            /// <summary>
            /// 길드이름
            /// </summary>
            public string GuildName;

            /// <summary>
            /// 길드장이름
            /// </summary>
            public string LeaderName;

            /// <summary>
            /// 가입가능 여부
            /// </summary>
            public bool Joinable;

            /// <summary>
            /// 가입 승인 타입
            /// </summary>
            public int JoinType;

            /// <summary>
            /// 길드의 최대 가능 길드원 수
            /// </summary>
            public int GuildMaxGuilderCount;
        }

        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "GuildMenu_StartFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            // With no loaded guild menu the strategy does nothing, and the tutorial context is
            // left unchanged.
            if(null == field.GuildMenu || null == field.GuildMenu.Control) { return; }

            GuildMenu control = field.GuildMenu.Control;
            // If another view is showing, the menu is switched to its Search type before the fake
            // list is written.
            if(false == control.SearchGroup.gameObject.activeInHierarchy)
            {
                control.SetType(GuildMenu.EType.Search);
            }

            // The argument string holds 3 records of 7 fields each: name key, leader name key,
            // mark index, level index, join level, member count and joinable. That makes 21
            // fields, and record i starts at field i*7. Record 1 therefore uses fields 7 to 13.
            // Any extra fields after the 21st are ignored.
            const int CountPerData = 7;
            const int DataCount = 3;
            var container = args.Split(':');
            // Fewer than 21 fields aborts before anything changes.
            if(CountPerData * DataCount > container.Length) { return; }

            var fakeList = new List<TempData>();
            for(var index = 0; index < DataCount; ++index)
            {
                var tempData = new TempData();
                // Numbers are taken from the loop index, so the guilds get 1, 2 and 3 even when a
                // record is later skipped. If record 1 fails, the list keeps guilds 1 and 3.
                tempData.GuildNo = (ulong)index + 1;
                tempData.LeaderNo = (ulong)index + 1;
                // The name fields are message keys passed to Language GetMessage, not display
                // text.
                tempData.GuildName = Language.Static.Instance.GetMessage(container[index * CountPerData + 0]);
                tempData.LeaderName = Language.Static.Instance.GetMessage(container[index * CountPerData + 1]);

                ushort markIndex;
                // A failed TryParse leaves the index at 0, and that 0 is still looked up. The same
                // holds for the level index.
                ushort.TryParse(container[index * CountPerData + 2], out markIndex);
                tempData.GuildMark = Mark.Static.Instance.BinaryContainer.SearchIndex(markIndex);

                ushort levelIndex;
                ushort.TryParse(container[index * CountPerData + 3], out levelIndex);
                tempData.GuildLevel = Logic.NTable.NFlyweight.NGuild.Level.Static.Instance.Container.SearchIndex(levelIndex);
                // Failed parses leave JoinLevel and GuilderCount at 0 and Joinable at false.
                int.TryParse(container[index * CountPerData + 4], out tempData.JoinLevel);
                int.TryParse(container[index * CountPerData + 5], out tempData.GuilderCount);
                bool.TryParse(container[index * CountPerData + 6], out tempData.Joinable);

                // A record is skipped when its mark or level lookup returns null, because the
                // mark's Index is read later.
                if(null == tempData.GuildMark || null == tempData.GuildLevel) { continue; }

                fakeList.Add(tempData);
            }

            // When every record fails, nothing is shown and no context is created.
            if(0 == fakeList.Count) { return; }

            Context context = new Context();
            // Any context already held by the active subject is replaced.
            field.SystemTutorial.ActiveSubject.Context = context;
            context.GuildMenu = field.GuildMenu;

            var guildList = new List<global::Logic.NFeature.Guild.SearchInfo>();
            foreach(var fakeData in fakeList)
            {
                global::Logic.NFeature.Guild.SearchInfo searchInfo = new global::Logic.NFeature.Guild.SearchInfo();
                searchInfo.guildNo = fakeData.GuildNo;
                searchInfo.guildName = fakeData.GuildName;
                searchInfo.guildLevel = fakeData.GuildLevel;
                // SearchInfo stores only the mark's index, not the flyweight itself.
                searchInfo.guildMark = fakeData.GuildMark.Index;
                searchInfo.guildJoinable = fakeData.Joinable;
                searchInfo.guildJoinLevel = fakeData.JoinLevel;
                searchInfo.guildLeaderCharNo = fakeData.LeaderNo;
                searchInfo.guildGuilderCount = fakeData.GuilderCount;
                searchInfo.guildJoinType = fakeData.JoinType;
                searchInfo.guildMaxGuilderCount = fakeData.GuildMaxGuilderCount;
                guildList.Add(searchInfo);
            }

            // 길드목록을 갱신합니다.
            global::NGameProcess.NField.NFunction.Guild.RefreshSearchList(guildList);

            // 길드장 정보를 갱신합니다.
            foreach(var fakeData in fakeList)
            {
                // Leader names are pushed per guild, keyed by the same GuildNo and LeaderNo values
                // that went into the search list.
                global::NGameProcess.NField.NFunction.Guild.RefreshSearchLeaderInfo(fakeData.GuildNo, fakeData.LeaderNo, fakeData.LeaderName);
            }

            // From here on, the menu is reachable only through the context stored above.
            field.GuildMenu = null;
        }
    }
}
