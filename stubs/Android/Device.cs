// The stand-in device: launches the app, runs its activities' lifecycle, inflates layouts, draws the top
// activity as text and takes taps, dialogs, outside screens and their answers. Everything it does is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace StandIn
{
	public static class Device
	{
		static readonly List<Activity> activities = new List<Activity>();
		static readonly List<AlertDialog> dialogs = new List<AlertDialog>();
		static (Activity Activity, Intent Intent, int RequestCode)? waiting;
		static Assembly app;

		/// <summary>Where SharedPreferences are kept, one file each.</summary>
		public static string DataDir { get; set; } = "device-data";

		public static List<string> Log { get; } = new List<string>();

		public static HashSet<string> InstalledPackages { get; } = new HashSet<string>();

		public static Activity Top => activities.LastOrDefault();

		internal static string AppFolder => Path.GetDirectoryName(app.Location);

		internal static void Write(string line) => Log.Add(line.Replace("\r\n", "\\n").Replace("\n", "\\n"));

		/// <summary>
		/// Starts the app on a fresh device (only DataDir is kept): its Application, then its MainLauncher activity.
		/// </summary>
		public static Application Launch(Assembly appAssembly)
		{
			app = appAssembly;
			activities.Clear();
			dialogs.Clear();
			waiting = null;
			Log.Clear();
			InstalledPackages.Clear();
			Android.Gms.Games.GamesClient.Reset();
			var types = appAssembly.GetTypes();
			var application = (Application)Activator.CreateInstance(types.Single(t => t.IsDefined(typeof(ApplicationAttribute))),
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
			Application.Context = application;
			application.OnCreate();
			StartActivity(new Intent(application, types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
			return application;
		}

		internal static void StartActivity(Intent intent)
		{
			// Every intent for a class outside the app, or with no class at all, is only logged.
			// So ActivityNotFoundException is never thrown here, while Android throws it when no
			// activity matches.
			if (intent.ComponentType?.Assembly != app)
			{
				Write("outside intent: " + intent);
				return;
			}
			var below = Top;
			below?.PerformPause();
			var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
			activity.Intent = intent;
			activities.Add(activity);
			activity.PerformCreate(null);
			activity.PerformStart();
			activity.PerformResume();
			below?.PerformStop();
			Draw();
		}

		internal static void StartActivityForResult(Activity activity, Intent intent, int requestCode)
		{
			if (intent.ComponentType?.Assembly == app)
			{
				// An activity of the app started this way never gets a result, because Back does
				// not call PerformActivityResult. Android delivers one when the child finishes,
				// Canceled if no result was set.
				StartActivity(intent);
				return;
			}
			waiting = (activity, intent, requestCode);
			Write("outside screen waiting for a result: " + intent);
		}

		/// <summary>Closes the outside screen that waits, handing its result to the activity that asked.</summary>
		public static void Answer(Result result, Intent data = null)
		{
			var asked = waiting ?? throw new InvalidOperationException("no outside screen is waiting for a result");
			waiting = null;
			Write("answered " + result + ": " + asked.Intent);
			Android.Gms.Games.GamesClient.Answered(asked.Intent, result);
			asked.Activity.PerformActivityResult(asked.RequestCode, result, data);
			Draw();
		}

		/// <summary>Closes the top activity's dialog, or else the top activity, and resumes the one below.</summary>
		public static void Back()
		{
			var top = Top;
			var dialog = OpenDialogs().LastOrDefault();
			if (dialog != null)
			{
				Dismiss(dialog);
				return;
			}
			if (top == null)
			{
				return;
			}
			top.PerformPause();
			activities.Remove(top);
			Top?.PerformStart();
			Top?.PerformResume();
			Close(top);
			Draw();
		}

		/// <summary>Backs out of every activity.</summary>
		public static void Quit()
		{
			while (Top != null)
			{
				Back();
			}
		}

		/// <summary>Destroys the top activity and builds it again with a saved state, as a configuration change does.</summary>
		public static void Recreate()
		{
			var old = Top;
			var state = new Bundle();
			old.PerformPause();
			old.PerformSaveInstanceState(state);
			Close(old);
			var activity = (Activity)Activator.CreateInstance(old.GetType(), true);
			activity.Intent = old.Intent;
			activities[activities.Count - 1] = activity;
			activity.PerformCreate(state);
			activity.PerformStart();
			activity.PerformResume();
			Draw();
		}

		static void Close(Activity activity)
		{
			activity.PerformStop();
			activity.PerformDestroy();
			dialogs.RemoveAll(d => d.Owner == activity);
			if (waiting?.Activity == activity)
			{
				waiting = null;
			}
			activity.Dispose();
		}

		internal static void Show(AlertDialog dialog)
		{
			// A dialog built from a context that is not an activity is attached to the top
			// activity here; Android refuses to show such a dialog and throws a
			// WindowManager.BadTokenException.
			dialog.Owner = dialog.Owner ?? Top;
			dialogs.Add(dialog);
			Write("dialog \"" + dialog.TitleText + "\": " + dialog.Message);
		}

		internal static void Dismiss(AlertDialog dialog) => dialogs.Remove(dialog);

		static IEnumerable<AlertDialog> OpenDialogs() => dialogs.Where(d => d.Owner == Top);

		internal static View Inflate(Context context, int layoutResID)
		{
			var resource = context.GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
			var layout = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
			var ids = resource.GetNestedType("Id").GetFields().ToDictionary(f => f.Name, f => (int)f.GetValue(null));
			XNamespace android = "http://schemas.android.com/apk/res/android";
			View Create(XElement element)
			{
				var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
				var view = (View)Activator.CreateInstance(type, context);
				var id = (string)element.Attribute(android + "id");
				if (id != null)
				{
					view.Id = ids[id.Substring(id.IndexOf('/') + 1)];
				}
				if (view is LinearLayout linear && (string)element.Attribute(android + "orientation") == "vertical")
				{
					linear.Orientation = Orientation.Vertical;
				}
				foreach (var child in element.Elements())
				{
					((ViewGroup)view).AddView(Create(child));
				}
				return view;
			}
			return Create(XElement.Load(Path.Combine(AppFolder, "Resources", "layout", layout + ".axml")));
		}

		static IEnumerable<(View View, int Depth)> Walk(View view, int depth)
		{
			yield return (view, depth);
			if (view is ViewGroup group)
			{
				foreach (var child in group.Children.ToList())
				{
					foreach (var item in Walk(child, depth + 1))
					{
						yield return item;
					}
				}
			}
		}

		internal static IEnumerable<View> Tree(View view) => Walk(view, 0).Select(item => item.View);

		/// <summary>Lays the top activity out: every list asks its adapter for its rows.</summary>
		static void Draw()
		{
			if (Top?.ContentView != null)
			{
				Tree(Top.ContentView).OfType<ListView>().ToList().ForEach(list => list.Layout());
			}
		}

		static bool Tappable(View view) => view.HasClick || view is CompoundButton || view is SeekBar || (view.Parent is ListView list && list.HasItemClick);

		static List<View> Targets()
		{
			Draw();
			return Top?.ContentView == null ? new List<View>() : Tree(Top.ContentView).Where(Tappable).ToList();
		}

		static string Describe(View view)
		{
			var text = view.GetType().Name;
			if (view is CompoundButton button)
			{
				text += button.Checked ? " [x]" : " [ ]";
			}
			if (view is TextView label && !string.IsNullOrEmpty(label.Text))
			{
				text += " \"" + label.Text.Replace("\r\n", "\\n").Replace("\n", "\\n") + "\"";
			}
			if (view is ImageView image && image.Drawable != null)
			{
				text += " image " + image.Drawable.Name;
			}
			if (view is SeekBar bar)
			{
				text += " " + bar.Progress + "/" + bar.Max;
			}
			if (view.GetType() == typeof(Button) && view.Background is ColorDrawable colour)
			{
				text += " colour " + colour.Color;
			}
			return text;
		}

		/// <summary>The top activity's views as indented text, tappable ones numbered, then its dialog and window.</summary>
		public static string Screen()
		{
			var top = Top;
			if (top == null)
			{
				return "(home screen: the app is closed)\n";
			}
			var targets = Targets();
			var text = new StringBuilder("== " + top.GetType().Name + ": " + top.Title + " ==\n");
			if (top.ContentView != null)
			{
				foreach (var (view, depth) in Walk(top.ContentView, 0))
				{
					int n = targets.IndexOf(view) + 1;
					text.Append(new string(' ', depth * 2)).Append(n > 0 ? "[" + n + "] " : "").AppendLine(Describe(view));
				}
			}
			int number = targets.Count;
			foreach (var dialog in OpenDialogs())
			{
				text.AppendLine("dialog \"" + dialog.TitleText + "\": " + dialog.Message.Replace("\r\n", "\\n").Replace("\n", "\\n"));
				text.AppendLine("  " + string.Join("  ", dialog.Buttons.Select(b => "[" + ++number + "] " + b.Text)));
			}
			if (waiting != null)
			{
				text.AppendLine("outside screen waiting for a result (ok / cancel): " + waiting.Value.Intent);
			}
			if (top.Window.Attributes.Flags != 0)
			{
				text.AppendLine("window: " + top.Window.Attributes.Flags);
			}
			return text.ToString();
		}

		/// <summary>Taps the view or dialog button numbered n on the screen.</summary>
		public static void Tap(int n)
		{
			var targets = Targets();
			if (n < 1 || n > targets.Count + OpenDialogs().Sum(d => d.Buttons.Count))
			{
				throw new ArgumentOutOfRangeException(nameof(n), "nothing on the screen is numbered " + n);
			}
			if (n > targets.Count)
			{
				var (dialog, button) = OpenDialogs().SelectMany(d => d.Buttons.Select(b => (d, b))).ElementAt(n - targets.Count - 1);
				Dismiss(dialog);
				button.Handler?.Invoke(dialog, new DialogClickEventArgs(button.Which));
			}
			else
			{
				var view = targets[n - 1];
				if (view.Parent is ListView list && !view.HasClick && !(view is CompoundButton))
				{
					int position = list.Children.IndexOf(view);
					list.PerformItemClick(view, position, position);
				}
				else
				{
					view.PerformClick();
				}
			}
			Draw();
		}

		/// <summary>Moves the SeekBar numbered n to value, as the user would.</summary>
		public static void Set(int n, int value)
		{
			((SeekBar)Targets()[n - 1]).SetProgress(value, true);
			Draw();
		}
	}
}
