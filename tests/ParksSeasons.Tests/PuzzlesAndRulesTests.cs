/*
 * Checks the puzzle list, whose texts are read in screen order, and the rules page, whose link
 * line opens another rules page over it. Also checks how RulesHelper.LoadRuleLines picks the rules
 * picture.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Views;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class PuzzlesAndRulesTests : DeviceTest
	{
		public PuzzlesAndRulesTests()
		{
			Launch();
		}

		[Fact]
		public void PuzzleListGroupsTheGamesThenLinksTheOtherGames()
		{
			TapOn("\"Puzzles\"");
			// Collects every quoted text in the order it appears on the screen, so the slices
			// below check the order of the groups.
			var texts = Regex.Matches(Device.Screen(), "\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
			Assert.Equal(new[] { "•• Seasons ••", "Spring", "The easiest parks, to start with", "Summer" }, texts.Take(4));
			Assert.Equal(new[] { "•• Holidays ••", "Christmas" }, texts.SkipWhile(t => t != "•• Holidays ••").Take(2));
			Assert.Equal(new[] { "New Year's Eve", "The last and hardest parks of the year", "•• Our free games ••", "100 Logic Games - Time Killers", "More Parks and other Games" },
				texts.SkipWhile(t => t != "New Year's Eve").Take(5));
			Assert.Contains("image Images/NewYearsEve.png", Device.Screen());
			// The second-to-last text is the Parks Cantica row.
			Assert.Equal("Parks Cantica", texts[texts.Count - 2]);

			Device.Log.Clear();
			TapOn("\"Spring\"");
			// Tapping a game row writes nothing to the log.
			Assert.Empty(Device.Log);
			TapOn("\"Parks Cantica\"");
			Assert.Equal("outside intent: android.intent.action.VIEW market://details?id=example.puzzlestudio.parkscantica", LastLog);
		}

		[Fact]
		public void RulesPageFollowsItsLinkLine()
		{
			NavigationHelpers.OpenRulesPage(Application.Context, GameType.Winter, null, null);
			var screen = Device.Screen();
			Assert.Contains("== RulesPage: Winter ==", screen);
			Assert.Contains("image Images/Winter.png", screen);
			Assert.Contains("image Images/Rules_Parks.png", screen);
			Assert.Equal(WindowManagerFlags.Fullscreen, Device.Top.Window.Attributes.Flags & WindowManagerFlags.Fullscreen);
			var rules = Device.Top;
			// A plain rule line is not a link; the same page stays on top.
			TapOn("Trees never touch");
			Assert.Same(rules, Device.Top);

			// The link line opens a Spring rules page with its own text and without the Parks
			// picture. Back returns to the very same Winter page.
			TapOn("\"Bigger levels: two trees each\"");
			screen = Device.Screen();
			Assert.Contains("== RulesPage: Spring ==", screen);
			Assert.Contains("each park holds exactly two trees", screen);
			Assert.DoesNotContain("Rules_Parks", screen);
			Device.Back();
			Assert.Same(rules, Device.Top);
		}

		/// <summary>
		/// Without a text file the game's picture is used, so Summer gives Rules_Parks and three
		/// lines. A text file alone gives no picture and two lines, and an override with it gives
		/// the override.
		/// </summary>
		[Theory]
		[InlineData(null, null, "Rules_Parks")]
		[InlineData("Rules/ParksTwoTrees.txt", null, null)]
		[InlineData("Rules/ParksTwoTrees.txt", "Spring", "Spring")]
		public void RulesPictureIsTheOverrideOrTheGamesWhenNoTextFileIsGiven(string textFile, string imageOverride, string expected)
		{
			var lines = RulesHelper.LoadRuleLines(GameType.Summer, out var imageFile, textFile, imageOverride);
			Assert.Equal(expected, imageFile);
			Assert.Equal(textFile == null ? 3 : 2, lines.Length);
		}
	}
}
