/*
 * Sends a development command that sets the player to the next level in the level table.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Levelup : IHandler
	{
		#region IHandler implements
		
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
            // Looks up the current level index plus one in the level table. If that entry exists
            // its index is sent; otherwise the current level is sent again. At level 10 with an
            // entry for 11, the command is 'Inventory Level 11'.
            ushort nextLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            Logic.NTable.NFlyweight.NCharacter.Level.Flyweight flyweight = Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance.Container.SearchIndex(nextLevel + 1);
            if (null != flyweight)
				nextLevel = flyweight.Index.Value;
				
			Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Inventory Level "+nextLevel);	
		}

		#endregion
	}
}
