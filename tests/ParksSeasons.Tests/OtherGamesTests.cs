/*
 * Checks the pages that promote other games. Each one ends in a store link, or in a launch of the
 * game when the device lists its package as installed.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class OtherGamesTests : DeviceTest
	{
		public OtherGamesTests()
		{
			Launch();
		}

		/// <summary>
		/// Starts the page directly, as a link into the app would, then clears the log so LastLog
		/// shows only what the taps cause.
		/// </summary>
		static void Start(Type page)
		{
			Application.Context.StartActivity(new Intent(Application.Context, page));
			Device.Log.Clear();
		}

		[Fact]
		public void MorePuzzlesOpensTheStoreOrTheInstalledGame()
		{
			TapOn("\"More Puzzles\"");
			var screen = Device.Screen();
			Assert.Contains("More Free Puzzles !", screen);
			foreach (var game in OtherGame.OtherGames.Values)
			{
				Assert.Contains("\"" + game.Name + "\"", screen);
				Assert.Contains("\"" + game.MidDescription + "\"", screen);
				Assert.Contains("image Images/" + game.AppIconFile + ".png", screen);
			}
			// Row 4 opens the store entry while the package is missing. Once it is in
			// Device.InstalledPackages, the same tap starts the game with a MAIN intent.
			Device.Tap(4);
			Assert.Equal("outside intent: android.intent.action.VIEW market://details?id=example.puzzlestudio.townandcountry", LastLog);
			Device.InstalledPackages.Add("example.puzzlestudio.townandcountry");
			Device.Tap(4);
			Assert.Equal("outside intent: android.intent.action.MAIN package=example.puzzlestudio.townandcountry", LastLog);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void PleaseCheckOtherGamesPromotesItsGame(bool toUnlock)
		{
			// The page is set up through static fields before Start, so they have to be assigned
			// first.
			PleaseCheckOtherGames.OtherGame = OtherGame.OtherGames[LogicGameType.LogicGames2];
			PleaseCheckOtherGames.GameToUnlock = toUnlock ? GameType.NewYearsEve : null;
			Start(typeof(PleaseCheckOtherGames));
			var screen = Device.Screen();
			Assert.Contains("...Enjoying Parks ?", screen);
			Assert.Contains("image Images/Icon_LogicGames2.png", screen);
			// The unlock line shows only when GameToUnlock is set.
			Assert.Equal(toUnlock, screen.Contains("\"In order to unlock New Year's Eve\\nPlease check our FREE game:"));
			Assert.Contains("100² Logic Games, 50 more free logic games\\nIt's free", screen);
			TapOn("Yes, please !");
			Assert.Equal("outside intent: android.intent.action.VIEW market://details?id=example.puzzlestudio.logicgames2", LastLog);
		}

		[Theory]
		[InlineData(typeof(PleaseCheckParksCantica), "Cantica_mid_banner", "parkscantica", true)]
		[InlineData(typeof(PleaseCheckParksCantica), "Cantica_mid_banner", "parkscantica", false)]
		[InlineData(typeof(PleaseCheckParksLandscapes), "Landscapes_mid_banner", "parkslandscapes", true)]
		[InlineData(typeof(PleaseCheckParksLandscapes), "Landscapes_mid_banner", "parkslandscapes", false)]
		public void PleaseCheckParksPagesPromoteTheirGame(Type page, string banner, string package, bool withGame)
		{
			GameType? game = withGame ? GameType.NewYearsEve : null;
			// Both pages' fields are set, so whichever page the case starts gets the same game.
			PleaseCheckParksCantica.GameType = PleaseCheckParksLandscapes.GameType = game;
			Start(page);
			var screen = Device.Screen();
			Assert.Contains("image Images/" + banner + ".png", screen);
			Assert.Contains("(Opens in Play Store)", screen);
			// The unlock line and the dialog appear only with a game set.
			Assert.Equal(withGame, screen.Contains("\"In order to unlock New Year's Eve\\nPlease check our FREE game\""));
			Assert.Equal(withGame, screen.Contains("dialog \"New Year's Eve\": You can unlock New Year's Eve"));
			TapOn("Yes, please !");
			Assert.Equal("outside intent: android.intent.action.VIEW market://details?id=example.puzzlestudio." + package, LastLog);
		}
	}
}
