// Stand-in of Xamarin.Android's Android.Content, Android.OS and Android.Net: contexts, intents, bundles,
// shared preferences (files in StandIn.Device.DataDir), assets (Assets/ beside the app) and the package manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using StandIn;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		protected Context()
		{
		}

		protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual AssetManager Assets => new AssetManager();

		public virtual Resources Resources => new Resources();

		public virtual PackageManager PackageManager => new PackageManager();

		public virtual string PackageName => PackageManager.Manifest().Attribute("package").Value;

		public virtual void StartActivity(Intent intent)
		{
			Device.StartActivity(intent);
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// The mode is ignored, and each call builds a new instance that reads the file again.
			// Android hands back one shared instance per name, so here changes made through one
			// instance reach another only after Commit and a fresh call.
			return new SharedPreferences(Path.Combine(Device.DataDir, name + ".xml"));
		}
	}

	public enum FileCreationMode
	{
		Private = 0
	}

	public class ActivityNotFoundException : Exception
	{
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		Bundle extras;

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			ComponentType = type;
		}

		public string Action { get; set; }

		public Android.Net.Uri Data { get; set; }

		public string Type { get; private set; }

		public string Package { get; set; }

		/// <summary>The activity class this explicit intent starts, or null for an outside one.</summary>
		internal Type ComponentType { get; }

		public Bundle Extras => extras == null ? null : new Bundle(extras.Values);

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent PutExtra(string name, string value) => Put(name, value);

		public Intent PutExtra(string name, string[] value) => Put(name, value);

		public Intent PutExtra(string name, int value) => Put(name, value);

		Intent Put(string name, object value)
		{
			extras = extras ?? new Bundle();
			extras.Values[name] = value;
			return this;
		}

		public static Intent CreateChooser(Intent target, string title)
		{
			return new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);
		}

		public override string ToString()
		{
			var parts = new List<string> { ComponentType?.Name ?? Action };
			if (Data != null) parts.Add(Data.ToString());
			if (Type != null) parts.Add("type=" + Type);
			if (Package != null) parts.Add("package=" + Package);
			if (extras != null)
			{
				parts.AddRange(extras.Values.Select(e => e.Key + "=" + (e.Value is string[] a ? "[" + string.Join(", ", a) + "]" : e.Value is Intent i ? "{" + i + "}" : e.Value)));
			}
			return string.Join(" ", parts);
		}
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);
		float GetFloat(string key, float defValue);
		int GetInt(string key, int defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutFloat(string key, float value);
		ISharedPreferencesEditor PutInt(string key, int value);
		bool Commit();
	}

	/// <summary>One file of key="value" entries, read when opened and written on Commit or Apply.</summary>
	class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		readonly string file;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public SharedPreferences(string file)
		{
			this.file = file;
			if (File.Exists(file))
			{
				foreach (var e in XElement.Load(file).Elements())
				{
					values[e.Attribute("name").Value] = e.Value;
				}
			}
		}

		string Get(string key) => values.TryGetValue(key, out var v) ? v : null;

		public bool GetBoolean(string key, bool defValue) => Get(key) is string v ? bool.Parse(v) : defValue;

		public float GetFloat(string key, float defValue) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defValue;

		public int GetInt(string key, int defValue) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defValue;

		/// <summary>
		/// The editor is the preferences object itself, so the getters see a Put at once, before
		/// Commit; on Android an editor's changes stay invisible until commit or apply.
		/// </summary>
		public ISharedPreferencesEditor Edit() => this;

		ISharedPreferencesEditor Put(string key, IFormattable value)
		{
			values[key] = value.ToString(null, CultureInfo.InvariantCulture);
			return this;
		}

		public ISharedPreferencesEditor PutBoolean(string key, bool value)
		{
			values[key] = value.ToString();
			return this;
		}

		public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

		public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

		public bool Commit()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(file);
			Device.Write("settings saved: " + Path.GetFileName(file));
			return true;
		}
	}
}

namespace Android.Content.Res
{
	public class AssetManager : Java.Lang.Object
	{
		internal static string PathOf(string fileName)
		{
			var path = Path.Combine(Device.AppFolder, "Assets", fileName);
			if (!File.Exists(path))
			{
				throw new Java.IO.FileNotFoundException(fileName);
			}
			return path;
		}

		public Stream Open(string fileName)
		{
			return File.OpenRead(PathOf(fileName));
		}

		public AssetFileDescriptor OpenFd(string fileName)
		{
			var path = PathOf(fileName);
			return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor { Path = fileName }, Length = new FileInfo(path).Length };
		}
	}

	public class AssetFileDescriptor : Java.Lang.Object
	{
		public Java.IO.FileDescriptor FileDescriptor { get; internal set; }

		/// <summary>
		/// Always 0 here, as each asset is a whole file of its own; Android gives the asset's
		/// offset inside the package file.
		/// </summary>
		public long StartOffset => 0;

		public long Length { get; internal set; }

		/// <summary>
		/// Does nothing here; Android closes the underlying descriptor.
		/// </summary>
		public void Close()
		{
		}
	}

	public class Resources : Java.Lang.Object
	{
		/// <summary>
		/// Fixed at 1080 by 1920 whatever the screen, where Android reports the real display.
		/// </summary>
		public Android.Util.DisplayMetrics DisplayMetrics => new Android.Util.DisplayMetrics();
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels => 1080;

		public int HeightPixels => 1920;
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1
	}

	public enum PackageInfoFlags
	{
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; internal set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

		internal static XElement Manifest() => XElement.Load(Path.Combine(Device.AppFolder, "Properties", "AndroidManifest.xml"));

		internal static string Label() => Manifest().Element("application").Attribute(Android + "label").Value;

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var manifest = Manifest();
			if (manifest.Attribute("package").Value != packageName)
			{
				throw new NameNotFoundException();
			}
			return new PackageInfo { VersionName = manifest.Attribute(Android + "versionName")?.Value };
		}

		public Intent GetLaunchIntentForPackage(string packageName)
		{
			return Device.InstalledPackages.Contains(packageName) ? new Intent(Intent.ActionMain) { Package = packageName } : null;
		}

		public class NameNotFoundException : Exception
		{
		}
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Values;

		public Bundle()
		{
			Values = new Dictionary<string, object>();
		}

		internal Bundle(Dictionary<string, object> values)
		{
			Values = new Dictionary<string, object>(values);
		}

		public int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;

		public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		string text;

		public static Uri Parse(string uriString) => new Uri { text = uriString };

		public override string ToString() => text;
	}
}
