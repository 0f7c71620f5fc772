// Stand-in of Xamarin.Android's Android.App: the application, activities with their lifecycle (driven by
// StandIn.Device), the manifest attributes, toasts' neighbour AlertDialog, and activity results.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public bool MainLauncher { get; set; }

		public ScreenOrientation ScreenOrientation { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	public class Application : Context
	{
		internal readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();

		public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public static Context Context { get; internal set; }

		public virtual void OnCreate()
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			Callbacks.Add(callback);
		}

		public interface IActivityLifecycleCallbacks
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityDestroyed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityStarted(Activity activity);
			void OnActivityStopped(Activity activity);
		}
	}

	public class Activity : Context
	{
		string title;

		public Intent Intent { get; set; }

		public string Title
		{
			get => title ?? GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? PackageManager.Label();
			set => title = value;
		}

		public ScreenOrientation RequestedOrientation { get; set; }

		public Window Window { get; } = new Window();

		internal View ContentView { get; private set; }

		public void SetContentView(int layoutResID)
		{
			ContentView = Device.Inflate(this, layoutResID);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return ContentView?.FindViewById<T>(id);
		}

		/// <summary>
		/// The feature is ignored and true is returned every time, while Android applies the
		/// feature to the window and returns whether it is supported.
		/// </summary>
		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			return true;
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Device.StartActivityForResult(this, intent, requestCode);
		}

		void Dispatch(Action<Application.IActivityLifecycleCallbacks> call)
		{
			if (Application.Context is Application app)
			{
				app.Callbacks.ForEach(call);
			}
		}

		/// <summary>
		/// The lifecycle callbacks are sent from inside these base methods, so an override that
		/// skips base.OnCreate just sends none here; Android instead throws SuperNotCalledException
		/// when a lifecycle override does not call through to the base.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState) => Dispatch(c => c.OnActivityCreated(this, savedInstanceState));

		protected virtual void OnStart() => Dispatch(c => c.OnActivityStarted(this));

		protected virtual void OnResume() => Dispatch(c => c.OnActivityResumed(this));

		protected virtual void OnPause() => Dispatch(c => c.OnActivityPaused(this));

		protected virtual void OnStop() => Dispatch(c => c.OnActivityStopped(this));

		protected virtual void OnDestroy() => Dispatch(c => c.OnActivityDestroyed(this));

		protected virtual void OnSaveInstanceState(Bundle outState) => Dispatch(c => c.OnActivitySaveInstanceState(this, outState));

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

		internal void PerformStart() => OnStart();

		internal void PerformResume() => OnResume();

		internal void PerformPause() => OnPause();

		internal void PerformStop() => OnStop();

		internal void PerformDestroy() => OnDestroy();

		internal void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);

		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
	}

	public class AlertDialog : Java.Lang.Object
	{
		internal Activity Owner;
		internal string TitleText, Message;
		internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler, int Which)> Buttons = new List<(string, EventHandler<DialogClickEventArgs>, int)>();

		public void Show()
		{
			Device.Show(this);
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context)
			{
				dialog.Owner = context as Activity;
			}

			public Builder SetTitle(string title)
			{
				dialog.TitleText = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add((text, handler, -1));
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add((text, handler, -2));
				return this;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}
}
