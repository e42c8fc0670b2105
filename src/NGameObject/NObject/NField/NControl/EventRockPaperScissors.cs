namespace NGameObject.NObject.NField.NControl
{
	using global::System;
	using NBase.NObject;
	using NBase.NObject.NFlyweight;
	using NGameObject.NControl;
	using Flyweight = Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Flyweight;
	
	public class EventRockPaperScissors : AObjectControl
	{
		public int ShowRewardInfoIndex = 0;

		public Flyweight flyweight { get; set; }
		public DateTime PlayTime { get; set; }
		public int PlayGameType { get; set; }
		public NGameObject.NControl.EventRockPaperScissors.HandType HandType { get; set; }
		public Creature Creature { get; set; }
		public DateTime ResultShowTime { get; set; }
		public int GameResult { get; set; }
		/// <summary>
		/// The sound assets stay null until they are assigned.
		/// </summary>
		public Asset WinSoundAssetFlyweight;
		public Asset LoseSoundAssetFlyweight;
		public Asset DrawSoundAssetFlyweight;
		public Asset OpenResultPopupSoundAssetFlyweight;
		public Asset StartSoundAssetFlyweight;
		public Sound StartSound;
		public DateTime StartSoundTime { get; set; }

		/// <summary>
		/// Stages of one round in order: none, choosing a hand, waiting for the result, showing the
		/// result.
		/// </summary>
		/// <summary>
		/// State of the whole game, kept as an int in PlayGameType: none yet, a game going on,
		/// the game finished.
		/// </summary>
		public enum EPlayGameType
		{
			None,
			OnGoind,
			Finish
		}

		public enum PlayType
		{
			None,
			Play_Hand_Select,
			play_Wait_Result,
			Result
		}

        public NGameObject.NControl.EventRockPaperScissors Control { get { return GetControl() as NGameObject.NControl.EventRockPaperScissors; } }
	}
}
