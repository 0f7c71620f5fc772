/*
 * Shows a portrait "Tiles key" screen that explains each kind of board tile. It uses the same
 * layout, list view class and InitWithStrings setup as InstructionsPage, but with seven image and
 * caption pairs. The title bar takes its text from Title, which the constructor sets.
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
	[Activity (Label = "Tiles Key",  ScreenOrientation = ScreenOrientation.Portrait)]			
	class InstructionsTilePage : Activity
	{
		/// <summary>
		/// Parallel to instructionsString: image i is paired with caption i, so both arrays must
		/// keep the same length and order.
		/// </summary>
		internal static string[] instructionsImages = new string[] {
			"Instructions_dot.png",
			"Instructions_filled.png",
			"Instructions_spot.png",
			"Instructions_tree.png",
			"Instructions_a.png",
			"Instructions_1.png",
			"Instructions_note.png"
		};
		
		internal static string[] instructionsString = new string[] {
			"Empty tile",
			"Filled tile",
			"Spot or other shapes",
			"Some games use icons ...",
			"Others use letters...",
			"Others use numbers !",
			"You can also take notes"
		};
		
		InstructionsListView tableView;
		ILGListViewItem[] items;
		
		public InstructionsTilePage ()
		{
			Title = "Tiles key";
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
			// Reuses the InstructionsPage layout resource and its linear layout id, so both pages
			// share the same structure.
			SetContentView(Resource.Layout.InstructionsPage);
			
			LinearLayout linLay = FindViewById<LinearLayout>(Resource.Id.instructionspage_LinearLayout);
			
			// Add titlebar
			TitleBar title = new TitleBar (this, Title, false);
			linLay.AddView (title);

			items = InstructionsListView.InitWithStrings (instructionsImages, instructionsString);
			
			tableView = new InstructionsListView(this, items);
            
			// Lets the list fill the space below the title bar.
			var param = new LinearLayout.LayoutParams(
				ViewGroup.LayoutParams.MatchParent,
				ViewGroup.LayoutParams.MatchParent);
			
			tableView.LayoutParameters = param;
			linLay.AddView(tableView);

			tableView.ItemClick += tableView_ItemClick;
		}

		void tableView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			if (items[e.Position].ItemType == LGListViewItemType.Item)
			{
				var item = (LGListViewItem)items[e.Position];
			}
		}
	}
}
