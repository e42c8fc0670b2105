/*
 * Holds the race-select control given at construction, read-only afterwards, and a public race
 * table entry field that starts null.
 */
namespace NGameObject.NObject.NLobby.NControl
{    
    public class RaceSelect
    {
        public Logic.NTable.NFlyweight.NCharacter.Race.Flyweight Flyweight;
        private NGameObject.NControl.RaceSelect _control;
        public RaceSelect(NGameObject.NControl.RaceSelect control) { _control = control; }
        public NGameObject.NControl.RaceSelect Control { get { return _control; } }        
    }

}
