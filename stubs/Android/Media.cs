// Stand-in of Xamarin.Android's Android.Media: SoundPool and MediaPlayer play nothing; each play is written
// to StandIn.Device's log with the asset and the volume.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content.Res;
using StandIn;

namespace Android.Media
{
	public enum Stream
	{
		Music = 3
	}

	public class SoundPool : Java.Lang.Object
	{
		readonly List<string> sounds = new List<string>();

		public SoundPool(int maxStreams, Stream streamType, int srcQuality)
		{
		}

		/// <summary>Returns the new sound's ID, counted from 1.</summary>
		public int Load(AssetFileDescriptor afd, int priority)
		{
			sounds.Add(afd.FileDescriptor.Path);
			return sounds.Count;
		}

		public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
		{
			if (soundID < 1 || soundID > sounds.Count)
			{
				return 0;
			}
			Device.Write("sound: " + sounds[soundID - 1] + " volume " + leftVolume.ToString(CultureInfo.InvariantCulture));
			return soundID;
		}

		/// <summary>Frees the loaded sounds; their IDs play nothing afterwards.</summary>
		public void Release()
		{
			sounds.Clear();
		}

		public class LoadCompleteEventArgs : EventArgs
		{
		}
	}

	public class MediaPlayer : Java.Lang.Object
	{
		string source;
		float volume = 1;

		public bool IsPlaying { get; private set; }

		public bool Looping { get; set; }

		public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
		{
			source = fd.Path;
		}

		public void Prepare()
		{
		}

		public void SetVolume(float leftVolume, float rightVolume)
		{
			volume = leftVolume;
		}

		public void Start()
		{
			IsPlaying = true;
			Device.Write("music: " + source + " volume " + volume.ToString(CultureInfo.InvariantCulture));
		}

		public void Stop()
		{
			IsPlaying = false;
		}

		public void Reset()
		{
			IsPlaying = false;
			source = null;
		}

		public void Release()
		{
			Reset();
		}
	}
}
