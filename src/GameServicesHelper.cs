using System;
using Android.App;
using Android.Content;
using Android.Gms.Games;
using Android.Views;

namespace ParksSeasons
{
	/// <summary>
	/// Signs the player in to the games service for an activity, and posts the solved levels as scores and
	/// achievement steps.
	/// </summary>
	class GameServicesHelper
	{
		const int SignInRequestCode = 9001;
		readonly Activity activity;
		readonly GamesClient client;
		bool signingIn;

		public event EventHandler OnSignedIn;
		public event EventHandler OnSignedOut;
		public event EventHandler OnSignInFailed;

		public GameServicesHelper(Activity activity, View view)
		{
			this.activity = activity;
			client = new GamesClient(activity);
		}

		public bool SignedOut => !client.IsSignedIn;

		/// <summary>
		/// Starts the service's sign-in screen, unless one is already waiting for its answer.
		/// </summary>
		public void SignIn()
		{
			if (!signingIn)
			{
				signingIn = true;
				activity.StartActivityForResult(client.GetSignInIntent(), SignInRequestCode);
			}
		}

		public void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if (requestCode != SignInRequestCode)
			{
				return;
			}
			signingIn = false;
			if (resultCode == Result.Ok)
			{
				OnSignedIn?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnSignInFailed?.Invoke(this, EventArgs.Empty);
			}
		}

		public void SignOut()
		{
			client.SignOut();
			OnSignedOut?.Invoke(this, EventArgs.Empty);
		}

		public void Disconnect()
		{
			client.Disconnect();
		}

		public void ShowAllLeaderBoardsIntent()
		{
			activity.StartActivity(client.GetAllLeaderboardsIntent());
		}

		public static void ShowAchievements(Activity activity)
		{
			activity.StartActivity(new GamesClient(activity).GetAchievementsIntent());
		}

		/// <summary>
		/// Posts each game's number of solved levels as its leaderboard score and its achievement's steps.
		/// </summary>
		public void Synchronize(Activity activity)
		{
			foreach (GameType gameType in Enum.GetValues(typeof(GameType)))
			{
				var name = GameTypeHelper.GetGameName(gameType, imageNames: true);
				client.SubmitScore("leaderboard_" + name, AppDelegate.SolvedLevels[(int)gameType]);
				client.SetSteps("achievement_" + name, AppDelegate.SolvedLevels[(int)gameType]);
			}
		}
	}
}
