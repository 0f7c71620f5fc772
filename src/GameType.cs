namespace ParksSeasons
{
	/// <summary>
	/// The puzzle seasons, in their visible order; SoundHelpers.seasonMusicClipCount follows it.
	/// </summary>
	public enum GameType
	{
		Spring,
		Summer,
		Autumn,
		Winter,
		Christmas,
		NewYearsEve
	}

	internal enum SoundType
	{
		PopOpenLevel,
		NoteSound,
		FireworksSolved,
		Drop,
		Click
	}

	internal static class GameTypeHelper
	{
		/// <summary>
		/// The name shown to the player, or with imageNames the one that image and sound files use.
		/// </summary>
		internal static string GetGameName(GameType gameType, bool imageNames)
		{
			if (gameType == GameType.NewYearsEve && !imageNames)
			{
				return "New Year's Eve";
			}
			return gameType.ToString();
		}
	}
}
