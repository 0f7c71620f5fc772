/*
 * Shows a portrait settings screen for Play Game Services: three action rows and a checkbox row,
 * with blank separator rows between them, and routes taps to a GameServicesHelper. The nested list
 * view builds SettingsItem rows from four parallel arrays and gives them to an adapter. When the
 * checkbox changes, the adapter writes AppDelegate.UseGameServices and raises an event, which the
 * list view passes up to the activity; the activity then signs in or out to match the flag.
 * Tapping an action while signed out queues a one-shot OnSignedIn handler and starts sign-in, so
 * the action runs once sign-in succeeds. OnStop disconnects the helper and saves settings.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;

namespace ParksSeasons
{
	[Activity (Label = "Game Services", ScreenOrientation = ScreenOrientation.Portrait)]			
	class GameServicesPage : Activity
	{
		/// <summary>
		/// Created in InitializePage, and also handed to GameServicesHelper in OnCreate.
		/// </summary>
		GameServicesListView listView;
		class GameServicesListView : ListView {
			/// <summary>
			/// The four arrays are parallel: index i of each describes row i, and the constructor
			/// sizes the rows from this array. Even indices are real rows and odd indices are
			/// separators with empty text. The click handler's positions 0, 2 and 4 and the
			/// adapter's check for position 6 depend on this order.
			/// </summary>
			string[] settingsStrings = new string[] {
				"Check Leaderboards",
				"",
				"Check Achievements",
				"",
				"Log in and Synchronize",
				"",
				"Use Game Services"
			};
			
			string[] settingsDescriptionStrings = new string[] {
				"Check your status",
				"",
				"Check your progress",
				"",
				"Manually Post Achievements and Score",
				"",
				"Leaderboards and Achievements"
			};
			
			string[] settingsIconsStrings = new string[] {
				"GooglePlayGameServices",
				"",
				"GooglePlayGameServices",
				"",
				"refresh",
				"",
				"GooglePlayGameServices"
			};

			SettingsItem.SettingType[] settingsTypes = new SettingsItem.SettingType[] {
				SettingsItem.SettingType.Item,
				SettingsItem.SettingType.Separator,
				SettingsItem.SettingType.Item,
				SettingsItem.SettingType.Separator,
				SettingsItem.SettingType.Item,
				SettingsItem.SettingType.Separator,
				SettingsItem.SettingType.Checkbox
			};

			/// <summary>
			/// Raised when the checkbox row is toggled; the activity subscribes here rather than to
			/// the adapter.
			/// </summary>
			public event EventHandler GameServicesChanged;
			
			public GameServicesListView (Context context) : base (context)
			{
				SetBackgroundColor (AllColoursHelper.BackgroundBrush);

				// Example: i = 4 yields Title "Log in and Synchronize", Description "Manually Post
				// Achievements and Score", icon "refresh", Type Item.
				SettingsItem[] settingsItems = new SettingsItem[settingsStrings.Length];
				for(int i = 0; i < settingsStrings.Length; i++){
					settingsItems [i] =  new SettingsItem () {
						Title = settingsStrings [i],
						Description = settingsDescriptionStrings[i],
						Index = i,
						Type = settingsTypes[i]
					};
					settingsItems [i].ImageFile = settingsIconsStrings[i];
				}

				GameServicesAdapter adapter = new GameServicesAdapter (context, settingsItems);
				// The adapter's event is passed on through this list view's own
				// GameServicesChanged, with the adapter as sender.
				adapter.GameServicesChanged += adapter_GameServicesChanged;
				this.Adapter = adapter;

				this.Divider = new GradientDrawable (GradientDrawable.Orientation.RightLeft, AllColoursHelper.DividerColors);
				this.DividerHeight = 1;
			}

			void adapter_GameServicesChanged (object sender, EventArgs e)
			{
				GameServicesChanged(sender, e);
			}

			/// <summary>
			/// Picks a row view class for each SettingType and lets the list recycle views
			/// separately for each type.
			/// </summary>
			public class GameServicesAdapter : ArrayAdapter<SettingsItem>
			{
				SettingsItem[] items;
				public event EventHandler GameServicesChanged;

				public GameServicesAdapter (Context context, SettingsItem[] items) : base (context, -1, -1, items)
				{
					this.items = items;
				}

				/// <summary>
				/// Android expects GetItemViewType to return values from 0 to ViewTypeCount - 1, so
				/// this relies on the SettingType values being numbered from zero with no gaps.
				/// </summary>
				public override int ViewTypeCount {
					get {
						return Enum.GetValues (typeof(SettingsItem.SettingType)).Length;
					}
				}

				public override int GetItemViewType (int position)
				{
					return (int)items [position].Type;
				}

				public override int Count {
					get {
						return items.Length;
					}
				}

				public override long GetItemId (int position)
				{
					return position;
				}

					/// <summary>
					/// A new view is built only when there is nothing to recycle, and recycling is
					/// done per view type, so a reused view matches the row's type. The checkbox
					/// handler is attached only at creation, so a reused checkbox is not subscribed
					/// twice.
					/// </summary>
					public override View GetView (int position, View convertView, ViewGroup parent)
				{
					SettingsItem settingsItem = GetItem(position);
					var type = (SettingsItem.SettingType)GetItemViewType(position);
					if(convertView == null) {
						switch (type) {
							case SettingsItem.SettingType.Item:
								convertView = new SettingsListViewBaseItem (Context);
								break;
							case SettingsItem.SettingType.Separator:
								convertView = new SettingsListViewSeparatorItem (Context);
								break;
							case SettingsItem.SettingType.Checkbox:
								SettingsListViewCheckItem checkItem = new SettingsListViewCheckItem (Context);
								checkItem.CheckChanged += checkItem_CheckChanged;
								convertView = checkItem;
								break;
						}
					}
					var item = (SettingsListViewBaseItem)convertView;
					item.Setup (settingsItem);
					// Position 6 is the checkbox row. Its state is re-read from the global flag on
					// every bind, so a redrawn or recycled row shows the current setting.
					if (position == 6) {
						((SettingsListViewCheckItem)convertView).Checked=AppDelegate.UseGameServices;
					}
					return convertView;
				}

				void checkItem_CheckChanged (object sender, EventArgs e)
				{
					// Stores the new state globally before raising the event, because the
					// activity's handler reads AppDelegate.UseGameServices, not the sender.
					AppDelegate.UseGameServices=((SettingsListViewCheckItem)sender).Checked;
					GameServicesChanged(this, null);
				}
			}
		}
		
		public GameServicesHelper gameServicesHelper;
		/// <summary>
		/// Holds the result code of the last activity result, so the sign-in failure toast can show
		/// it.
		/// </summary>
		int lastResultCode;
		
		public GameServicesPage ()
		{
			Title = "Play Game Services";
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			
			// Create your application here

			InitializePage();

			// Create the game services helper
			gameServicesHelper = new GameServicesHelper(this, listView);
			gameServicesHelper.OnSignInFailed += Helper_OnSignInFailed;
			gameServicesHelper.OnSignedIn += Helper_OnSignedIn;
			gameServicesHelper.OnSignedOut += Helper_OnSignedOut;
			
			// Sign-in starts as soon as the page opens when game services are in use, and a
			// successful sign-in also triggers a sync through Helper_OnSignedIn.
			if (AppDelegate.UseGameServices) {
				gameServicesHelper.SignIn();
			}
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			if(gameServicesHelper != null) {
				gameServicesHelper.Disconnect();	
			}
			// Saves the main settings, which include any change made with the checkbox.
			AppDelegate.SaveMainSettings(this);
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			listView.Dispose();
			listView = null;
		}

		private void InitializePage ()
		{
			SetContentView(Resource.Layout.BasePage);
			
			LinearLayout linLay = FindViewById<LinearLayout>(Resource.Id.basepage_LinearLayout);

			// Add titlebar
			TitleBar title = new TitleBar (this, Title, false);
			linLay.AddView (title);
				
			listView = new GameServicesListView(this);
			listView.GameServicesChanged += listView_GameServicesChanged;
			listView.ItemClick += listView_ItemClick;

			linLay.AddView (listView);
		}

		void listView_GameServicesChanged (object sender, EventArgs e)
		{
			// Acts only when the flag and the sign-in state disagree: switching on while signed
			// out signs in, and switching off while signed in signs out. Otherwise nothing
			// happens.
			if (AppDelegate.UseGameServices && gameServicesHelper.SignedOut) {
				gameServicesHelper.SignIn ();
			} else if (!AppDelegate.UseGameServices && !gameServicesHelper.SignedOut) {
				gameServicesHelper.SignOut ();
			}
		}

		void listView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// Drops all pending follow-up handlers first, so repeated taps before a sign-in
			// completes do not stack; only the last tap's action runs. Separator rows and the
			// checkbox row at 6 fall through the switch.
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInLeaderboard;
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInAchievements;
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInSync;
			switch (e.Position) {
				case 0:
					if (gameServicesHelper.SignedOut) {
						gameServicesHelper.OnSignedIn += Helper_OnSignedInLeaderboard;
						gameServicesHelper.SignIn();
					} else
					{
						try {
							gameServicesHelper.ShowAllLeaderBoardsIntent();
						}
						catch(Exception ex) {
							// An error from opening the leaderboards is shown as a long toast
							// instead of being thrown.
							Helpers.ShowAlert (this, ex.Message, ToastLength.Long);
						}
					}
					break;
				case 2:
					if (gameServicesHelper.SignedOut) {
						gameServicesHelper.OnSignedIn += Helper_OnSignedInAchievements;
						gameServicesHelper.SignIn();
					} else
					{
						try {
							GameServicesHelper.ShowAchievements(this);
						} catch(Exception ex) {
							Helpers.ShowAlert (this, ex.Message, ToastLength.Long);
						}
					}
					break;
				case 4:
					if (gameServicesHelper.SignedOut) {
						gameServicesHelper.OnSignedIn += Helper_OnSignedInSync;
						gameServicesHelper.SignIn();
					} else
					{
						gameServicesHelper.Synchronize(this);
					}
					break;
			}
		}
		
		void Helper_OnSignedInAchievements (object sender, EventArgs e)
		{
			// These follow-up handlers are one-shot: each drops itself when it runs, and a failed
			// sign-in drops them all, so a later sign-in does not run them again.
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInAchievements;
			GameServicesHelper.ShowAchievements(this);
		}
		
		void Helper_OnSignedInLeaderboard (object sender, EventArgs e)
		{
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInLeaderboard;
			gameServicesHelper.ShowAllLeaderBoardsIntent();
		}
		
		void Helper_OnSignedInSync (object sender, EventArgs e)
		{
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInSync;
			gameServicesHelper.Synchronize(this);
		}
		
		protected override void OnActivityResult (int requestCode, Result resultCode, Android.Content.Intent data)
		{
			// Recorded before the result is forwarded to the helper, so a sign-in failure reported
			// afterwards can include it.
			lastResultCode = (int)resultCode;
			if(gameServicesHelper != null) {
				gameServicesHelper.OnActivityResult(requestCode, resultCode, data);
			}
			base.OnActivityResult (requestCode, resultCode, data);
		}

		void Helper_OnSignedOut (object sender, EventArgs e)
		{
			Helpers.ShowAlert (this, "Games Services Sign out with success", ToastLength.Long);
		}
		
		void Helper_OnSignedIn (object sender, EventArgs e)
		{
			// Every successful sign-in also starts a synchronize, including the automatic sign-in
			// in OnCreate.
			Helpers.ShowAlert (this, "Games Services Sign in success", ToastLength.Long);
			// If we are here, it's time to synchronize 
			gameServicesHelper.Synchronize(this);
		}
			
		void Helper_OnSignInFailed (object sender, EventArgs e)
		{
			// A failed sign-in clears any queued follow-up action, so it will not run on a later
			// successful sign-in.
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInLeaderboard;
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInAchievements;
			gameServicesHelper.OnSignedIn -= Helper_OnSignedInSync;
			Helpers.ShowAlert (this, "Games Services Sign in failed: " + lastResultCode.ToString(), ToastLength.Long);
		}
		
	}
}
