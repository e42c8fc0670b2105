namespace Logic.NFeature
{
	/// <summary>
	/// A guild's join type as the guild search sends it (Guild.guildJoinType): Open lets a player
	/// join at once; any other value asks the guild to approve the request.
	/// </summary>
	public enum EJoinock
	{
		Open = 0,
	}
}
