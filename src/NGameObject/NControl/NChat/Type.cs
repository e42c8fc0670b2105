using System;

namespace NGameObject.NControl.NChat
{
    public enum Type
    {
        /// <summary>
        /// Aggregate tab holding normal, whisper, party, guild and megaphone messages.
        /// </summary>
        All,                        //Normal + Whisper + Party + Guild + Megaphone

        /// <summary>
        /// Combines channel and megaphone messages.
        /// </summary>
        General,                    //channel + megaphone
        Whisper,                    //독백귓
        Party,                      //파티대화
        Guild,                      //길드대화
        System,                     //시스템메시지
        PartyInvite,                //파티초대
        FriendInvite,               //친구초대

        /// <summary>
        /// The invite values below carry a chat prompt for accepting the invite.
        /// </summary>
        GuildInvite,                //길드초대
        EliteInvite,                //정예길드초대
        ExpeditionInvite,           //원정대초대

        ThemaDungeonInvite,         //주제던전초대
        AutomaticJoinPossbleParty,  //파티 자동가입 가능 메시지
    }
}
