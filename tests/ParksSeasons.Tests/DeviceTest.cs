using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ParksSeasons.Tests
{
	/// <summary>
	/// Each test runs the app on the stand-in device with a fresh data folder.
	/// </summary>
	public abstract class DeviceTest
	{
		protected DeviceTest()
		{
			Device.DataDir = Path.Combine(Path.GetTempPath(), "parks-seasons-tests", Guid.NewGuid().ToString("N"));
		}

		protected static void Launch()
		{
			Device.Launch(typeof(MainPage).Assembly);
		}

		/// <summary>The number that the screen gives the view or dialog button showing text.</summary>
		protected static int Number(string text)
		{
			var match = Regex.Match(Device.Screen(), @"\[(\d+)\] [^\[\n]*" + Regex.Escape(text));
			Assert.True(match.Success, text + " is not on the screen:\n" + Device.Screen());
			return int.Parse(match.Groups[1].Value);
		}

		protected static void TapOn(string text) => Device.Tap(Number(text));

		protected static string LastLog => Device.Log.LastOrDefault();
	}
}
