using System.Linq;
using Android.App;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class GameServicesTests : DeviceTest
	{
		public GameServicesTests()
		{
			Launch();
		}

		static void Open()
		{
			NavigationHelpers.GoToGameServicesPage(Application.Context);
		}

		/// <summary>
		/// Only score posts, taken from the whole of Device.Log, so a count depends on when the log
		/// was last cleared.
		/// </summary>
		static string[] Posts => Device.Log.Where(line => line.StartsWith("games: score")).ToArray();

		[Fact]
		public void OpeningSignsInAndPostsTheSavedSolvedCounts()
		{
			// The count is set before Quit and a relaunch, so the value the page posts after
			// sign-in is the one that survived the restart.
			AppDelegate.SolvedLevels[(int)GameType.Autumn] = 7;
			Device.Quit();
			Launch();
			Open();
			var screen = Device.Screen();
			foreach (var row in new[] { "Check Leaderboards", "Check Achievements", "Log in and Synchronize", "Use Game Services" })
			{
				Assert.Contains("\"" + row + "\"", screen);
			}
			Assert.Contains("CheckBox [x]", screen);
			Assert.Contains("waiting for a result (ok / cancel): games.intent.action.SIGN_IN", screen);
			Device.Answer(Result.Ok);
			Assert.Contains("toast (long): Games Services Sign in success", Device.Log);
			Assert.Contains("games: score 7 on leaderboard leaderboard_Autumn", Device.Log);
			Assert.Contains("games: 7 steps of achievement achievement_Autumn", Device.Log);
			// One successful sign-in gives exactly six score posts.
			Assert.Equal(6, Posts.Length);
		}

		[Fact]
		public void SignedInRowsOpenTheScreensAndPostAgain()
		{
			Open();
			Device.Answer(Result.Ok);
			Device.Log.Clear();
			TapOn("Check Leaderboards");
			Assert.Equal("outside intent: games.intent.action.SHOW_LEADERBOARDS", LastLog);
			TapOn("Check Achievements");
			Assert.Equal("outside intent: games.intent.action.SHOW_ACHIEVEMENTS", LastLog);
			TapOn("Log in and Synchronize");
			Assert.Equal(6, Posts.Length);
		}

		[Theory]
		[InlineData("Check Leaderboards", "outside intent: games.intent.action.SHOW_LEADERBOARDS")]
		[InlineData("Check Achievements", "outside intent: games.intent.action.SHOW_ACHIEVEMENTS")]
		[InlineData("Log in and Synchronize", "games: 0 steps of achievement achievement_NewYearsEve")]
		public void SignedOutRowSignsInFirstThenDoesOnlyTheLatestTap(string row, string then)
		{
			Open();
			Device.Answer(Result.Canceled);
			Assert.Equal("toast (long): Games Services Sign in failed: 0", LastLog);
			// A different row is tapped first and its sign-in cancelled, so the tap on row is the
			// latest one when the Ok comes.
			TapOn(row == "Check Leaderboards" ? "Check Achievements" : "Check Leaderboards");
			Device.Answer(Result.Canceled);
			TapOn(row);
			Assert.EndsWith("games.intent.action.SIGN_IN", LastLog);
			Device.Log.Clear();
			Device.Answer(Result.Ok);
			Assert.Equal(then, LastLog);
			// A row that opens a screen gives exactly one outside intent after the Ok, and the
			// synchronize row gives none.
			Assert.Equal(then.StartsWith("outside") ? 1 : 0, Device.Log.Count(line => line.StartsWith("outside intent")));
			// The log was cleared just before the Ok, so the synchronize row counts 12: six posts
			// from the sign-in and six from its own sync. The other rows count only the sign-in's
			// six.
			Assert.Equal(then.StartsWith("outside") ? 6 : 12, Posts.Length);
		}

		/// <summary>
		/// Cancelled taps and sign-ins started from the checkbox must never run a pending row; only
		/// the Achievements tap, answered Ok, opens a screen.
		/// </summary>
		[Fact]
		public void SignInFromTheCheckboxRunsNoEarlierTapsFollowUp()
		{
			Open();
			Device.Answer(Result.Canceled);
			TapOn("Check Leaderboards");
			Device.Answer(Result.Canceled);
			TapOn("CheckBox");
			TapOn("CheckBox");
			Device.Answer(Result.Ok);
			TapOn("CheckBox");
			TapOn("Check Achievements");
			Device.Answer(Result.Ok);
			TapOn("CheckBox");
			TapOn("CheckBox");
			TapOn("CheckBox");
			Device.Answer(Result.Ok);
			Assert.Equal(new[] { "outside intent: games.intent.action.SHOW_ACHIEVEMENTS" }, Device.Log.Where(line => line.StartsWith("outside intent")));
		}

		/// <summary>
		/// Unticking the box signs out and clears UseGameServices. Both the unticked and the ticked
		/// state are checked after a Quit and a relaunch.
		/// </summary>
		[Fact]
		public void UseGameServicesSignsOutAndInAndIsKept()
		{
			Open();
			Device.Answer(Result.Ok);
			TapOn("CheckBox");
			Assert.Equal("toast (long): Games Services Sign out with success", LastLog);
			Assert.False(AppDelegate.UseGameServices);
			Device.Back();
			Device.Quit();
			Launch();
			Open();
			Assert.Contains("CheckBox [ ]", Device.Screen());
			TapOn("CheckBox");
			Assert.EndsWith("games.intent.action.SIGN_IN", LastLog);
			Device.Answer(Result.Ok);
			Assert.Contains("Games Services Sign in success", Device.Log.Last(line => line.StartsWith("toast")));
			Device.Back();
			Device.Quit();
			Launch();
			Assert.True(AppDelegate.UseGameServices);
		}
	}
}
