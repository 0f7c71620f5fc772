/*
 * Shows a portrait instructions screen: a title bar above a list built by
 * InstructionsListView.InitWithStrings from two parallel static arrays of image file names and
 * captions. Taps are handled only for items whose ItemType is ItemWithLink. Position 5 shows a
 * toast about puzzles having a single solution, and the last position opens InstructionsTilePage.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Grantland.Widget;

namespace ParksSeasons
{
	[Activity (Label = "Instructions",  ScreenOrientation = ScreenOrientation.Portrait)]			
	class InstructionsPage : Activity
	{
		/// <summary>
		/// Parallel to instructionsString: image i is shown next to caption i, so both arrays need
		/// the same length and order.
		/// </summary>
		internal static string[] instructionsImages = new string[] {
			"Instructions_finger.png",
			"Instructions_net.png",
			"Instructions_tasks.png",
			"Instructions_tap.png",
			"Instructions_solved.png",
			"Instructions_light.png",
			"Instructions_help.png",
			"Instructions_pensil.png",
			"Instructions_undo.png",
			"Instructions_pinch.png",
			"Instructions_save.png",
			"Instructions_active.png"
		};
		
		internal static string[] instructionsString = new string[] {
			"Parks is divided in puzzle seasons. Spring is the easiest.",
			"Levels are laid out by size/difficulty and progressively unlocked",
			"While in a game, tap this icon to show Parks rules",
			"Tap tiles to toggle them, try to do it respecting the rules",
			"When all the tiles are correct, you win !",
			"Each puzzle has only one correct solution",
			"If you get stuck, you can have a hint every two minutes",
			"Hold a tile to take Notes\n(not counted for solving !)",
			"Tap this to undo. Hold it longer to undo up to the last Note",
			"You can pinch-zoom the board, if needed",
			"When you leave, your game is saved",
			"Swipe on a level pack row to reset all its levels"
		};
		
		InstructionsListView tableView;
		/// <summary>
		/// Kept so the click handler can look up an item's ItemType by list position.
		/// </summary>
		ILGListViewItem[] items;
		
		public InstructionsPage ()
		{
			Title = "Instructions";
		}
		
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			
			// Create your application here
			InitializePage();
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			tableView.Dispose();
			tableView = null;
		}
		
		private void InitializePage ()
		{
			SetContentView(Resource.Layout.InstructionsPage);
			
			LinearLayout linLay = FindViewById<LinearLayout>(Resource.Id.instructionspage_LinearLayout);
			
			// Add titlebar
			TitleBar title = new TitleBar (this, Title, false);
			linLay.AddView (title);

			items = InstructionsListView.InitWithStrings (instructionsImages, instructionsString);
			
			tableView = new InstructionsListView(this, items);
            
			// Lets the list fill the rest of the linear layout below the title bar.
			var param = new LinearLayout.LayoutParams(
				ViewGroup.LayoutParams.MatchParent,
				ViewGroup.LayoutParams.MatchParent);
			
			tableView.LayoutParameters = param;
			linLay.AddView(tableView);

			tableView.ItemClick += tableView_ItemClick;
		}

		void tableView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// Taps on items of any other type are ignored.
			if (items[e.Position].ItemType == LGListViewItemType.ItemWithLink)
			{
				// Position 5 has the caption "Each puzzle has only one correct solution"; the
				// toast expands on it, and the return stops further handling.
				if (e.Position == 5) {
					Helpers.ShowAlert(this, "If you think the game doesn't accept a valid solution, triple check everything ! \r\n\r\nWe can assure you all the levels in the game have ONLY ONE SOLUTION !\r\n\r\nReally ! :)", ToastLength.Long);
					return;
				}
				// The last row opens the tiles key page as a new activity on top of this one.
				if (e.Position == items.Length - 1) {
					var intent = new Intent(this, typeof(InstructionsTilePage));
					this.StartActivity(intent);
				}
			}
		}
	}
}
