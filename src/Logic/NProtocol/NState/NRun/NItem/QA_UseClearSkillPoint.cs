/*
 * Handles the reply to a skill point reset item. On success it rebuilds the user's skill deck from
 * the rest of the payload, refreshes battler stats and raises the skill reset event. It then shows
 * a system message whose type and text are looked up under the same code string in two tables.
 * Nothing is shown unless both lookups return an entry.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;


namespace Logic.NProtocol.NState.NRun.NItem
{
    using Swift.Infra;
    class QA_UseClearSkillPoint : IPacket
    {
        public QA_UseClearSkillPoint() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseClearSkillPoint; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                // Clear runs before Deserialize so the deck holds only what the server sent, with
                // no skills left over from before.
                Logic.Static.Entity.User.SkillDeck.Clear();
                Logic.Static.Entity.User.SkillDeck.Deserialize(reader);
                Logic.Static.Entity.User.Property.Battler.OnChanged();

                Logic.NEvent.Static.GameSkill.OnReset();

                // The same code string is the lookup key in both the system message table and the
                // language table.
                string id = "Skill_UseClearSkillPoint";
               
                SystemMessage.Flyweight systemMessageFlyweight = SystemMessage.Static.Instance.Container.SearchCode(id);
                if (systemMessageFlyweight != null)
                {
                    MessageType.Flyweight messageTypeFlyweight = systemMessageFlyweight.MessageType.Flyweight;
                    Language.BinaryFlyweight flyweight = Language.Static.Instance.Container.SearchCode(id);

                    if (null != flyweight)
                    {
                        // string.Format is called with no arguments, so the message text is passed
                        // through without any substitution.
                        string msg = string.Format(flyweight.Msg.Value);

                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, messageTypeFlyweight);
                    }
                }
            }
        }
    }
}
