// Stand-in of Xamarin.Android's Android.Views and Android.Widget: views that keep their state and run their
// events as Android's do, with no rendering. StandIn.Device draws them as text and taps them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using StandIn;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Start = 8388611,
		End = 8388613
	}

	[Flags]
	public enum WindowManagerFlags
	{
		Fullscreen = 1024,
		KeepScreenOn = 128
	}

	public enum WindowFeatures
	{
		NoTitle = 1
	}

	public class WindowManagerLayoutParams : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; set; }
	}

	public class Window : Java.Lang.Object
	{
		public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
		{
			Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
		}

		public void ClearFlags(WindowManagerFlags flags) => SetFlags(0, flags);
	}

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public int Id { get; set; }

		public ViewGroup Parent { get; internal set; }

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public Drawable Background { get; set; }

		public event EventHandler Click;

		internal bool HasClick => Click != null;

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		/// <summary>
		/// Empty in this stub, so padding is not kept; Android's view stores it.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom)
		{
		}

		public virtual bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return HasClick;
		}

		public T FindViewById<T>(int id) where T : View
		{
			return Device.Tree(this).OfType<T>().FirstOrDefault(v => v.Id == id);
		}
	}

	public class ViewGroup : View
	{
		internal readonly List<View> Children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public View GetChildAt(int index) => Children[index];

		/// <summary>
		/// There is no check that the child already has a parent; Android throws an
		/// IllegalStateException in that case.
		/// </summary>
		public virtual void AddView(View child)
		{
			child.Parent = this;
			Children.Add(child);
		}

		/// <summary>
		/// Removed children keep their Parent here, while Android detaches them and clears it.
		/// </summary>
		public void RemoveAllViews()
		{
			Children.Clear();
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public int LeftMargin { get; set; }

			public int TopMargin { get; set; }

			public int RightMargin { get; set; }

			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}
}

namespace Android.Text.Util
{
	[Flags]
	public enum MatchOptions
	{
		EmailAddresses = 2
	}
}

namespace Android.Widget
{
	using Android.Text.Util;
	using Android.Views;

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast : Java.Lang.Object
	{
		string text;
		ToastLength duration;

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast { text = text, duration = duration };
		}

		/// <summary>
		/// Writes a log line through Device.Write instead of showing anything on a screen.
		/// </summary>
		public void Show()
		{
			Device.Write("toast" + (duration == ToastLength.Long ? " (long): " : ": ") + text);
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public Orientation Orientation { get; set; }

		/// <summary>
		/// Empty in this stub; Android's stores the gravity used to place the children.
		/// </summary>
		public void SetGravity(GravityFlags gravity)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public float Weight { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; set; } = "";

		public float TextSize { get; set; }

		public GravityFlags Gravity { get; set; }

		public MatchOptions AutoLinkMask { get; set; }

		public int CurrentTextColor { get; private set; }

		public void SetTextColor(Color color)
		{
			CurrentTextColor = color;
		}

		public void SetTypeface(Typeface tf, TypefaceStyle style)
		{
		}

		public void SetShadowLayer(float radius, float dx, float dy, Color color)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class CompoundButton : Button
	{
		bool isChecked;

		public CompoundButton(Context context) : base(context)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked != value)
				{
					isChecked = value;
					CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
				}
			}
		}

		public override bool PerformClick()
		{
			Checked = !Checked;
			return base.PerformClick();
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
		}

		public void SetScaleType(ScaleType scaleType)
		{
		}

		public sealed class ScaleType : Java.Lang.Object
		{
			public static readonly ScaleType FitCenter = new ScaleType();
		}
	}

	public class SeekBar : View
	{
		int progress;

		public SeekBar(Context context) : base(context)
		{
		}

		/// <summary>
		/// Lowering Max leaves a larger Progress as it is here, while Android clamps the progress
		/// to the new maximum.
		/// </summary>
		public int Max { get; set; } = 100;

		public int Progress
		{
			get => progress;
			set => SetProgress(value, false);
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		internal void SetProgress(int value, bool fromUser)
		{
			value = Math.Max(0, Math.Min(Max, value));
			if (progress != value)
			{
				progress = value;
				ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(fromUser));
			}
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(bool fromUser)
			{
				FromUser = fromUser;
			}

			public bool FromUser { get; }
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }

		public virtual int ViewTypeCount => 1;

		public virtual int GetItemViewType(int position) => 0;

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly IList<T> objects;

		/// <summary>
		/// resource and textViewResourceId are ignored, so GetView always fills a plain TextView,
		/// where Android inflates the given layout.
		/// </summary>
		public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects)
		{
			Context = context;
			this.objects = objects;
		}

		public Context Context { get; }

		public override int Count => objects.Count;

		public T GetItem(int position) => objects[position];

		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView as TextView ?? new TextView(Context);
			view.Text = GetItem(position)?.ToString();
			return view;
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		internal bool HasItemClick => ItemClick != null;

		/// <summary>
		/// view and id are dropped, so the event args carry only the position, unlike Android's,
		/// which also give the view and the id.
		/// </summary>
		public bool PerformItemClick(View view, int position, long id)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
			return HasItemClick;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(int position)
			{
				Position = position;
			}

			public int Position { get; }
		}
	}

	public class ListView : AdapterView
	{
		public ListView(Context context) : base(context)
		{
		}

		public BaseAdapter Adapter { get; set; }

		public Drawable Divider { get; set; }

		public int DividerHeight { get; set; }

		/// <summary>Asks the adapter for every row, handing back the view each row had before.</summary>
		internal void Layout()
		{
			int count = Adapter?.Count ?? 0;
			for (int i = 0; i < count; i++)
			{
				var row = Adapter.GetView(i, i < Children.Count ? Children[i] : null, this);
				row.Parent = this;
				if (i < Children.Count)
				{
					Children[i] = row;
				}
				else
				{
					Children.Add(row);
				}
			}
			Children.RemoveRange(count, Children.Count - count);
		}
	}
}
