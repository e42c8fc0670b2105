/*
 * Lobby object for the blessing screen. Control casts the base control to NControl.Blessing,
 * giving null on mismatch. ListItemTree maps each blessing table entry to its list-item option;
 * the map starts empty and is owned by this object.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NLobby.NControl
{    
    public class Blessing : AObjectControl
    {       

        private Dictionary<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight, NGameObject.NControl.NBlessing.ListItem.Option> listItemTree = new Dictionary<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight, NGameObject.NControl.NBlessing.ListItem.Option>();
        public Blessing() : base() { }
        public new NGameObject.NControl.Blessing Control { get { return base.GetControl() as NGameObject.NControl.Blessing; } }
        public Dictionary<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight, NGameObject.NControl.NBlessing.ListItem.Option> ListItemTree {get { return this.listItemTree; } }
    }

}
