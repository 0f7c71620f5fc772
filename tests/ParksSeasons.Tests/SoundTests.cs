/*
 * Checks the sound and music helpers against the log kept by the test device, where each played
 * clip appears as one line naming its path and effective volume. The constructor launches the app,
 * sets the volume to 0.5 and clears the log, so each test sees only the lines its own calls
 * produce.
 */
using System.Linq;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class SoundTests : DeviceTest
	{
		public SoundTests()
		{
			Launch();
			AppDelegate.Volume = 0.5f;
			Device.Log.Clear();
		}

		[Fact]
		public void ClickSoundPlaysAtTheVolumeAndIndexZeroIsSilent()
		{
			SoundHelpers.PlayClickSound(2);
			Assert.Equal("sound: Sounds/29393__junggle__btn213.wav volume 0.5", LastLog);
			// Index zero plays nothing, so the log still holds only the line from index 2.
			SoundHelpers.PlayClickSound(0);
			Assert.Single(Device.Log);
		}

		[Fact]
		public void VolumeZeroMutesEvenAnOverride()
		{
			AppDelegate.Volume = 0;
			SoundHelpers.PlayClickSound(1);
			// Even an explicit 0.25 override stays silent while the master volume is zero.
			SoundHelpers.PlaySound(SoundType.Drop, 0.25f);
			Assert.Empty(Device.Log);
		}

		[Fact]
		public void OverrideVolumeWins()
		{
			SoundHelpers.PlaySound(SoundType.Drop, 0.25f);
			Assert.Equal("sound: Sounds/25879__acclivity__drip1.wav volume 0.25", LastLog);
		}

		[Theory]
		[InlineData(GameType.Spring, 9, "spring_02")]
		[InlineData(GameType.NewYearsEve, 11, "newyearseve_12")]
		public void SolvedMusicClipFollowsTheLevelWithQuietFireworks(GameType game, int level, string clip)
		{
			SoundHelpers.PlaySolvedSound(game, level);
			// Alongside the music, fireworks are logged at 0.125, a quarter of the 0.5 volume.
			Assert.Equal(new[] { "music: Sounds/" + clip + ".mp3 volume 0.5", "sound: Sounds/fireworks.wav volume 0.125" }, Device.Log);
		}

		[Fact]
		public void FireworksAloneWhenClassicalIsDisliked()
		{
			AppDelegate.IHateClassical = true;
			SoundHelpers.PlaySolvedSound(GameType.Winter, 3);
			// Without the music, fireworks play at the full 0.5 volume.
			Assert.Equal("sound: Sounds/fireworks.wav volume 0.5", Device.Log.Single());
			AppDelegate.ILikeFireworks = false;
			SoundHelpers.PlaySolvedSound(GameType.Winter, 3);
			// With fireworks also turned off, the second call adds nothing.
			Assert.Single(Device.Log);
		}
	}
}
