/*
 * Shows a portrait page inviting the user to try another game: a heading, that game's icon, a
 * message, and a button that opens the game's store entry. The caller must set the static
 * OtherGame property before starting the activity, because it is dereferenced unconditionally.
 * GameToUnlock is optional and only adds a first line naming what would be unlocked. The page
 * reuses the PleaseCheckParksCantica layout and fills its linear container in code.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PleaseCheckOtherGames : Activity
    {
        LinearLayout layout;
        /// <summary>
        /// These static properties hold the caller's choices until this activity is created. They
        /// stay set for later launches until they are changed.
        /// </summary>
        public static GameType? GameToUnlock { get; set; }
        public static OtherGame OtherGame { get; set; }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PleaseCheckParksCantica);
            layout = FindViewById<LinearLayout>(Resource.Id.linear);
            layout.SetGravity(Android.Views.GravityFlags.Center);
            layout.SetBackgroundColor(Android.Graphics.Color.Black);
            
            CustomTextView textView;

            textView = new CustomTextView(this);
            textView.Gravity = Android.Views.GravityFlags.Center;
            textView.BackgroundColor = Android.Graphics.Color.Black;
            textView.Text = "...Enjoying Parks ?";
            textView.TextSize = FontHelpers.BigFont23;
            textView.TextColor = Android.Graphics.Color.White;
            textView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.BigButtonSize * 3);
            layout.AddView(textView);

            var imageView = new CustomImageView(this);
            imageView.SetImageDrawable(OtherGame.AppIcon);
            // For example, a 1080-pixel-wide screen gives 1080/3 + 30 = 390, so the icon is a
            // 390-pixel square.
            var imageSize = SizeHelper.ScreenWidth / 3 + 30;
            imageView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(imageSize, imageSize);
            layout.AddView(imageView);

            textView = new CustomTextView(this);
            textView.BackgroundColor = Android.Graphics.Color.Black;
            textView.TextColor = Android.Graphics.Color.White;
            textView.Gravity = Android.Views.GravityFlags.Center;
            var text = "";
            // With no unlock target, the message starts directly with the invitation.
            if (GameToUnlock.HasValue)
            {
				text = "In order to unlock " + GameTypeHelper.GetGameName(GameToUnlock.Value, imageNames: false) + "\r\n";
            }
            text += "Please check our FREE game:\r\n\r\n" + OtherGame.MidDescription +
                "\r\nIt's free, so if you don't like it...no harm done, just delete it :)\r\nThanks !";
            textView.Text = text;
            textView.TextSize = FontHelpers.MidFont18;
            // Height 0 with weight 1 lets the message take all the vertical space left after the
            // heading, the icon and the button.
            LinearLayout.LayoutParams textLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0);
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
            // This MidFont18 assignment replaces the SmallFont15 set a few lines above.
            yesButton.TextSize = FontHelpers.MidFont18;
			yesButton.BackgroundColor = Android.Graphics.Color.Black;
            // Uses OtherGame as it is when the button is clicked, not when the page was built.
            yesButton.Click += (object sender, System.EventArgs e) =>
            {
                OtherGame.OpenAppInStore(this);
            };
            layout.AddView(yesButton);
        }
    }
}
