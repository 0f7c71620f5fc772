/*
 * Drives app start-up on the test device, treating each Launch and Quit pair as a separate run.
 * The tests check that the music question is asked only on first launch and its answer persists.
 * They check that every resumed activity takes the keep-screen-on flag from the saved setting.
 * They also check that stopping the main activity writes the settings file, and that recreation
 * rebuilds images while keeping settings.
 */
using System.Linq;
using Android.Views;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class StartTests : DeviceTest
	{
		[Theory]
		[InlineData("Yes, please !", false)]
		[InlineData("Just fireworks !", true)]
		public void MusicQuestionIsAskedOnceAndItsAnswerKept(string answer, bool hatesClassical)
		{
			Launch();
			Assert.Contains("Music Preferences", Device.Screen());
			// The "Just fireworks !" answer is expected to set IHateClassical to true.
			TapOn(answer);
			Assert.Equal(hatesClassical, AppDelegate.IHateClassical);
			Device.Quit();

			Launch();
			Assert.Equal(hatesClassical, AppDelegate.IHateClassical);
			Assert.DoesNotContain("Music Preferences", Device.Screen());
			// No dialog line appears in the log, so the question was not shown again.
			Assert.DoesNotContain(Device.Log, line => line.StartsWith("dialog"));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ResumedActivitiesFollowTheSavedNoScreenTimeout(bool noTimeout)
		{
			Launch();
			// The setting is changed before Quit, so the next Launch must read it from saved
			// state.
			AppDelegate.NoLockscreenTimeout = noTimeout;
			Device.Quit();
			Launch();
			TapOn("\"Info\"");
			Assert.Equal(noTimeout, Device.Top.Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
			// Going back resumes the main activity, which must carry the same flag.
			Device.Back();
			Assert.Equal(noTimeout, Device.Top.Window.Attributes.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
		}

		[Fact]
		public void StoppingSavesAndRestoringInitializesAgain()
		{
			Launch();
			AppDelegate.Volume = 0.3f;
			TapOn("\"Info\"");
			// Opening Info stops the main activity, and stopping writes the settings file.
			Assert.Equal("settings saved: ParksSeasonsSettings.xml", Device.Log.Last());
			var images = ImageHelper.Images[ImageType.gears_bw];
			AppDelegate.Volume = 0.9f;
			Device.Recreate();
			Assert.Equal(0.9f, AppDelegate.Volume);
			// Recreation reinitializes, so the image set must be a new object.
			Assert.NotSame(images, ImageHelper.Images[ImageType.gears_bw]);
			Device.Quit();
			Launch();
			// 0.9 was set after the Info save, so surviving a full quit shows it was saved again
			// by a later stop.
			Assert.Equal(0.9f, AppDelegate.Volume);
		}
	}
}
