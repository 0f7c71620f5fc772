/*
 * Holds the app's settings as static fields. AppInitializations reads them from one private
 * SharedPreferences file, SaveMainSettings writes them back, and the theme colours are derived
 * from LightTheme. Each field is stored under its own name, and each SolvedLevels entry under
 * "SolvedLevels" joined to its GameType name, so both methods must use the same keys. MainPage
 * calls AppInitializations in OnCreate before building its page. A changed field is kept across
 * restarts only once SaveMainSettings runs.
 */
using System;
using Android.Content;
using Android.Graphics;

namespace ParksSeasons
{
	internal static class AllColoursHelper
	{
		/// <summary>
		/// Reads through to AppDelegate, so it follows LightTheme each time it is read.
		/// </summary>
		internal static Color BackgroundBrush => AppDelegate.BackgroundBrush;

		internal static int[] DividerColors = { Color.DarkGray.ToArgb(), Color.Gray.ToArgb(), Color.DarkGray.ToArgb() };

		internal static string[] ParksThemeNames = { "Classic", "Garden", "Forest", "Seaside" };
	}

	/// <summary>
	/// App-wide settings, kept in SharedPreferences, and the colours that follow them.
	/// </summary>
	internal static class AppDelegate
	{
		const string SettingsName = "ParksSeasonsSettings";

		internal static bool UseGameServices;
		internal static bool LightTheme;
		internal static bool NoLockscreenTimeout;
		internal static bool InvertTapOrder;
		internal static bool HintsDisabled;
		internal static bool EmptySureFlowers;
		internal static bool IHateClassical;
		internal static bool ILikeFireworks;
		internal static bool AskedAboutMusic;
		internal static bool SingleSolutionAlertShown;
		internal static float Volume;
		internal static int ClickSound;
		internal static int CurrentParksTheme;
		internal static int AccentBrushIndex;

		/// <summary>
		/// The number of solved levels of each GameType, counted by the game board.
		/// </summary>
		internal static int[] SolvedLevels = new int[Enum.GetValues(typeof(GameType)).Length];

		/// <summary>
		/// The notes colours; AccentBrushIndex picks one.
		/// </summary>
		internal static Color[] accentBrushes = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple };

		/// <summary>
		/// White in the light theme and black otherwise; ForegroundBrush below takes the opposite
		/// colour.
		/// </summary>
		internal static Color BackgroundBrush => LightTheme ? Color.White : Color.Black;

		internal static Color ForegroundBrush => LightTheme ? Color.Black : Color.White;

		internal static Color SubtleBrush => LightTheme ? Color.DarkGray : Color.Gray;

		internal static void AppInitializations(Context context)
		{
			// The defaults below apply when a key has never been saved, as on first start: game
			// services and fireworks on, the other flags off, volume 0.5, click sound 1, theme and
			// accent index 0.
			var settings = context.GetSharedPreferences(SettingsName, FileCreationMode.Private);
			UseGameServices = settings.GetBoolean(nameof(UseGameServices), true);
			LightTheme = settings.GetBoolean(nameof(LightTheme), false);
			NoLockscreenTimeout = settings.GetBoolean(nameof(NoLockscreenTimeout), false);
			InvertTapOrder = settings.GetBoolean(nameof(InvertTapOrder), false);
			HintsDisabled = settings.GetBoolean(nameof(HintsDisabled), false);
			EmptySureFlowers = settings.GetBoolean(nameof(EmptySureFlowers), false);
			IHateClassical = settings.GetBoolean(nameof(IHateClassical), false);
			ILikeFireworks = settings.GetBoolean(nameof(ILikeFireworks), true);
			AskedAboutMusic = settings.GetBoolean(nameof(AskedAboutMusic), false);
			SingleSolutionAlertShown = settings.GetBoolean(nameof(SingleSolutionAlertShown), false);
			Volume = settings.GetFloat(nameof(Volume), 0.5f);
			ClickSound = settings.GetInt(nameof(ClickSound), 1);
			CurrentParksTheme = settings.GetInt(nameof(CurrentParksTheme), 0);
			AccentBrushIndex = settings.GetInt(nameof(AccentBrushIndex), 0);
			for (int i = 0; i < SolvedLevels.Length; i++)
			{
				// The key joins the field name and the enum name; for i = 3 the key is
				// "SolvedLevelsWinter". A level count with no stored key starts at 0.
				SolvedLevels[i] = settings.GetInt(nameof(SolvedLevels) + (GameType)i, 0);
			}

			// Runs after the settings are read on every call, and LoadImages empties ImageHelper's
			// cache before it reloads.
			SoundHelpers.PreloadSounds();
			ImageHelper.LoadImages(context);
		}

		internal static void SaveMainSettings(Context context)
		{
			// Every field goes into one editor and is stored together by Commit, which writes
			// synchronously. The keys must match those AppInitializations reads.
			var editor = context.GetSharedPreferences(SettingsName, FileCreationMode.Private).Edit();
			editor.PutBoolean(nameof(UseGameServices), UseGameServices);
			editor.PutBoolean(nameof(LightTheme), LightTheme);
			editor.PutBoolean(nameof(NoLockscreenTimeout), NoLockscreenTimeout);
			editor.PutBoolean(nameof(InvertTapOrder), InvertTapOrder);
			editor.PutBoolean(nameof(HintsDisabled), HintsDisabled);
			editor.PutBoolean(nameof(EmptySureFlowers), EmptySureFlowers);
			editor.PutBoolean(nameof(IHateClassical), IHateClassical);
			editor.PutBoolean(nameof(ILikeFireworks), ILikeFireworks);
			editor.PutBoolean(nameof(AskedAboutMusic), AskedAboutMusic);
			editor.PutBoolean(nameof(SingleSolutionAlertShown), SingleSolutionAlertShown);
			editor.PutFloat(nameof(Volume), Volume);
			editor.PutInt(nameof(ClickSound), ClickSound);
			editor.PutInt(nameof(CurrentParksTheme), CurrentParksTheme);
			editor.PutInt(nameof(AccentBrushIndex), AccentBrushIndex);
			for (int i = 0; i < SolvedLevels.Length; i++)
			{
				// Same key form as on load, for example "SolvedLevelsSpring" for index 0.
				editor.PutInt(nameof(SolvedLevels) + (GameType)i, SolvedLevels[i]);
			}
			editor.Commit();
		}
	}
}
