/*
 * Holds the character-creation control given at construction plus a settable Creature; the control
 * cannot be replaced afterwards.
 */
namespace NGameObject.NObject.NLobby.NControl
{    
    public class CharacterCreate2
    {
        private NGameObject.NControl.CharacterCreate2 _control;
        public CharacterCreate2(NGameObject.NControl.CharacterCreate2 control) { _control = control; }
        public NGameObject.NControl.CharacterCreate2 Control { get { return _control; } }
        public Creature Creature { get; set; }
    }

}
