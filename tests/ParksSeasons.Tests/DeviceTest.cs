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

		/// <summary>The number of the view or dialog button that shows text, or of the nearest numbered view that holds it.</summary>
		protected static int Number(string text)
		{
			var lines = Device.Screen().Split('\n');
			int i = Array.FindIndex(lines, line => line.Contains(text));
			Assert.True(i >= 0, text + " is not on the screen:\n" + Device.Screen());
			var match = Regex.Match(lines[i], @"\[(\d+)\] [^\[]*" + Regex.Escape(text));
			for (int indent = lines[i].Length - lines[i].TrimStart().Length; !match.Success; i--)
			{
				int lineIndent = lines[i - 1].Length - lines[i - 1].TrimStart().Length;
				if (lineIndent < indent)
				{
					indent = lineIndent;
					match = Regex.Match(lines[i - 1], @"^ *\[(\d+)\]");
				}
			}
			return int.Parse(match.Groups[1].Value);
		}

		protected static void TapOn(string text) => Device.Tap(Number(text));

		protected static string LastLog => Device.Log.LastOrDefault();
	}
}
