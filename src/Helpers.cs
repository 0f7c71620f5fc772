/*
 * Static helpers shared by the pages: toasts and dialogs, page navigation by intent, screen-scaled
 * sizes, labels in the theme colours, and images read from the app's assets. SizeHelper reads the
 * display on every call, so its sizes follow the current screen. ImageHelper caches loaded
 * drawables by asset path. LoadImage fills the cache on demand, so repeated calls with one name
 * return the same Drawable object until LoadImages clears the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	internal static class Helpers
	{
		internal static void ShowAlert(Context context, string message, ToastLength length = ToastLength.Short)
		{
			Toast.MakeText(context, message, length).Show();
		}

		/// <summary>
		/// Asks a yes/no question; a null action only closes the dialog.
		/// </summary>
		internal static void ShowAlertYesNo(Context context, string message, string title, Action yes, Action no, string yesText, string noText)
		{
			// Show displays the dialog and returns at once without waiting for an answer, so the
			// caller can react only inside yes or no.
			new AlertDialog.Builder(context)
				.SetTitle(title)
				.SetMessage(message)
				.SetPositiveButton(yesText, (sender, e) => yes?.Invoke())
				.SetNegativeButton(noText, (sender, e) => no?.Invoke())
				.Show();
		}

		internal static void ShowAlertWithOK(Context context, string message, string title)
		{
			new AlertDialog.Builder(context)
				.SetTitle(title)
				.SetMessage(message)
				.SetPositiveButton("OK", (sender, e) => { })
				.Show();
		}

		internal static string GetAppVersionString(Context context)
		{
			// Reads this package's own info with no extra flags.
			return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
		}

		internal static void SetFullScreen(Activity activity)
		{
			// RequestWindowFeature has to run before the activity's content is set, so call this
			// early in OnCreate, before SetContentView.
			activity.RequestWindowFeature(WindowFeatures.NoTitle);
			activity.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
		}
	}

	internal static class NavigationHelpers
	{
		internal static void GoToGameServicesPage(Context context)
		{
			context.StartActivity(new Intent(context, typeof(GameServicesPage)));
		}

		internal static void OpenRulesPage(Context context, GameType gameType, string overrideTextFile, string overrideImageFile)
		{
			var intent = new Intent(context, typeof(RulesPage));
			// The game type is sent as an int. The two override file names may be null and are
			// sent as they are.
			intent.PutExtra("GameType", (int)gameType);
			intent.PutExtra("overrideTextFile", overrideTextFile);
			intent.PutExtra("overrideImageFile", overrideImageFile);
			context.StartActivity(intent);
		}
	}

	/// <summary>
	/// Sizes from the display; values given for a 1080 x 1920 screen are scaled to the real one.
	/// </summary>
	internal static class SizeHelper
	{
		internal static int ScreenWidth => Application.Context.Resources.DisplayMetrics.WidthPixels;

		internal static int ScreenHeight => Application.Context.Resources.DisplayMetrics.HeightPixels;

		internal static System.Drawing.Size AvailableScreenSize => new System.Drawing.Size(ScreenWidth, ScreenHeight);

		/// <summary>
		/// Integer scaling rounds down: on a 720-wide screen ValueOfWidth(100) is 100 * 720 / 1080
		/// = 66.
		/// </summary>
		internal static int ValueOfWidth(int value) => value * ScreenWidth / 1080;

		internal static int ValueOfHeight(int value) => value * ScreenHeight / 1920;

		/// <summary>
		/// Takes the smaller of the two scales so that the size fits both ways; on a 1080 x 1800
		/// screen ValueOf(20) is min(20, 18) = 18.
		/// </summary>
		internal static int ValueOf(int value) => Math.Min(ValueOfWidth(value), ValueOfHeight(value));

		/// <summary>
		/// 120 on a 1920-high screen, scaled by height only, like the other fixed sizes below.
		/// </summary>
		internal static int BigButtonSize => ValueOfHeight(120);

		internal static int AdHeight => ValueOfHeight(150);

		internal static int RulesImageCellSize => ValueOfHeight(400);
	}

	internal static class FontHelpers
	{
		/// <summary>
		/// Values for TextView.TextSize, which reads them as scaled pixels (sp).
		/// </summary>
		internal static float TinyishFont11 = 11;
		internal static float SmallerFont12 = 12;
		internal static float SmallFont15 = 15;
		internal static float MidFont18 = 18;
		internal static float MidBigFont20 = 20;
		internal static float BigFont23 = 23;
	}

	internal static class LabelHelper
	{
		internal static CustomTextView CreateLabel(Context context, string text, float fontSize, GravityFlags gravity, Color? textColor = null, Color? backgroundColor = null)
		{
			var label = new CustomTextView(context);
			label.Text = text;
			label.TextSize = fontSize;
			label.Gravity = gravity;
			// Colours not given take the theme colours at creation, and a later theme change does
			// not recolour the label.
			label.TextColor = textColor ?? AppDelegate.ForegroundBrush;
			label.BackgroundColor = backgroundColor ?? AppDelegate.BackgroundBrush;
			return label;
		}

		internal static CustomTextView CreateLabelWithShadow(Context context, string text, float fontSize, GravityFlags gravity, Color textColor)
		{
			var label = CreateLabel(context, text, fontSize, gravity, textColor);
			// Radius 2 and offset 2, 2 in pixels, always black whatever the theme.
			label.SetShadowLayer(2, 2, 2, Color.Black);
			return label;
		}
	}

	internal enum ImageType
	{
		/// <summary>
		/// Each ImageType name is also a file name: gears_bw loads Images/gears_bw.png.
		/// </summary>
		gears_bw
	}

	internal static class ImageHelper
	{
		internal static Dictionary<ImageType, Drawable> Images = new Dictionary<ImageType, Drawable>();

		static readonly Dictionary<string, Drawable> loaded = new Dictionary<string, Drawable>();

		internal static void LoadImages(Context context)
		{
			// Emptying the cache first makes every image, including those loaded by LoadImage, be
			// read again from the assets.
			loaded.Clear();
			foreach (ImageType imageType in Enum.GetValues(typeof(ImageType)))
			{
				Images[imageType] = LoadImage(context, imageType.ToString());
			}
		}

		/// <summary>
		/// An image from Assets/Images, read once until LoadImages runs again; a name without an extension is a
		/// .png file.
		/// </summary>
		internal static Drawable LoadImage(Context context, string imageFile)
		{
			// Example: "Rules_Parks" becomes "Images/Rules_Parks.png" and "Icon.jpg" stays
			// "Images/Icon.jpg". This full path is the cache key.
			var file = "Images/" + (Path.HasExtension(imageFile) ? imageFile : imageFile + ".png");
			if (!loaded.TryGetValue(file, out var image))
			{
				using (var stream = context.Assets.Open(file))
				{
					// If the asset is missing, Assets.Open throws and nothing is cached.
					image = Drawable.CreateFromStream(stream, file);
				}
				loaded[file] = image;
			}
			return image;
		}

		/// <summary>
		/// A horizontal row that starts with an ImageView of BigButtonSize.
		/// </summary>
		internal static LinearLayout CreateImageRow(Context context)
		{
			var row = new LinearLayout(context);
			row.Orientation = Orientation.Horizontal;
			var image = new ImageView(context);
			image.LayoutParameters = new LinearLayout.LayoutParams(SizeHelper.BigButtonSize, SizeHelper.BigButtonSize);
			// Callers add further children after this image, which stays at index 0; the adapters
			// depend on that when they refill recycled rows.
			row.AddView(image);
			return row;
		}
	}
}
