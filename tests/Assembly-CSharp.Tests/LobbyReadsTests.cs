using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class LobbyReadsTests
    {
        private static readonly string[] Reads = { "QA_ReadEventPackage", "QA_ReadAttendanceMonth", "QA_ReadAttendanceComebackUser", "QA_ReadComebackUser", "QA_ReadAttendanceNewSemester" };

        // At the lobby join the client names its store and reads the event package and the month,
        // comeback and new semester attendance tables, of which the server stand-in runs none: each
        // table keeps the stand-in's version and no rows (the event packages only those of the
        // store's products), so no event shows. After a channel move
        // the client reads them again with that version, and the stand-in finds them current.
        [Fact]
        public void LobbyReadsLeaveNoEventTables()
        {
            Isolated.Run(typeof(LobbyReadsTests), nameof(LobbyReads));
        }

        private static void LobbyReads()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var tables = Logic.NTable.NDynamic.Static.Instance;
                Play.Until(() => Play.ServerSaid("QA_ReadAttendanceNewSemester: "), "the new semester table read");
                Assert.True(Play.ServerSaid("QA_StoreType: store type 1 (Google)"));
                Assert.Equal(new[] { "1", "none", "none", "none", "none" }, new[] { tables.EventPackageContainer.Version, tables.AttendanceMonthContainer.Version,
                    tables.AttendanceComebackUserContainer.Version, tables.ComebackUserContainer.Version, tables.AttendanceNewSemesterContainer.Version });
                Assert.Empty(tables.AttendanceMonthContainer.Tree);
                Assert.Empty(tables.AttendanceComebackUserContainer.Tree);
                Assert.Empty(tables.ComebackUserContainer.Tree);
                Assert.Null(tables.AttendanceNewSemesterContainer.RemainFlyweight);

                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != field.NewOption && null != field.NewOption.Control, "the option window");
                Play.Tap("BtnOldOption");
                Play.Until(() => null != field.Option && null != field.Option.Control, "the old option window");
                Play.Tap("selectChannelButton");
                Play.Until(() => null != field.SelectChannel && null != field.SelectChannel.Control, "the channel window");
                Play.Tap("item index:1");
                Play.Tap("MoveButton");
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("QA_ReadAttendanceNewSemester: ")), "the tables read in channel 2");
                foreach (string read in Reads)
                {
                    Assert.True(Play.ServerSaid(read + ": the client's table is current"), read);
                }
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
