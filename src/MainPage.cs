/*
 * Starts the app: it loads the saved settings, then builds a title bar and one themed, rounded
 * button for each page, and each button starts that page's activity. The settings load first
 * because every colour used here depends on LightTheme. On each start it asks the music question
 * while AskedAboutMusic is false.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	/// <summary>
	/// The start page: a button for each page of the app.
	/// </summary>
	[Activity(Label = "Parks Seasons", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
	class MainPage : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Must run before any AppDelegate colour is read below.
			AppDelegate.AppInitializations(this);

			SetContentView(Resource.Layout.BasePage);
			var layout = FindViewById<LinearLayout>(Resource.Id.basepage_LinearLayout);
			layout.SetBackgroundColor(AppDelegate.BackgroundBrush);
			// false: the start page's bar shows its title without an icon.
			layout.AddView(new TitleBar(this, Title, false));
			AddPageButton(layout, "Puzzles", typeof(PuzzleListPage));
			AddPageButton(layout, "Instructions", typeof(InstructionsPage));
			AddPageButton(layout, "Settings", typeof(SettingsPage));
			AddPageButton(layout, "More Puzzles", typeof(MorePuzzlesPage));
			AddPageButton(layout, "Info", typeof(InfoPage));

			if (!AppDelegate.AskedAboutMusic)
			{
				SoundHelpers.AskAboutClassical(this);
			}
		}

		void AddPageButton(LinearLayout layout, string text, Type page)
		{
			var button = new RoundedButton(this, text);
			button.TextSize = FontHelpers.MidFont18;
			button.TextColor = AppDelegate.ForegroundBrush;
			button.BackgroundColor = AppDelegate.BackgroundBrush;
			button.BorderColor = AppDelegate.ForegroundBrush;
			button.BorderWidth = 1;
			button.SetRoundBorder(Roundness.SemiRound);
			button.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.BigButtonSize);
			// Each lambda captures its own page type, so each button starts its own activity.
			button.Click += (sender, e) => StartActivity(new Intent(this, page));
			layout.AddView(button);
		}
	}
}
