/*
 * Describes settings rows as data (SettingsItem) and builds their views. SettingsListViewBaseItem
 * lays out an icon, a title and a description. Each subclass adds one control on the right: a
 * CheckBox, a SeekBar, or a button that cycles through colours or texts, and raises its own event
 * when its value changes. Setup copies an item's texts, index and icon into a row, so a recycled
 * row can show another item.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace ParksSeasons
{
	internal class SettingsItem
	{
		/// <summary>
		/// The adapters use these values as view types, so they run from 0 without gaps.
		/// </summary>
		internal enum SettingType
		{
			Item,
			Separator,
			Checkbox,
			Slider,
			CycleColour,
			CycleText,
			SectionHeader
		}

		public string Title { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Copied into the row by Setup, so an event handler can tell which setting the row shows.
		/// </summary>
		public int Index { get; set; }

		public SettingType Type { get; set; }

		public string ImageFile { get; set; }
	}

	/// <summary>
	/// A settings row: its icon when it has one, its title and its description.
	/// </summary>
	class SettingsListViewBaseItem : LinearLayout
	{
		readonly ImageView icon;
		readonly TextView title, description;

		public SettingsListViewBaseItem(Context context) : base(context)
		{
			Orientation = Orientation.Horizontal;
			SetBackgroundColor(AppDelegate.BackgroundBrush);
			icon = new ImageView(context);
			icon.LayoutParameters = new LinearLayout.LayoutParams(SizeHelper.BigButtonSize, SizeHelper.BigButtonSize);
			AddView(icon);
			var texts = new LinearLayout(context);
			texts.Orientation = Orientation.Vertical;
			// Width 0 with weight 1 lets the texts take the space left between the icon and any
			// control a subclass adds.
			var textsLayout = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
			textsLayout.Weight = 1;
			texts.LayoutParameters = textsLayout;
			title = LabelHelper.CreateLabel(context, "", FontHelpers.MidFont18, GravityFlags.Start);
			texts.AddView(title);
			description = LabelHelper.CreateLabel(context, "", FontHelpers.SmallerFont12, GravityFlags.Start, AppDelegate.SubtleBrush);
			texts.AddView(description);
			AddView(texts);
		}

		public int Index { get; private set; }

		public void Setup(SettingsItem item)
		{
			Index = item.Index;
			title.Text = item.Title;
			description.Text = item.Description;
			// A null or empty ImageFile clears the icon, so a recycled row does not keep an old
			// one.
			icon.SetImageDrawable(string.IsNullOrEmpty(item.ImageFile) ? null : ImageHelper.LoadImage(Context, item.ImageFile));
		}
	}

	class SettingsListViewSeparatorItem : SettingsListViewBaseItem
	{
		public SettingsListViewSeparatorItem(Context context) : base(context)
		{
			// Drops the icon and texts built by the base constructor, leaving an empty strip
			// ValueOfHeight(20) high.
			RemoveAllViews();
			LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, SizeHelper.ValueOfHeight(20));
		}
	}

	/// <summary>
	/// A row with a CheckBox; CheckChanged is raised whenever Checked changes, by a tap or by code.
	/// </summary>
	class SettingsListViewCheckItem : SettingsListViewBaseItem
	{
		readonly CheckBox checkBox;

		public event EventHandler CheckChanged;

		public SettingsListViewCheckItem(Context context) : base(context)
		{
			checkBox = new CheckBox(context);
			// CheckedChange fires whenever the value actually changes, from code as well, so
			// setting Checked while binding a row also raises CheckChanged.
			checkBox.CheckedChange += (sender, e) => CheckChanged?.Invoke(this, EventArgs.Empty);
			AddView(checkBox);
		}

		public bool Checked
		{
			get { return checkBox.Checked; }
			set { checkBox.Checked = value; }
		}
	}

	class SettingsListViewHeaderItem : SettingsListViewBaseItem
	{
		public SettingsListViewHeaderItem(Context context) : base(context)
		{
			SetBackgroundColor(AppDelegate.SubtleBrush);
		}
	}

	/// <summary>
	/// A row with a SeekBar from 0 to 100; ValueChanged is raised when the user moves it.
	/// </summary>
	class SettingsListViewSliderItem : SettingsListViewBaseItem
	{
		readonly SeekBar seekBar;

		public event EventHandler ValueChanged;

		public SettingsListViewSliderItem(Context context) : base(context)
		{
			seekBar = new SeekBar(context);
			// The range runs from 0 to 100 and is read as a percentage.
			seekBar.Max = 100;
			seekBar.ProgressChanged += (sender, e) =>
			{
				// Only the user's moves raise ValueChanged, so setting PercentValue from code does
				// not.
				if (e.FromUser)
				{
					ValueChanged?.Invoke(this, EventArgs.Empty);
				}
			};
			AddView(seekBar);
		}

		public int PercentValue
		{
			get { return seekBar.Progress; }
			set { seekBar.Progress = value; }
		}
	}

	/// <summary>
	/// A row whose button shows the selected choice; a tap selects the next one, after the last the first, and
	/// raises ButtonClicked.
	/// </summary>
	abstract class SettingsListViewCycleItem : SettingsListViewBaseItem
	{
		protected readonly Button button;
		int selectedIndex;

		public event EventHandler ButtonClicked;

		protected SettingsListViewCycleItem(Context context) : base(context)
		{
			button = new Button(context);
			button.Click += (sender, e) =>
			{
				// Example: with 3 choices, index 2 goes to (2 + 1) % 3 = 0. The setter refreshes
				// the button before ButtonClicked runs. With a Count of 0, the remainder throws
				// DivideByZeroException.
				SelectedIndex = (SelectedIndex + 1) % Count;
				ButtonClicked?.Invoke(this, EventArgs.Empty);
			};
			AddView(button);
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			// There is no range check: Show indexes its array, so a value outside 0 to Count - 1
			// throws there.
			set { selectedIndex = value; Show(value); }
		}

		protected abstract int Count { get; }

		protected abstract void Show(int index);
	}

	class SettingsListViewCycleColourItem : SettingsListViewCycleItem
	{
		readonly Color[] colours;

		public SettingsListViewCycleColourItem(Context context, Color[] colours) : base(context)
		{
			this.colours = colours;
			// Paints the first colour at once, so colours must hold at least one entry.
			SelectedIndex = 0;
		}

		protected override int Count => colours.Length;

		protected override void Show(int index) => button.SetBackgroundColor(colours[index]);
	}

	class SettingsListViewCycleTextItem : SettingsListViewCycleItem
	{
		string[] texts;

		public SettingsListViewCycleTextItem(Context context, string[] texts, int id) : base(context)
		{
			// The id goes to the button, not to the row.
			button.Id = id;
			// Show reads texts, so Setup assigns texts before it sets SelectedIndex.
			Setup(texts, 0);
		}

		public void Setup(string[] texts, int selectedIndex)
		{
			this.texts = texts;
			SelectedIndex = selectedIndex;
		}

		protected override int Count => texts.Length;

		protected override void Show(int index) => button.Text = texts[index];
	}
}
