/*
 * Checks the settings list: the rows and their starting values, that each check row flips exactly
 * one AppDelegate switch, and that the slider and the cycling buttons are saved across a Quit and
 * relaunch. The constructor opens the page from the main page.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Views;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class SettingsTests : DeviceTest
	{
		/// <summary>
		/// Every non-public static bool field of AppDelegate, read by reflection, so one test can
		/// see that a tap changed only its own switch.
		/// </summary>
		static readonly FieldInfo[] switches = typeof(AppDelegate).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(bool)).ToArray();

		public SettingsTests()
		{
			Launch();
			TapOn("\"Settings\"");
		}

		static bool KeepsScreenOn => Device.Top.Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn);

		[Fact]
		public void ShowsEveryRowWithItsCurrentValue()
		{
			var screen = Device.Screen();
			// 19 list items in all.
			Assert.Equal(19, Regex.Matches(screen, @"SettingsListView\w*Item").Count);
			foreach (var text in new[] { "Play Games Services", "Tap sound", "Too loud ?", "Our other games !", "More free gameplay", "Town And Country", "Tents and Skyscrapers" })
			{
				Assert.Contains("\"" + text + "\"", screen);
			}
			Assert.Contains("SeekBar 50/100", screen);
			Assert.Contains("Button \"1\"", screen);
			Assert.Contains("Button \"Classic\"", screen);
			Assert.Contains("Button colour " + AppDelegate.accentBrushes[0], screen);
			Assert.Equal(new[] { "GooglePlayGameServices", "Icon_LogicGames", "Icon_LogicGames2", "Icon_ParksLandscapes", "Icon_TownAndCountry" },
				Regex.Matches(screen, @"image Images/(\w+)\.png").Select(m => m.Groups[1].Value));
			// On a fresh data folder only the last of the seven checkboxes is ticked.
			Assert.Equal(new[] { "[ ]", "[ ]", "[ ]", "[ ]", "[ ]", "[ ]", "[x]" }, Regex.Matches(screen, @"CheckBox (\[.\])").Select(m => m.Groups[1].Value));
		}

		[Theory]
		[InlineData("Light Theme", "LightTheme")]
		[InlineData("No Screen Timeout", "NoLockscreenTimeout")]
		[InlineData("Invert Tap Order", "InvertTapOrder")]
		[InlineData("Disable Hints", "HintsDisabled")]
		[InlineData("Ornate with Flowers", "EmptySureFlowers")]
		[InlineData("I don't like Classical Music", "IHateClassical")]
		[InlineData("...But I love Fireworks !", "ILikeFireworks")]
		public void EachCheckRowChangesOnlyItsSettingAndKeepsIt(string row, string setting)
		{
			var before = switches.ToDictionary(f => f.Name, f => (bool)f.GetValue(null));
			// Finds the row's text, skips one line and takes the number of the CheckBox on the
			// line after that.
			var box = Regex.Match(Device.Screen(), Regex.Escape(row) + @"""\n.*\n *\[(\d+)\] CheckBox").Groups[1].Value;
			Device.Tap(int.Parse(box));
			// == binds tighter than ^, so each field must equal its old value, flipped only for
			// the tapped setting.
			Assert.All(switches, f => Assert.Equal(before[f.Name] ^ f.Name == setting, (bool)f.GetValue(null)));
			// Only the no-timeout switch sets KeepScreenOn on the window.
			Assert.Equal(setting == "NoLockscreenTimeout", KeepsScreenOn);
			Device.Back();
			Device.Quit();
			Launch();
			Assert.Equal(!before[setting], (bool)typeof(AppDelegate).GetField(setting, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		}

		[Fact]
		public void FillingARowDoesNotWriteItBack()
		{
			// The field is set behind the page's back: the screen then shows the box ticked, yet
			// the window flag stays off. Tapping the box writes false.
			AppDelegate.NoLockscreenTimeout = true;
			Assert.Contains("Keep screen on, I must think !\"\n      [6] CheckBox [x]", Device.Screen());
			Assert.False(KeepsScreenOn);
			TapOn("CheckBox [x]");
			Assert.False(AppDelegate.NoLockscreenTimeout);
		}

		[Fact]
		public void SliderAndCycleRowsChangeTheirSettingsAndAreKept()
		{
			// The slider at 40 of 100 gives a volume of 0.4.
			Device.Set(Number("SeekBar"), 40);
			Assert.Equal(0.4f, AppDelegate.Volume);
			// Each tap moves the index on by one and wraps: with n colours, tap n gives 0.
			for (int i = 1; i <= AppDelegate.accentBrushes.Length; i++)
			{
				TapOn("Button colour");
				Assert.Equal(i % AppDelegate.accentBrushes.Length, AppDelegate.AccentBrushIndex);
			}
			TapOn("\"Classic\"");
			Assert.Equal(1, AppDelegate.CurrentParksTheme);
			// The button showing "1" moves ClickSound to 2 and plays that sound at the volume just
			// set.
			TapOn("Button \"1\"");
			Assert.Equal(2, AppDelegate.ClickSound);
			Assert.Equal("sound: Sounds/29393__junggle__btn213.wav volume 0.4", LastLog);
			Device.Log.Clear();
			int tapSound = Number("Button \"2\"");
			// From 2 these ClickSoundsCount-2 taps go through 3 up to ClickSoundsCount-1 and end
			// on 0, shown as "no". So all but the last tap play a sound, giving ClickSoundsCount-3
			// sound lines.
			for (int i = 3; i <= SoundHelpers.ClickSoundsCount; i++)
			{
				Device.Tap(tapSound);
			}
			Assert.Equal(0, AppDelegate.ClickSound);
			Assert.Contains("Button \"no\"", Device.Screen());
			Assert.Equal(SoundHelpers.ClickSoundsCount - 3, Device.Log.Count(line => line.StartsWith("sound")));
			// Set directly, not through the page; the relaunch still finds 2.
			AppDelegate.AccentBrushIndex = 2;
			Device.Back();
			Device.Quit();
			Launch();
			Assert.Equal((0.4f, 0, 1, 2), (AppDelegate.Volume, AppDelegate.ClickSound, AppDelegate.CurrentParksTheme, AppDelegate.AccentBrushIndex));
		}

		[Fact]
		public void LinkRowsOpenGameServicesAndTheOtherGames()
		{
			foreach (var game in new[] { "logicgames", "logicgames2", "parkslandscapes", "townandcountry" })
			{
				// Picks the game whose package name ends with the short name and taps its row by
				// the game's Name.
				TapOn(OtherGame.OtherGames.Values.Single(g => g.PackageName.EndsWith("." + game)).Name);
				Assert.Equal("outside intent: android.intent.action.VIEW market://details?id=example.puzzlestudio." + game, LastLog);
			}
			TapOn("Play Games Services");
			Assert.IsType<GameServicesPage>(Device.Top);
		}
	}
}
