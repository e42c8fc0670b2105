/*
 * Reads a character's number, name, level and world from a stream and resolves the world index to
 * a world table entry.
 */
namespace Logic.NFeature
{
	public class LocationView
	{
		public ulong									charNo = 0;
		public string									charName = string.Empty;
		public int										level = 0;
		public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight		worldFlyweight = null;

		public LocationView(Swift.Infra.IO.AReader reader)
		{
			bool success;

			ulong		_charNo			= 0;
			string		_charName		= string.Empty;
			int			_level			= 0;
			ushort		_worldIndex		= 0;

			success = reader.Read(out _charNo);
			success = reader.Read(out _charName);
			success = reader.Read(out _level);
			success = reader.Read(out _worldIndex);
			Logic.NSystem.Static.Trace.Assert(success);

			this.charNo			= _charNo;
			this.charName		= _charName;
			this.level			= _level;
			this.worldFlyweight= Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(_worldIndex);
			// The fields are already set before this check, so a failed world lookup leaves the
			// other values in place and reports the index through Trace.Fail.
			if (null == this.worldFlyweight)
			{
                Logic.NSystem.Static.Trace.Fail(string.Concat("Wrong World : ", _worldIndex));

            }

		}
	}
}
