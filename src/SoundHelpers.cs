/*
 * Plays short effects through one SoundPool and win music through one MediaPlayer. PreloadSounds
 * must run before any play call. It rebuilds the pool and fills soundIds per SoundType and
 * clickSoundIds per click-sound index, and PlaySound and PlayClickSound read both. PlaySolvedSound
 * picks a music clip from the game type and level and adds fireworks at a quarter of the volume.
 * When music is turned off, it plays the fireworks alone at normal volume.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using System.Collections.Generic;

namespace ParksSeasons
{
	public static class SoundHelpers
	{
		static SoundPool soundPool;
		static MediaPlayer musicPlayer = new MediaPlayer();
		static string popSound = "Sounds/67092__sunnysidesound__pop_6.wav";
		/// <summary>
		/// Index 0 is null and means no click sound. PreloadSounds stores -1 at that index and
		/// loads the rest, so clickSoundIds indices line up with this array.
		/// </summary>
		static string[] clickSounds = {
			null,
			"Sounds/121389__soundbytez__claves_hit07.wav",
			"Sounds/29393__junggle__btn213.wav",
			"Sounds/29051__junggle__btn241.wav",
			"Sounds/29472__junggle__btn292.wav",
			"Sounds/29487__junggle__btn307.wav",
			"Sounds/119415__joedeshon__rocker_switch.wav",
			"Sounds/108336__qat__click-01_fast.wav",
			"Sounds/54406__korgms2000b__metronome_click.wav" };
		static string fireworks = "Sounds/fireworks.wav";
		static string drop = "Sounds/25879__acclivity__drip1.wav";

		static Dictionary<SoundType, int> soundIds = new Dictionary<SoundType, int>();
		static List<int> clickSoundIds = new List<int>();
		/// <summary>
		/// The number of music clips for each game type, indexed by the GameType's integer value.
		/// </summary>
		static int[] seasonMusicClipCount = { 8, 5, 7, 5, 6, 12 };

		/// <summary>
		/// Removes any existing entry first, so calling this again does not make Add throw on a
		/// duplicate key. The sound loads into whichever soundPool is current.
		/// </summary>
		internal static void LoadSolvedSound()
		{
			if (soundIds.ContainsKey(SoundType.FireworksSolved))
			{
				soundIds.Remove(SoundType.FireworksSolved);
			}
			soundIds.Add(SoundType.FireworksSolved, LoadSound(fireworks));
		}

		internal static void PreloadSounds()
		{
			// An existing pool is released before a new one is created. The ids it handed out
			// become meaningless, which is why both id collections are cleared below.
			if (soundPool != null)
			{
				soundPool.Release();
				soundPool.Dispose();
			}
			// Allows up to 10 streams at once, played on the music audio stream.
			soundPool = new SoundPool(10, Stream.Music, 0);

			soundIds.Clear();

			soundIds.Add(SoundType.PopOpenLevel, LoadSound(popSound));
			// PopOpenLevel and NoteSound load the same file separately and get two distinct pool
			// ids.
			soundIds.Add(SoundType.NoteSound, LoadSound(popSound));
			LoadSolvedSound();
			soundIds.Add(SoundType.Drop, LoadSound(drop));

			clickSoundIds.Clear();
			// A -1 placeholder for index 0 keeps the later indices aligned with clickSounds.
			clickSoundIds.Add(-1);
			for (int i = 1; i < ClickSoundsCount; i++)
			{
				clickSoundIds.Add(LoadSound(clickSounds[i]));
			}
		}

		internal static int ClickSoundsCount
		{
			get
			{
				return clickSounds.Length;
			}
		}

		/// <summary>
		/// Plays the preloaded sound of the given <see cref="SoundType"/>.
		/// </summary>
		internal static void PlaySound(SoundType soundType, float volumeOverride = -1)
		{
			int id;
			switch (soundType)
			{
				case SoundType.Click:
					PlayClickSound(AppDelegate.ClickSound);
					return;
				case SoundType.FireworksSolved:
					id = soundIds[soundType];
					break;
				default:
					id = soundIds[soundType];
					break;
			}
			if (id != -1)
			{
				PlaySound(id, volumeOverride);
			}
		}

		internal static void PlayClickSound(int clickSoundIndex)
		{
			int id;
			// Index 0 means click sounds are off. Any other index must be below ClickSoundsCount,
			// or the list lookup throws.
			if (clickSoundIndex == 0)
			{
				id = -1;
			}
			else
			{
				id = clickSoundIds[clickSoundIndex];
			}
			if (id != -1)
			{
				PlaySound(id);
			}
		}

		internal static void PlaySound(int soundID, float volumeOverride = -1)
		{
			// A global volume of zero mutes every effect, even when a volume override is given.
			if (AppDelegate.Volume == 0 || soundID == -1)
			{
				return;
			}
			// -1 marks "no override". Any other value replaces the global volume, as with the
			// fireworks played at Volume / 4.
			var volume = volumeOverride == -1 ? AppDelegate.Volume : volumeOverride;
			soundPool.Play(soundID, volume, volume, 1, 0, 1);
		}

		/// <summary>
		/// Loads an asset into the sound pool and returns its identifier.
		/// </summary>
		public static int LoadSound(string fileName, SoundPool soundPoolOverride = null)
		{
			AssetManager assets = Application.Context.Assets;
			var descriptor = assets.OpenFd(fileName);
			try
			{
				if (soundPoolOverride == null)
				{
					return soundPool.Load(descriptor, 1);
				}
				else
				{
					return soundPoolOverride.Load(descriptor, 1);
				}
			}
			finally
			{
				// The pool keeps its own copy of the file descriptor, so ours is closed at once.
				descriptor.Close();
			}
		}

		static void soundPool_LoadComplete(object sender, SoundPool.LoadCompleteEventArgs e)
		{
		}

		internal static void PlaySolvedSound(GameType gameType, int level)
		{
			if (!AppDelegate.IHateClassical)
			{
				string game = GameTypeHelper.GetGameName(gameType, imageNames: true);
				// Clips are numbered from 1 to the game's count and padded to two digits. For
				// example, with 8 clips and level 10: 10 % 8 = 2, plus 1 gives 3, so the file is
				// "<game>_03.mp3".
				int firstClip = (level % seasonMusicClipCount[(int)gameType]) + 1;
				var url = $"Sounds/{game.ToLower()}_{firstClip.ToString("00")}.mp3";
				PlayClassical(url);
				if (AppDelegate.ILikeFireworks)
				{
					PlaySound(SoundType.FireworksSolved, AppDelegate.Volume / 4);
				}
			}
			else
			{
				if (AppDelegate.ILikeFireworks)
				{
					PlaySound(SoundType.FireworksSolved);
				}
			}
		}

		static void PlayClassical(string url)
		{
			try
			{
				// A player that is still playing is released and replaced. Reset then puts the
				// player back in its idle state before it gets a new source.
				if (musicPlayer.IsPlaying)
				{
					musicPlayer.Stop();
					musicPlayer.Release();
					musicPlayer = new MediaPlayer();
				}
				musicPlayer.Reset();
				AssetFileDescriptor descriptor = Application.Context.Assets.OpenFd(url);
				musicPlayer.SetDataSource(descriptor.FileDescriptor, descriptor.StartOffset, descriptor.Length);
				// The descriptor is closed as soon as the player has been given its source.
				descriptor.Close();

				musicPlayer.Prepare();
				musicPlayer.SetVolume(AppDelegate.Volume, AppDelegate.Volume);
				musicPlayer.Looping = false;
				musicPlayer.Start();
			}
			catch (System.Exception e)
			{
				// Any failure to load or start the clip is shown as an alert on the application
				// context instead of escaping.
				Helpers.ShowAlert(Application.Context, e.Message);
			}
		}

		internal static void AskAboutClassical(Context context)
		{
			// Set before the dialog is shown, so it stays true even if neither button is chosen.
			AppDelegate.AskedAboutMusic = true;
			Helpers.ShowAlertYesNo(context, "Do you want music when winning a puzzle ?", "Music Preferences", () => {
				AppDelegate.IHateClassical = false;
				Helpers.ShowAlert(context, "Please note you can change this later from the Settings Page");
			} , () =>
			{
				AppDelegate.IHateClassical = true;
				Helpers.ShowAlert(context, "Please note you can change this later from the Settings Page");
			}, "Yes, please !", "Just fireworks !"
			);
		}
	}
}
