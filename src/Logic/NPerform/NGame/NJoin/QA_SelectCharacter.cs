/*
 * Posts a character-selection request carrying a character number. The number is either the one
 * given, or, in the parameterless test form, one taken from the account's character collection
 * when Execute runs.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using static Logic.NFeature.Account;

namespace Logic.NPerform.NGame.NJoin
{
    public class QA_SelectCharacter : ICommand
    {
        private bool test;
        private long charNo;

        public QA_SelectCharacter(long charNo)
        {
            this.test = false;
            this.charNo = charNo;
        }

        /// <summary>
        /// charNo stays at its default of 0 until Execute fills it.
        /// </summary>
        public QA_SelectCharacter()
        {
            this.test = true;
        }
        #region " Logic "
        public string Description
        {
            get 
            {
                // Test commands leave the number out, since it is known only after Execute has
                // run.
                if (this.test == true)
                {
                    return string.Format("NJoin.QA_SelectCharacter");
                }

                return string.Format("NJoin.QA_SelectCharacter {0}", charNo); 
            }
        }

        public void Execute()
        {
            if (this.test == true)
            {
                // Takes the first pair the enumeration yields and stops. With an empty collection
                // charNo stays 0, and 0 is sent.
                foreach(KeyValuePair<long, CharacterData> element in Static.Entity.Account.CharacterTree)
                {
                    this.charNo = element.Value.charNo;
                    break;
                }
            }

            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.QA_SelectCharacter);
            writer.Write(charNo);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(long charNo)
        {
            QA_SelectCharacter cmd = new QA_SelectCharacter(charNo);
            cmd.Execute();
        }
        #endregion
    }
}
