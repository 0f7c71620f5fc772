/*
 * Checks the info page: its texts, a notice toast that shows on the first opening only, and an
 * email link that asks Yes or No before sending.
 */
using System;
using System.Linq;
using StandIn;
using Xunit;

namespace ParksSeasons.Tests
{
	public class InfoPageTests : DeviceTest
	{
		[Fact]
		public void ShowsItsTextsAndTheNoticeOnlyOnce()
		{
			Launch();
			TapOn("\"Info\"");
			var screen = Device.Screen();
			Assert.Contains("(C) 2011-" + DateTime.Now.Year + " Jordan Vale, v.1.0", screen);
			Assert.Contains("Level Credits", screen);
			Assert.StartsWith("toast (long): Please note:", Device.Log.Single(line => line.StartsWith("toast")));
			Device.Back();
			Device.Log.Clear();
			TapOn("\"Info\"");
			Assert.DoesNotContain(Device.Log, line => line.StartsWith("toast"));
		}

		[Fact]
		public void EmailAddressAsksBeforeSending()
		{
			Launch();
			TapOn("\"Info\"");
			TapOn("support@puzzlestudio.example");
			// Answering No sends nothing; only Yes sends an outside intent carrying the address
			// and the subject extras.
			TapOn("No");
			Assert.DoesNotContain(Device.Log, line => line.StartsWith("outside intent"));
			TapOn("support@puzzlestudio.example");
			TapOn("Yes");
			Assert.Contains("android.intent.extra.EMAIL=[support@puzzlestudio.example]", LastLog);
			Assert.Contains("android.intent.extra.SUBJECT=About Parks Seasons for Android", LastLog);
		}
	}
}
