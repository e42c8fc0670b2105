/*
 * Lobby-side IGameMail implementation in which every method has an empty body. Mail box open, tab
 * changes, new, received and removed mail, count refreshes and expiry notices are accepted without
 * updating the lobby.
 */
using static Logic.NFeature.NProperty.Mail;

namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameMail : Logic.NEvent.IGameMail
                {
                    public GameMail()
                    {
                    }

                    public void OnOpen()
                    {
                    }

                    public void OnChangeTab(MailType tabType)
                    {
                    }

                    public void OnInsertMail(bool isAccountMail)
                    {
                    }

                    public void OnReceiveMail(long mailNo)
                    {
                    }

                    public void OnReceiveMailFail()
                    {
                    }

                    /// <summary>
                    /// failCount defaults to 0 when a caller leaves it out. Like mailNo, it is
                    /// ignored.
                    /// </summary>
                    public void OnRemoveMail(long mailNo, int failCount = 0)
                    {
                    }

                    public void OnMailBoxCountReflash()
                    {
                    }

                    public void OnNoticeExpireMail()
                    {
                    }
                }
            }
        }
    }
}
