// Stand-in of Xamarin.Android's Java binding base types: plain .NET objects, no Java VM behind them.
using System;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public Object()
		{
		}

		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}

namespace Java.IO
{
	public class FileNotFoundException : Exception
	{
		public FileNotFoundException(string message) : base(message)
		{
		}
	}

	/// <summary>Names the asset file it stands for.</summary>
	public class FileDescriptor : Java.Lang.Object
	{
		internal string Path;
	}
}

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0
	}
}
