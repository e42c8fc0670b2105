/*
 * Builds the stack of tags shown over a field agent: a name plate, a guild plate, then medal and
 * title tags from equipped items. Load and LoadNew share one layout and differ only in where the
 * plate style comes from: Load reads the player's NameTag flyweight, LoadNew an equipped
 * "Ring_Cash" item. A float offset starts at -5 and drops by a tag's Height plus 2 after the plate
 * and after a placed guild plate. Medal and title tags are always destroyed before being rebuilt,
 * and a guild tag is destroyed when the agent has no guild.
 */
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource.NHud;

namespace NGameProcess.NField.NFunction
{
	class NameTag
	{
		/// <summary>
		/// Skips creating the name plate, but offsets still move past the plate's height, so the
		/// guild and medal tags get the same offsets as when the plate is loaded.
		/// </summary>
		public static void LoadDefault( NGameObject.NObject.NField.Agent agent )
		{
			LoadNew( agent, false );
		}

		/// <summary>
		/// Behaves exactly like LoadAll; both load the plate.
		/// </summary>
		public static void LoadNamePlate( NGameObject.NObject.NField.Agent agent ) {
			LoadNew( agent, true );
		}

		public static void LoadAll( NGameObject.NObject.NField.Agent agent ) {
			LoadNew( agent, true );
		}

		public static void LoadBaseNamePlate() {
			ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight	nameTag =
				ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "NamePlate" );
		}


		public static void LoadNew( NGameObject.NObject.NField.Agent agent, bool isLoadName ) {
			float offset = -5f;

			ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight	nameTag = null;

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = null;
			// Keeps the ring with the smallest slot Offset below 4. Example: rings at offsets 3
			// then 1; 3 passes (3 < 4) and sets maxOffset to 3, then 1 < 3 replaces it. On a tie
			// the slot seen first is kept, since equal offsets fail the >= test.
			int maxOffset = 4;
			foreach( var p in agent.LogicAgent.Property.Suit.SlotTree ) {
				// Every slot item's flyweight pair must be this BinaryFlyweight type, or the cast
				// throws InvalidCastException.
				var item2 = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)p.Value.Item.Base.Flyweight.pair;
				var parts = item2.Equip.Parts.Code.Value;

				if( parts.Equals( "Ring_Cash" ) == false ) {
					continue;
				}

				if( item2.NamePlate.Null ) {
					continue;
				}

				if( p.Value.Offset >= maxOffset ) {
					continue;
				}

				maxOffset = (int)p.Value.Offset;
				item = item2;
			}
			
			// With no qualifying ring the default "NamePlate" table entry is used.
			if( item == null ) {
				nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "NamePlate" );
			}
			else {
				nameTag = item.NamePlate.NameTag;
				
			}
			
			
			if ( isLoadName ) {
				string name = agent.LogicAgent.Property.Player.CharName;
				// An empty character name becomes the job name followed by the handle of
				// Logic.Static.Entity.User in parentheses; that handle is not read from this
				// agent.
				if ( name.Length == 0 ) {
					var job = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)agent.LogicAgent.Property.Player.Job.pair;
					name = job.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
				}

				Resource.Load( nameTag,
							   name,
							   agent,
							   NameTagCategory.NamePlate,
							   offset,
							   0 );
			}

			// Runs even when the plate was not loaded. Example: a plate Height of 20 puts the
			// guild tag at -5 - 20 - 2 = -27.
			offset -= nameTag.Height;
			offset -= 2;


			// For the field's own PC the guild comes from the Guilder record; other agents use the
			// GuildName and GuildMark values on Player.
			if ( agent == NGameObject.NObject.Static.Instance.Field.PC ) {
				Logic.NFeature.Guild		guild	= agent.LogicAgent.Property.Guilder.Guild;

				if ( guild != null ) {
					nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "GuildNamePlate" );

					Resource.Load( nameTag,
								   guild.guildName,
								   agent,
								   NameTagCategory.Guild,
								   offset,
								   guild.guildMark );

					// The offset advances only when a guild tag was placed, so without a guild the
					// medals take the guild's slot.
					offset -= nameTag.Height;
					offset -= 2;
				}
				else if ( agent.NameTags[NameTagCategory.Guild] != null ) {
					Resource.Destroy(agent, NameTagCategory.Guild);
				}
			}
			else {
				string guildName = agent.LogicAgent.Property.Player.GuildName;

				if ( !string.IsNullOrEmpty( guildName ) ) {
					int mark = agent.LogicAgent.Property.Player.GuildMark;

					nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "GuildNamePlate" );

					Resource.Load( nameTag,
								   guildName,
								   agent,
								   NameTagCategory.Guild,
								   offset,
								   mark );

					offset -= nameTag.Height;
					offset -= 2;
				}
				else if ( agent.NameTags[NameTagCategory.Guild] != null ) {
					Resource.Destroy(agent, NameTagCategory.Guild);
				}
			}


			// Clearing medal and title tags first means an item that no longer carries them leaves
			// none behind.
			if ( agent.NameTags[NameTagCategory.Medal] != null ) {
				Resource.Destroy(agent, NameTagCategory.Medal);
			}

			if ( agent.NameTags[NameTagCategory.Title] != null ) {
				Resource.Destroy(agent, NameTagCategory.Title);
			}

			// Each item's medal and title both use the item's Language message as text. Medals
			// share the current offset, which is not advanced in this loop, and titles always get
			// offset 0.
			foreach ( var p in agent.LogicAgent.Property.Suit.SlotTree ) {
				var slotItem = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)p.Value.Item.Base.Flyweight.pair;

				if ( !slotItem.Medal.Null ) {
					string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( slotItem.Language );
					Resource.Load( slotItem.Medal.NameTag,
								   name,
								   agent,
								   NameTagCategory.Medal,
								   offset,
								   0 );
				}

				if ( !slotItem.Title.Null ) {
					string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( slotItem.Language );
					Resource.Load( slotItem.Title.NameTag,
								   name,
								   agent,
								   NameTagCategory.Title,
								   0,
								   0 );
				}
			}
		}


		/// <summary>
		/// Same layout as LoadNew, but the plate style comes from the player's NameTag flyweight,
		/// falling back to "NamePlate" when that is null, instead of from an equipped ring.
		/// </summary>
		public static void Load( NGameObject.NObject.NField.Agent agent, bool isLoadName )
		{
			float	offset = -5;

			ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight	nameTag = null;


			Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight	flyweight = agent.LogicAgent.Property.Player.NameTag;
			
			if( flyweight == null ) {
				nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "NamePlate" );
			}
			else {
				// The flyweight's pair must be the client NameTag flyweight type, or the cast
				// throws.
				nameTag = (ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight)flyweight.pair;
			}
			
			if ( isLoadName )
			{
				string	name = agent.LogicAgent.Property.Player.CharName;
				
				if ( name.Length == 0 )
				{
					var job = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)agent.LogicAgent.Property.Player.Job.pair;
					name = job.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
				}
				
				Resource.Load( nameTag,
							   name,
							   agent,
							   NameTagCategory.NamePlate,
							   offset,
							   0 );
			}
			
			// Applied whether or not the plate was loaded, so guild and medal offsets do not
			// depend on isLoadName.
			offset -= nameTag.Height;
			offset -= 2;

			if ( agent == NGameObject.NObject.Static.Instance.Field.PC ) {
				Logic.NFeature.Guild		guild	= agent.LogicAgent.Property.Guilder.Guild;
				
				if ( guild != null ) {
					nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "GuildNamePlate" );

					Resource.Load( nameTag,
								   guild.guildName,
								   agent,
								   NameTagCategory.Guild,
								   offset,
								   guild.guildMark );
					
					offset -= nameTag.Height;
					offset -= 2;
				}
				else if ( agent.NameTags[NameTagCategory.Guild] != null ) {
					Resource.Destroy(agent, NameTagCategory.Guild);
				}
			}
			else {
				string	guildName = agent.LogicAgent.Property.Player.GuildName;
				
				if ( !string.IsNullOrEmpty( guildName ) )
				{
					int	mark = agent.LogicAgent.Property.Player.GuildMark;
					
					nameTag = ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance.Container.SearchCode( "GuildNamePlate" );
					
					Resource.Load( nameTag,
								   guildName,
								   agent,
								   NameTagCategory.Guild,
								   offset,
								   mark );
					
					offset -= nameTag.Height;
					offset -= 2;
				}
				else if ( agent.NameTags[NameTagCategory.Guild] != null )
				{
					Resource.Destroy(agent, NameTagCategory.Guild);
				}
			}

			if ( agent.NameTags[NameTagCategory.Medal] != null ) {
				Resource.Destroy(agent, NameTagCategory.Medal);
			}
			
			if ( agent.NameTags[NameTagCategory.Title] != null )
			{
				Resource.Destroy(agent, NameTagCategory.Title);
			}
			
			// As in LoadNew, medals stack at one offset and titles sit at 0.
			foreach ( var p in agent.LogicAgent.Property.Suit.SlotTree ) {
				var	item = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)p.Value.Item.Base.Flyweight.pair;
				
				if ( !item.Medal.Null ) {
					string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( item.Language );
					Resource.Load( item.Medal.NameTag,
								   name,
								   agent,
								   NameTagCategory.Medal,
								   offset,
								   0 );
				}
				
				if ( !item.Title.Null )
				{
					string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( item.Language );

					Resource.Load( item.Title.NameTag,
								   name,
								   agent,
								   NameTagCategory.Title,
								   0,
								   0 );
				}
			}
		}
	}
}
