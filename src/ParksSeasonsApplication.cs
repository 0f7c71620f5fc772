/*
 * Registers itself for activity lifecycle callbacks at startup. It keeps CurrentActivity pointing
 * at the most recently created, started or resumed activity. It forces portrait on each created
 * activity, applies the keep-screen-on setting on every resume and saves the main settings
 * whenever an activity stops.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Views;

namespace ParksSeasons
{
	[Application(Debuggable = false)]
	class ParksSeasonsApplication : Application, Application.IActivityLifecycleCallbacks
	{
		public ParksSeasonsApplication(IntPtr handle, JniHandleOwnership ownerShip)
			: base(handle, ownerShip)
		{
		}

		public static Context CurrentActivity { get; private set; }

		public override void OnCreate()
		{
			base.OnCreate();
			RegisterActivityLifecycleCallbacks(this);
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			CurrentActivity = activity;
			// A non-null bundle means the activity is being recreated from saved state, so
			// app-wide initialization runs again here. Any failure is shown as an alert instead of
			// escaping the callback.
			if (savedInstanceState != null)
			{
				try
				{
					AppDelegate.AppInitializations(activity);
				}
				catch (System.Exception e)
				{
					Helpers.ShowAlert(activity, e.Message);
				}
			}
			// Any exception from setting the orientation is swallowed so the callback still
			// completes.
			try
			{ 
				activity.RequestedOrientation = ScreenOrientation.Portrait;
			}
			catch
			{
			}
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
			try
			{
				CurrentActivity = activity;
				// The flag is set or cleared on every resume, so each activity follows the current
				// setting even if it changed while another was shown.
				if (AppDelegate.NoLockscreenTimeout)
				{
					activity.Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
				}
				else
				{
					activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
				}
			}
			catch (System.Exception e)
			{
				Helpers.ShowAlert(activity, e.Message);
			}
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityStarted(Activity activity)
		{
			CurrentActivity = activity;
		}

		public void OnActivityStopped(Activity activity)
		{
			AppDelegate.SaveMainSettings(activity);
		}
	}
}
