using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;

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

		internal static GameType GetGameByVisibleIndex(int index)
		{
			return (GameType)index;
		}

		/// <summary>
		/// 0 for the four seasons, 1 for the holidays.
		/// </summary>
		internal static int GetGameTypePuzzleSet(GameType gameType)
		{
			return gameType >= GameType.Christmas ? 1 : 0;
		}

		internal static string GetPuzzleSetName(int puzzleSet)
		{
			return puzzleSet == 0 ? "•• Seasons ••" : "•• Holidays ••";
		}

		internal static Drawable GetGameImage(GameType gameType)
		{
			return ImageHelper.LoadImage(Application.Context, GetGameName(gameType, imageNames: true));
		}
	}

	internal class GameTypeInfo
	{
		static readonly string[] descriptions = {
			"The easiest parks, to start with",
			"Warmer days, a little harder",
			"Falling leaves and trickier parks",
			"Frozen parks for seasoned players",
			"Festive parks for the holidays",
			"The last and hardest parks of the year" };

		public GameTypeInfo(GameType gameType)
		{
			GameType = gameType;
			GameName = GameTypeHelper.GetGameName(gameType, imageNames: false);
			GameDescription = descriptions[(int)gameType];
		}

		public GameType GameType { get; }

		public string GameName { get; }

		public string GameDescription { get; }
	}

	internal static class RulesHelper
	{
		/// <summary>
		/// The lines of overrideTextFile, or of the game's rules; every game is a Parks puzzle. The picture is
		/// overrideImageFile, or the game's rules picture when no text file was given.
		/// </summary>
		internal static string[] LoadRuleLines(GameType gameType, out string imageFile, string overrideTextFile, string overrideImageFile)
		{
			imageFile = overrideImageFile ?? (overrideTextFile == null ? "Rules_Parks" : null);
			using (var reader = new StreamReader(Application.Context.Assets.Open(overrideTextFile ?? "Rules/Parks.txt")))
			{
				return reader.ReadToEnd().Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0).ToArray();
			}
		}
	}
}
