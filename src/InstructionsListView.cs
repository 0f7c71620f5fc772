/*
 * Shows instruction items in a ListView through an ArrayAdapter. Each row is built from
 * ImageHelper.CreateImageRow plus one label, and recycled rows are refilled in place.
 * InitWithStrings pairs an array of image names with an array of texts to make the items.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	internal enum LGListViewItemType
	{
		Item,
		ItemWithLink
	}

	internal interface ILGListViewItem
	{
		LGListViewItemType ItemType { get; }
	}

	internal class LGListViewItem : ILGListViewItem
	{
		public LGListViewItemType ItemType { get; set; }

		public string ImageFile { get; set; }

		public string Text { get; set; }
	}

	/// <summary>
	/// One row per item: its image, from Assets/Images, beside its text.
	/// </summary>
	class InstructionsListView : ListView
	{
		public InstructionsListView(Context context, ILGListViewItem[] items) : base(context)
		{
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			Adapter = new InstructionsAdapter(context, items);
		}

		/// <summary>
		/// One item per image and text pair, in order; each row takes a tap.
		/// </summary>
		internal static ILGListViewItem[] InitWithStrings(string[] images, string[] texts)
		{
			// The count comes from texts, so images must have at least as many entries or the
			// index throws.
			var items = new ILGListViewItem[texts.Length];
			for (int i = 0; i < texts.Length; i++)
			{
				items[i] = new LGListViewItem { ItemType = LGListViewItemType.ItemWithLink, ImageFile = images[i], Text = texts[i] };
			}
			return items;
		}

		class InstructionsAdapter : ArrayAdapter<ILGListViewItem>
		{
			/// <summary>
			/// GetView is overridden and builds its own rows, so the base adapter's resource-based
			/// row building is not used for these rows.
			/// </summary>
			public InstructionsAdapter(Context context, ILGListViewItem[] items) : base(context, -1, -1, items)
			{
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// Each item is cast to LGListViewItem, so any other ILGListViewItem type would
				// throw here.
				var item = (LGListViewItem)GetItem(position);
				var row = convertView as LinearLayout;
				if (row == null)
				{
					// A new row gets the image at child 0 and the label at child 1, and a recycled
					// row already has both.
					row = ImageHelper.CreateImageRow(Context);
					row.AddView(LabelHelper.CreateLabel(Context, "", FontHelpers.SmallFont15, GravityFlags.CenterVertical | GravityFlags.Start));
				}
				((ImageView)row.GetChildAt(0)).SetImageDrawable(ImageHelper.LoadImage(Context, item.ImageFile));
				((TextView)row.GetChildAt(1)).Text = item.Text;
				return row;
			}
		}
	}
}
