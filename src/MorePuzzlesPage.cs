/*
 * Builds a portrait page that lists every entry of OtherGame.OtherGames under a title label. Each
 * game gets a bordered row with its icon on the left and its name and description stacked on the
 * right. OnCreate works out the sizes first and stores them in fields. CreateGameLayout then reads
 * gameHeight and standardLayout for each row, so those fields must be set before any row is built.
 * Tapping a row opens that game through OpenApp.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	[Activity(Label = "More Puzzles", ScreenOrientation = ScreenOrientation.Portrait)]
	class MorePuzzlesPage : Activity
	{
		int gameHeight, titleHeight;
		LinearLayout.LayoutParams standardLayout;

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			titleHeight = SizeHelper.ValueOfHeight(100);
			// Splits the height left after the title and a 30-pixel allowance evenly among the
			// games. For example, a 1920 screen whose title scales to 200 with 4 games gives
			// (1920-200-30)/4 = 422 per row. An empty OtherGames makes this integer division throw
			// DivideByZeroException.
			gameHeight = (SizeHelper.ScreenHeight - titleHeight - 30) / OtherGame.OtherGames.Count;
			var widthMargin = SizeHelper.ValueOfWidth(10);
			var heightMargin = SizeHelper.ValueOfHeight(5);
			// This single LayoutParams instance, with equal margins on the left/right and
			// top/bottom, is shared by every row and by each row's inner text column.
			standardLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			standardLayout.SetMargins(widthMargin, heightMargin, widthMargin, heightMargin);

			SetContentView(Resource.Layout.MorePuzzles);
			var layout = FindViewById<LinearLayout>(Resource.Id.mainLayout);
			layout.SetBackgroundColor(AppDelegate.BackgroundBrush);

			var viewLabel = new CustomTextView(this);
			viewLabel.Gravity = Android.Views.GravityFlags.Center;
			viewLabel.BackgroundColor =  AppDelegate.BackgroundBrush;
			viewLabel.Text = "More Free Puzzles !";
			viewLabel.TextSize = FontHelpers.MidBigFont20;
			viewLabel.TextColor = AppDelegate.ForegroundBrush;
			viewLabel.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, titleHeight);
			viewLabel.SetPadding(0, 5, 0, 0);
			layout.AddView(viewLabel);

			// Each item is a key/value pair whose Value is the OtherGame. Rows are added in the
			// collection's enumeration order.
			foreach (var otherGame in OtherGame.OtherGames)
			{
				CustomLinearLayout otherGameLayout = CreateGameLayout(otherGame.Value);
				layout.AddView(otherGameLayout);
			}
		}

		/// <summary>
		/// Each row holds a square icon, gameHeight on each side, which ties its height to the
		/// share computed in OnCreate. Next to it is a vertical column holding the name and then
		/// the description.
		/// </summary>
		private CustomLinearLayout CreateGameLayout(OtherGame otherGame)
		{
			CustomTextView textView;
			CustomLinearLayout returnValue = new CustomLinearLayout(this);
			returnValue.BorderWidth = 2;
			returnValue.BorderColor = AppDelegate.ForegroundBrush;
			returnValue.Orientation = Android.Widget.Orientation.Horizontal;
			returnValue.LayoutParameters = standardLayout;
			returnValue.SetPadding(0, 0, 0, 0);

			var image = new CustomImageView(this);
			image.SetImageDrawable(otherGame.AppIcon);
			image.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(gameHeight, gameHeight);
			returnValue.AddView(image);

			var imageText = new CustomLinearLayout(this);
			imageText.Orientation = Android.Widget.Orientation.Vertical;
			imageText.LayoutParameters = standardLayout;
			returnValue.AddView(imageText);

			textView = new CustomTextView(this);
			textView.Gravity = Android.Views.GravityFlags.Center;
			textView.BackgroundColor = AppDelegate.BackgroundBrush;
			textView.TextColor = AppDelegate.ForegroundBrush;
			textView.Text = otherGame.Name;
			textView.TextSize = FontHelpers.MidFont18;
			textView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			imageText.AddView(textView);

			textView = new CustomTextView(this);
			textView.Text = otherGame.MidDescription;
			textView.Gravity = Android.Views.GravityFlags.Center;
			textView.BackgroundColor = AppDelegate.BackgroundBrush;
			textView.TextColor = AppDelegate.SubtleBrush;
			textView.TextSize = FontHelpers.SmallFont15;
			textView.SetPadding(0, 20, 0, 0);
			textView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			imageText.AddView(textView); 
			// The handler sits on the whole row, so tapping the icon or the text opens the game
			// alike. The lambda captures this row's otherGame, so each row opens its own entry.
			returnValue.Click += (sender, e) =>
			{
				otherGame.OpenApp(this);
			};
			return returnValue;
		}
	}
}
