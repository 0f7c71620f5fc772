/*
 * Checks the instructions page and its tiles key page. The constructor opens the instructions page
 * and clears the log, so each test sees only what its own taps cause.
 */
using System.Linq;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class InstructionsTests : DeviceTest
	{
		public InstructionsTests()
		{
			Launch();
			TapOn("\"Instructions\"");
			Device.Log.Clear();
		}

		[Fact]
		public void ShowsTwelveRowsAndAnswersOnlyTheReminderAndTheLastRow()
		{
			var screen = Device.Screen();
			Assert.Contains("CustomTextView \"Instructions\"", screen);
			Assert.Contains("[12] LinearLayout", screen);
			Assert.Contains("image Images/Instructions_active.png", screen);
			Assert.Contains("Swipe on a level pack row to reset all its levels", screen);

			// Row 1 does nothing, row 6 shows one toast and the page stays on top. Row 12 opens
			// the tiles key page, and two Backs reach the main page.
			Device.Tap(1);
			Device.Tap(6);
			Assert.IsType<InstructionsPage>(Device.Top);
			Assert.StartsWith("toast (long): If you think the game doesn't accept", Device.Log.Single());

			Device.Tap(12);
			Assert.IsType<InstructionsTilePage>(Device.Top);
			Device.Back();
			Device.Back();
			Assert.IsType<MainPage>(Device.Top);
		}

		[Fact]
		public void TilesKeyRowsDoNothing()
		{
			Device.Tap(12);
			var screen = Device.Screen();
			Assert.Contains("CustomTextView \"Tiles key\"", screen);
			Assert.Contains("[7] LinearLayout", screen);
			Assert.Contains("image Images/Instructions_note.png", screen);
			Device.Log.Clear();
			// A tiles key row leaves the page on top and writes nothing to the log.
			Device.Tap(7);
			Assert.IsType<InstructionsTilePage>(Device.Top);
			Assert.Empty(Device.Log);
			Device.Back();
			Assert.IsType<InstructionsPage>(Device.Top);
		}
	}
}
