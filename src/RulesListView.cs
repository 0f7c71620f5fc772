/*
 * Lists rule lines as labels, one per row, in a ListView. A line starting with "Rules/" is shown
 * in blue as a link. A separate view shows the rules picture at a fixed height.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	/// <summary>
	/// One row per rule line; a link line ("Rules/File.txt:Words") shows the words after its colon.
	/// </summary>
	class RulesListView : ListView
	{
		public RulesListView(Context context, string[] lines) : base(context)
		{
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			Adapter = new RulesAdapter(context, lines);
		}

		class RulesAdapter : ArrayAdapter<string>
		{
			public RulesAdapter(Context context, string[] lines) : base(context, -1, -1, lines)
			{
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var line = GetItem(position);
				bool link = line.StartsWith("Rules/");
				var label = convertView as CustomTextView ?? LabelHelper.CreateLabel(Context, "", FontHelpers.SmallFont15, GravityFlags.Start);
				// Example: "Rules/Extra.txt:More rules" shows "More rules". With no colon, IndexOf
				// gives -1, so the whole line shows.
				label.Text = link ? line.Substring(line.IndexOf(':') + 1) : line;
				// The colour is set on every bind because a recycled label may have shown a link
				// before.
				label.TextColor = link ? Android.Graphics.Color.Blue : AppDelegate.ForegroundBrush;
				return label;
			}
		}
	}

	/// <summary>
	/// The rules picture, RulesImageCellSize high.
	/// </summary>
	class RulesImageListView : LinearLayout
	{
		public RulesImageListView(Context context, string imageFile) : base(context)
		{
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			var image = new CustomImageView(context);
			image.SetImageFile(context, imageFile);
			// FitCenter scales the whole picture to fit the row and keeps its aspect ratio.
			image.SetScaleType(ImageView.ScaleType.FitCenter);
			image.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.RulesImageCellSize);
			AddView(image);
		}
	}
}
