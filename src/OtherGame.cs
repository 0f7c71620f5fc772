/*
 * Describes the other games the app links to: one fixed OtherGame per LogicGameType, each with
 * display texts, an icon file name and an Android package name. OpenApp starts the game through
 * the package manager's launch intent when it is installed. Otherwise it opens a store page built
 * from the package name.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;

namespace ParksSeasons
{
	/// <summary>
	/// Also used as positions: OtherGameAtIndex casts an int index to this enum.
	/// </summary>
	public enum LogicGameType
	{
		LogicGames,
		LogicGames2,
		ParksLandscapes,
		TownAndCountry,
		ParksCantica
	}

	/// <summary>
	/// Another free game of ours: its texts, its icon and its Android package.
	/// </summary>
	public class OtherGame
	{
		/// <summary>
		/// One game per LogicGameType, in that order.
		/// </summary>
		public static Dictionary<LogicGameType, OtherGame> OtherGames = new Dictionary<LogicGameType, OtherGame>
		{
			{ LogicGameType.LogicGames, new OtherGame("100 Logic Games - Time Killers", "More Parks and other Games", "100 Logic Games, with more Parks and other puzzles", "Icon_LogicGames", "example.puzzlestudio.logicgames") },
			{ LogicGameType.LogicGames2, new OtherGame("100² Logic Games - The Sequel", "50 More free Logic Games ", "100² Logic Games, 50 more free logic games", "Icon_LogicGames2", "example.puzzlestudio.logicgames2") },
			{ LogicGameType.ParksLandscapes, new OtherGame("Parks Landscapes", "More Parks and Themes !", "Parks Landscapes, more Parks in new themes", "Icon_ParksLandscapes", "example.puzzlestudio.parkslandscapes") },
			{ LogicGameType.TownAndCountry, new OtherGame("Town And Country", "Tents and Skyscrapers", "Town And Country, with Tents and Skyscrapers puzzles", "Icon_TownAndCountry", "example.puzzlestudio.townandcountry") },
			{ LogicGameType.ParksCantica, new OtherGame("Parks Cantica", "More Parks and Music", "Parks Cantica, more Parks set to music", "Icon_ParksCantica", "example.puzzlestudio.parkscantica") }
		};

		/// <summary>
		/// Private, so the entries of the static table are the only instances.
		/// </summary>
		OtherGame(string name, string shortDescription, string midDescription, string appIconFile, string packageName)
		{
			Name = name;
			ShortDescription = shortDescription;
			MidDescription = midDescription;
			AppIconFile = appIconFile;
			PackageName = packageName;
		}

		public string Name { get; }

		public string ShortDescription { get; }

		public string MidDescription { get; }

		public string AppIconFile { get; }

		public string PackageName { get; }

		/// <summary>
		/// Goes through ImageHelper's cache, so every read returns the same drawable until
		/// LoadImages clears the cache.
		/// </summary>
		public Drawable AppIcon => ImageHelper.LoadImage(Application.Context, AppIconFile);

		public static OtherGame OtherGameAtIndex(int index)
		{
			// Any index outside 0 to 4 has no key, and the dictionary then throws
			// KeyNotFoundException.
			return OtherGames[(LogicGameType)index];
		}

		/// <summary>
		/// Starts the game where the device has it, else opens its store page.
		/// </summary>
		public void OpenApp(Context context)
		{
			// Null when the package is not installed or has no launchable activity.
			var intent = context.PackageManager.GetLaunchIntentForPackage(PackageName);
			if (intent == null)
			{
				OpenAppInStore(context);
			}
			else
			{
				context.StartActivity(intent);
			}
		}

		public void OpenAppInStore(Context context)
		{
			context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + PackageName)));
		}
	}
}
