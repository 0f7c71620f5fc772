// Stand-in of the games service (sign-in, leaderboards, achievements), a sign-in service that is not rebuilt:
// it keeps whether the player is signed in, signs in only through its sign-in screen answered Ok, and writes
// every call to StandIn.Device's log. Scores, steps and its screens need a signed-in player.
using System;
using Android.App;
using Android.Content;
using StandIn;

namespace Android.Gms.Games
{
	public class GamesClient : Java.Lang.Object
	{
		const string SignInAction = "games.intent.action.SIGN_IN";
		static bool signedIn;
		bool disconnected;

		public GamesClient(Context context)
		{
		}

		public bool IsSignedIn => signedIn;

		internal static void Reset() => signedIn = false;

		internal static void Answered(Intent screen, Result result)
		{
			if (screen.Action == SignInAction)
			{
				signedIn = result == Result.Ok;
				Device.Write("games: " + (signedIn ? "signed in" : "not signed in"));
			}
		}

		/// <summary>The service's sign-in screen, to be started for a result.</summary>
		public Intent GetSignInIntent()
		{
			Check(false);
			return new Intent(SignInAction);
		}

		public void SignOut()
		{
			Check(false);
			signedIn = false;
			Device.Write("games: signed out");
		}

		/// <summary>Ends this client's session; the player stays signed in to the service.</summary>
		public void Disconnect()
		{
			disconnected = true;
			Device.Write("games: disconnected");
		}

		public void SubmitScore(string leaderboardId, long score)
		{
			Check(true);
			Device.Write("games: score " + score + " on leaderboard " + leaderboardId);
		}

		public void SetSteps(string achievementId, int steps)
		{
			Check(true);
			Device.Write("games: " + steps + " steps of achievement " + achievementId);
		}

		public Intent GetAllLeaderboardsIntent()
		{
			Check(true);
			return new Intent("games.intent.action.SHOW_LEADERBOARDS");
		}

		public Intent GetAchievementsIntent()
		{
			Check(true);
			return new Intent("games.intent.action.SHOW_ACHIEVEMENTS");
		}

		void Check(bool needsPlayer)
		{
			if (disconnected)
			{
				throw new InvalidOperationException("The games client is disconnected");
			}
			if (needsPlayer && !signedIn)
			{
				throw new InvalidOperationException("Not signed in to the games service");
			}
		}
	}
}
