// Stand-in of the Grantland.Widget (autofit) library: fitting text to its view is rendering, so Create only
// hands back a helper for the view.
using Android.Widget;

namespace Grantland.Widget
{
	public class AutofitHelper
	{
		readonly TextView textView;

		AutofitHelper(TextView textView)
		{
			this.textView = textView;
		}

		public static AutofitHelper Create(TextView view)
		{
			return new AutofitHelper(view);
		}
	}
}
