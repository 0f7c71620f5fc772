// The start: plays the host's part, the home screen that launches the app, and lets a person use the app from
// a terminal. dotnet run --project stubs/Launcher [-- ActivityName [--ei KEY INT] [--es KEY TEXT]]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using StandIn;

var app = Assembly.Load("ParksSeasons");
int shown = 0;

void Print()
{
	foreach (var line in Device.Log.Skip(shown))
	{
		Console.WriteLine("log: " + line);
	}
	shown = Device.Log.Count;
	Console.Write(Device.Screen());
}

Device.DataDir = Path.GetFullPath("device-data");
Device.Launch(app);
if (args.Length > 0)
{
	// Starts the named activity on top with its extras, as a link into the app would.
	var intent = new Intent(Application.Context, app.GetTypes().Single(t => t.Name == args[0]));
	for (int i = 1; i + 2 < args.Length; i += 3)
	{
		if (args[i] == "--ei")
		{
			intent.PutExtra(args[i + 1], int.Parse(args[i + 2]));
		}
		else
		{
			intent.PutExtra(args[i + 1], args[i + 2]);
		}
	}
	Application.Context.StartActivity(intent);
}
Print();

string command;
while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
{
	var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.FirstOrDefault())
		{
			case "tap":
				Device.Tap(int.Parse(words[1]));
				break;
			case "set":
				Device.Set(int.Parse(words[1]), int.Parse(words[2]));
				break;
			case "back":
				Device.Back();
				break;
			case "ok":
				Device.Answer(Result.Ok);
				break;
			case "cancel":
				Device.Answer(Result.Canceled);
				break;
			case "recreate":
				Device.Recreate();
				break;
			default:
				Console.WriteLine("commands: tap N, set N VALUE, back, ok, cancel, recreate, quit");
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
	Print();
}
Device.Quit();
Print();
