/*
 * Shows a portrait page promoting Parks Cantica: a banner image, a message, a note that the link
 * opens the Play Store, and a button that opens the Parks Cantica store entry. The caller sets the
 * static GameType before launching. When it has a value, the message names the game to be
 * unlocked, and an OK alert about unlocking New Year's Eve appears once the views are built. With
 * no value, only the plain invitation is shown.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;

namespace ParksSeasons
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PleaseCheckParksCantica : Activity
    {
        LinearLayout layout;
        /// <summary>
        /// Static, so the value set by the caller is read here in OnCreate and stays set for later
        /// launches until changed. The property shares its name with its type, and
        /// GameType.HasValue below refers to the property.
        /// </summary>
        public static GameType? GameType { get; set; }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PleaseCheckParksCantica);
            layout = FindViewById<LinearLayout>(Resource.Id.linear);
            layout.SetGravity(Android.Views.GravityFlags.Center);
            layout.SetBackgroundColor(Android.Graphics.Color.Black);

            var imageView = new CustomImageView(this);
            imageView.SetImageFile(this, "Cantica_mid_banner");
            imageView.SetScaleType(ImageView.ScaleType.FitCenter);
            var bannerWidth = SizeHelper.AvailableScreenSize.Width;
            // The banner gets the full screen height minus a scaled 230-unit reserve for the two
            // text rows and the button. For example, a 1920-pixel screen where 230 scales to 460
            // leaves a 1460-pixel banner. FitCenter keeps the image's proportions inside that box.
            var bannerHeight = SizeHelper.ScreenHeight - SizeHelper.ValueOfHeight(230);
            imageView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(bannerWidth, bannerHeight); 
            layout.AddView(imageView);

            var textView = new CustomTextView(this);
            textView.BackgroundColor = Android.Graphics.Color.Black;
            textView.TextColor = Android.Graphics.Color.White;
            textView.Gravity = Android.Views.GravityFlags.Center;
            var text = "";
			if (GameType.HasValue)
			{
				text = "In order to unlock " + GameTypeHelper.GetGameName(GameType.Value, imageNames: false) + "\r\n";
			}
			text += "Please check our FREE game";
            textView.Text = text;
            textView.TextSize = FontHelpers.MidFont18;
            // Both text rows use height 0 with weight 1, so they split the space left below the
            // banner and above the button equally.
            LinearLayout.LayoutParams textLayout = new LinearLayout.LayoutParams(SizeHelper.AvailableScreenSize.Width, 0);
            textLayout.Weight = 1;
            textView.LayoutParameters = textLayout;
            layout.AddView(textView);

            textView = new CustomTextView(this);
            textView.BackgroundColor = Android.Graphics.Color.Black;
            textView.TextColor = Android.Graphics.Color.White;
            textView.Gravity = Android.Views.GravityFlags.Center;
            textView.Text = "(Opens in Play Store)";
            textView.TextSize = FontHelpers.SmallerFont12;
            textLayout = new LinearLayout.LayoutParams(SizeHelper.AvailableScreenSize.Width, 0);
            textLayout.Weight = 1;
            textView.LayoutParameters = textLayout;
            layout.AddView(textView);

            var yesButton = new RoundedButton(this, "Yes, please !");
            yesButton.TextSize = FontHelpers.SmallFont15;
            yesButton.BorderColor = Android.Graphics.Color.White;
            yesButton.BorderWidth = 1;
            yesButton.TextColor = Android.Graphics.Color.White;
            yesButton.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(SizeHelper.AvailableScreenSize.Width, SizeHelper.AdHeight);
            yesButton.SetRoundBorder(Roundness.SemiRound);
            yesButton.TextSize = FontHelpers.MidFont18;
			yesButton.BackgroundColor = Android.Graphics.Color.Black;
            yesButton.Click += (object sender, System.EventArgs e) =>
            {
                // The entry is looked up by key at click time. If OtherGames has no ParksCantica
                // entry, the lookup throws KeyNotFoundException then.
                OtherGame.OtherGames[LogicGameType.ParksCantica].OpenAppInStore(this);
            };
            layout.AddView(yesButton);
            // The alert is shown only when an unlock target was given. It appears on top of the
            // page after all views are added.
            if (GameType.HasValue)
            {
                Helpers.ShowAlertWithOK(this, "You can unlock New Year's Eve by unlocking all preceding levels, or by downloading our new game !", 
                                        "New Year's Eve");
            }
        }
    }
}
