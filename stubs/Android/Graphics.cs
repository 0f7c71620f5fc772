// Stand-in of Xamarin.Android's Android.Graphics: colours, typefaces and drawables that keep what they were
// given (a drawable from an asset keeps its file name), with no rendering.
using System.IO;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;

		public Color(int argb)
		{
			this.argb = argb;
		}

		public Color(int r, int g, int b) : this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			argb = (a << 24) | (r << 16) | (g << 8) | b;
		}

		public int ToArgb() => argb;

		public static implicit operator int(Color color) => color.argb;

		public override string ToString() => "#" + argb.ToString("X8");

		public static Color Transparent => new Color(0);
		public static Color Black => new Color(0, 0, 0);
		public static Color White => new Color(255, 255, 255);
		public static Color Gray => new Color(128, 128, 128);
		public static Color DarkGray => new Color(169, 169, 169);
		public static Color Blue => new Color(0, 0, 255);
		public static Color Red => new Color(255, 0, 0);
		public static Color Green => new Color(0, 128, 0);
		public static Color Orange => new Color(255, 165, 0);
		public static Color Purple => new Color(128, 0, 128);
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2
	}

	public class Typeface : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The source name given to CreateFromStream.</summary>
		internal string Name;

		/// <summary>
		/// Ignores the stream, so the drawable only keeps srcName; Android's decodes an image from
		/// the stream and gives null when it can't.
		/// </summary>
		public static Drawable CreateFromStream(Stream stream, string srcName)
		{
			return new Drawable { Name = srcName };
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}

	public class GradientDrawable : Drawable
	{
		public GradientDrawable()
		{
		}

		public GradientDrawable(Orientation orientation, int[] colors)
		{
		}

		/// <summary>
		/// Empty here, so the colour is dropped, while Android's sets the fill colour.
		/// </summary>
		public void SetColor(int argb)
		{
		}

		public void SetStroke(int width, Color color)
		{
		}

		public void SetCornerRadius(float radius)
		{
		}

		public enum Orientation
		{
			RightLeft = 2
		}
	}
}
