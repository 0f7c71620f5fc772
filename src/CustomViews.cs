/*
 * Android view subclasses that keep their colours and border in fields and rebuild their
 * background whenever one of them changes. Frame places a view in a RelativeLayout by turning a
 * rectangle into a size and margins. BorderDrawable builds each bordered background, and
 * RoundedButton takes its corner radius from a Roundness value. TitleBar lays an optional icon and
 * a centred title across the page width at BigButtonSize height.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Rectangle = System.Drawing.Rectangle;

namespace ParksSeasons
{
	/// <summary>
	/// How round a RoundedButton's corners are; RoundedButton.UpdateBackground turns the value into
	/// a radius.
	/// </summary>
	internal enum Roundness
	{
		Square,
		SemiRound,
		Round
	}

	/// <summary>
	/// A TextView with settable colours, placed by its Frame inside a RelativeLayout.
	/// </summary>
	class CustomTextView : TextView
	{
		Color textColor, backgroundColor;
		Rectangle frame;

		public CustomTextView(Context context) : base(context)
		{
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; SetTextColor(value); }
		}

		public Color BackgroundColor
		{
			get { return backgroundColor; }
			set { backgroundColor = value; SetBackgroundColor(value); }
		}

		public Rectangle Frame
		{
			get { return frame; }
			// Setting Frame replaces LayoutParameters, and only a RelativeLayout parent reads the
			// margins as a position.
			set { frame = value; LayoutParameters = FrameLayoutParams(value); }
		}

		/// <summary>
		/// Example: a frame at (10, 20) sized 100 x 50 gives a 100 x 50 view with a left margin of
		/// 10 and a top margin of 20.
		/// </summary>
		internal static RelativeLayout.LayoutParams FrameLayoutParams(Rectangle frame)
		{
			var layoutParams = new RelativeLayout.LayoutParams(frame.Width, frame.Height);
			layoutParams.LeftMargin = frame.X;
			layoutParams.TopMargin = frame.Y;
			return layoutParams;
		}

		/// <summary>
		/// The background of a bordered view: its colour, the border, and the corner radius.
		/// </summary>
		internal static Drawable BorderDrawable(Color backgroundColor, Color borderColor, int borderWidth, float radius)
		{
			// A new drawable is built on each call, so changing one view's border leaves the other
			// views alone.
			var drawable = new GradientDrawable();
			drawable.SetColor(backgroundColor);
			drawable.SetStroke(borderWidth, borderColor);
			drawable.SetCornerRadius(radius);
			return drawable;
		}
	}

	class CustomImageView : ImageView
	{
		Color borderColor, backgroundColor;
		int borderWidth;
		Rectangle frame;

		public CustomImageView(Context context) : base(context)
		{
		}

		public Color BorderColor
		{
			get { return borderColor; }
			// Each setter rebuilds the whole background from all three fields, so they can be set
			// in any order. Fields not yet set keep their default values.
			set { borderColor = value; UpdateBackground(); }
		}

		public int BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; UpdateBackground(); }
		}

		public Color BackgroundColor
		{
			get { return backgroundColor; }
			set { backgroundColor = value; UpdateBackground(); }
		}

		public Rectangle Frame
		{
			get { return frame; }
			set { frame = value; LayoutParameters = CustomTextView.FrameLayoutParams(value); }
		}

		public void SetImageFile(Context context, string imageFile)
		{
			SetImageDrawable(ImageHelper.LoadImage(context, imageFile));
		}

		void UpdateBackground()
		{
			// Image views always get square corners, radius 0.
			Background = CustomTextView.BorderDrawable(backgroundColor, borderColor, borderWidth, 0);
		}
	}

	class CustomLinearLayout : LinearLayout
	{
		Color borderColor;
		int borderWidth;

		public CustomLinearLayout(Context context) : base(context)
		{
		}

		public int BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; UpdateBackground(); }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; UpdateBackground(); }
		}

		void UpdateBackground()
		{
			// The fill is read from AppDelegate.BackgroundBrush only when BorderWidth or
			// BorderColor is set, so a later theme change does not repaint it until one of them is
			// set again.
			Background = CustomTextView.BorderDrawable(AppDelegate.BackgroundBrush, borderColor, borderWidth, 0);
		}
	}

	class RoundedButton : Button
	{
		Color textColor, borderColor, backgroundColor;
		int borderWidth;
		Roundness roundness;

		public RoundedButton(Context context, string text) : base(context)
		{
			Text = text;
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; SetTextColor(value); }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; UpdateBackground(); }
		}

		public int BorderWidth
		{
			get { return borderWidth; }
			set { borderWidth = value; UpdateBackground(); }
		}

		public Color BackgroundColor
		{
			get { return backgroundColor; }
			set { backgroundColor = value; UpdateBackground(); }
		}

		public void SetRoundBorder(Roundness roundness)
		{
			this.roundness = roundness;
			UpdateBackground();
		}

		void UpdateBackground()
		{
			// Example on a 1080 x 1920 screen: BigButtonSize is 120, so Round gives a radius of 60
			// (integer halving), half the height of a button that size. SemiRound gives
			// ValueOf(20), which is 20 here, and Square gives 0.
			float radius = roundness == Roundness.Round ? SizeHelper.BigButtonSize / 2 : roundness == Roundness.SemiRound ? SizeHelper.ValueOf(20) : 0;
			Background = CustomTextView.BorderDrawable(backgroundColor, borderColor, borderWidth, radius);
		}
	}

	class RoundedImageButton : ImageView
	{
		public RoundedImageButton(Context context) : base(context)
		{
		}
	}

	/// <summary>
	/// The bar at the top of a page: the page's icon, when it shows one, and its title.
	/// </summary>
	class TitleBar : LinearLayout
	{
		/// <summary>
		/// Null when the bar was built without an icon. Icon then reads null and ignores writes.
		/// </summary>
		readonly ImageView icon;

		public TitleBar(Activity activity, string title, bool showIcon) : base(activity)
		{
			Orientation = Orientation.Horizontal;
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			// Full width and BigButtonSize high, the same height as the icon and the page buttons.
			LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.BigButtonSize);
			if (showIcon)
			{
				icon = new ImageView(activity);
				icon.LayoutParameters = new LinearLayout.LayoutParams(SizeHelper.BigButtonSize, SizeHelper.BigButtonSize);
				AddView(icon);
			}
			var label = LabelHelper.CreateLabel(activity, title, FontHelpers.MidBigFont20, GravityFlags.Center);
			// The label takes the width left after the icon, if there is one, and centres the
			// title in it.
			label.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			AddView(label);
		}

		public Drawable Icon
		{
			get { return icon?.Drawable; }
			set { icon?.SetImageDrawable(value); }
		}
	}

	class CustomActivity : Activity
	{
	}
}
