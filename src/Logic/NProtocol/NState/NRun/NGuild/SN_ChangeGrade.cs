/*
 * Applies a grade change to one guild member. It reads the character number and grade code, looks
 * the guilder up in the current guild, maps the code to a grade and schedules a re-sort. No event
 * is raised here.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeGrade : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeGrade; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 charNo);
            parseFlag = reader.Read(out System.Int32 grade);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            Logic.NFeature.Guild.Guilder _guilder;
            guild.GuilderTree.TryGetValue(charNo, out _guilder);

            //등급 == 1->일반 , 2 -> 부길마, 나머지는 길마
            if(grade == 1)
            {
                _guilder.grade = Logic.NFeature.Guild.Guilder.EGrade.normal;
            }
            else if (grade == 2)            
            {
                _guilder.grade = Logic.NFeature.Guild.Guilder.EGrade.subleader;
            }
            else
            {
                _guilder.grade = Logic.NFeature.Guild.Guilder.EGrade.leader;
            }
            guild.AddSortFrame();
        }
    }
}
