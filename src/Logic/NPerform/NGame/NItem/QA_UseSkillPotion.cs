/*
 * Posts one 64-bit item number under the Item.QA_UseSkillPotion protocol code on the shared entity
 * channel. Send constructs the command and runs Execute, which builds and posts its own packet.
 */
using Logic.NEvent;

namespace Logic.NPerform.NGame.NItem
{
    public class QA_UseSkillPotion : ICommand
    {
        private ulong itemNo;

        public QA_UseSkillPotion(ulong itemNo)
        {
            this.itemNo = itemNo;
        }

        public string Description
        {
            get
            {
                // The "1/" is fixed text, so itemNo 42 gives "Item.QA_UseSkillPotion : 1/42".
                return string.Format("Item.QA_UseSkillPotion : 1/{0}", this.itemNo);
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseSkillPotion);
            writer.Write(this.itemNo);
            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong itemNo)
        {
            QA_UseSkillPotion self = new QA_UseSkillPotion(itemNo);
            self.Execute();
        }
    }
}
