/*
 * Shows set headers and content rows in one ListView. The adapter reports two view types so that
 * recycled header labels and content rows are never mixed, builds each kind on first use and
 * refills it in place. A header is a MenuHeaderItem. A content row is a MenuContent subclass:
 * MenuContentItem for a GameType, or MenuContentLink for an OtherGame. Only link rows react to
 * taps.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	/// <summary>
	/// The puzzle list: set headers, the games, and links to our other games, which open when tapped.
	/// </summary>
	class PuzzleListView : ListView
	{
		/// <summary>
		/// A marker with no members; the list tells the item kinds apart by type tests.
		/// </summary>
		internal interface IMenuItemsType
		{
		}

		internal class MenuHeaderItem : IMenuItemsType
		{
			public MenuHeaderItem(string title)
			{
				Title = title;
			}

			public string Title { get; }
		}

		internal abstract class MenuContent : IMenuItemsType
		{
			protected MenuContent(string name, string description, Drawable image)
			{
				Name = name;
				Description = description;
				Image = image;
			}

			public string Name { get; }

			public string Description { get; }

			public Drawable Image { get; }
		}

		internal class MenuContentItem : MenuContent
		{
			public MenuContentItem(GameType gameType, string name, string description, Drawable image) : base(name, description, image)
			{
				GameType = gameType;
			}

			public GameType GameType { get; }
		}

		internal class MenuContentLink : MenuContent
		{
			public MenuContentLink(string name, string description, Drawable icon, OtherGame otherGame) : base(name, description, icon)
			{
				OtherGame = otherGame;
			}

			public OtherGame OtherGame { get; }
		}

		public PuzzleListView(Context context, List<IMenuItemsType> items) : base(context)
		{
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			// The adapter gets an array copy, but taps look items up in the original list by
			// position, so the list must not change after construction.
			Adapter = new MenuAdapter(context, items.ToArray());
			// The game board that a game row would open is not part of this app.
			ItemClick += (sender, e) => (items[e.Position] as MenuContentLink)?.OtherGame.OpenApp(context);
		}

		class MenuAdapter : ArrayAdapter<IMenuItemsType>
		{
			public MenuAdapter(Context context, IMenuItemsType[] items) : base(context, -1, -1, items)
			{
			}

			/// <summary>
			/// Two view types: GetItemViewType returns 0 for headers and 1 for all other items, and
			/// both values must stay below this count.
			/// </summary>
			public override int ViewTypeCount => 2;

			public override int GetItemViewType(int position) => GetItem(position) is MenuHeaderItem ? 0 : 1;

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				if (GetItem(position) is MenuHeaderItem header)
				{
					// Headers use MidFont18 in the subtle colour. A recycled view of type 0 is
					// always such a label.
					var label = convertView as CustomTextView ?? LabelHelper.CreateLabel(Context, "", FontHelpers.MidFont18, GravityFlags.Center, AppDelegate.SubtleBrush);
					label.Text = header.Title;
					return label;
				}
				// Every item that is not a header must be a MenuContent, or this cast throws.
				var item = (MenuContent)GetItem(position);
				var row = convertView as LinearLayout;
				if (row == null)
				{
					row = ImageHelper.CreateImageRow(Context);
					var texts = new LinearLayout(Context);
					texts.Orientation = Orientation.Vertical;
					texts.AddView(LabelHelper.CreateLabel(Context, "", FontHelpers.MidFont18, GravityFlags.Start));
					texts.AddView(LabelHelper.CreateLabel(Context, "", FontHelpers.SmallerFont12, GravityFlags.Start, AppDelegate.SubtleBrush));
					row.AddView(texts);
				}
				((ImageView)row.GetChildAt(0)).SetImageDrawable(item.Image);
				// Child 1 is the vertical layout built above, with the name at 0 and the
				// description at 1.
				var textsLayout = (LinearLayout)row.GetChildAt(1);
				((TextView)textsLayout.GetChildAt(0)).Text = item.Name;
				((TextView)textsLayout.GetChildAt(1)).Text = item.Description;
				return row;
			}
		}
	}
}
