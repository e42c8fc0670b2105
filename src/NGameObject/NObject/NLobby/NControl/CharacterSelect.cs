/*
 * Keeps the character-select control passed to the constructor, read-only afterwards. It also
 * holds a settable slot offset (default 0) and job table entry (default null).
 */
namespace NGameObject.NObject.NLobby.NControl
{    
    public class CharacterSelect
    {
        private NGameObject.NControl.CharacterSelect _control;
        public CharacterSelect(NGameObject.NControl.CharacterSelect control) { _control = control; }
        public int SlotOffset { get; set; }
        public NGameObject.NControl.CharacterSelect Control { get { return _control; } }
        public ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight JobFlyweight { get; set; }
    }

}
