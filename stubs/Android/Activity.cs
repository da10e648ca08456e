// Stand-in for the phone's Java activity. Ads, rate, share, more games, the leaderboard and exit
// print what the phone would do; answers come back as UnitySendMessage, delivered next frame.
// Billing answers unpaid: only a test's own call (PayNext) makes the next purchase answer paid.
// Facebook signs in from a local data file named by the setting FB_DATA: a first line
// "id,name" for the user, then "score,name,id" rows for friends.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Activity
	{
		internal static Activity current = new Activity ();
		internal static bool PayNext;
		bool signedIn;
		int published = -1;

		static void Send (string objectName, string method, string text)
		{
			World.phoneMessages.Enqueue (new[] { objectName, method, text });
		}

		static void Print (string text) { World.Phone (text); }

		public void StartAd (int pos) { Print ("show ad at " + pos); }
		public void EndAd () { Print ("close ad"); }
		public void StartRateDlg () { Print ("rate dialog"); }
		public void ShareApp () { Print ("share app"); }
		public void ShowLeader () { Print ("show leaderboard"); }
		public void submitscore (int score) { Print ("submit score " + score); }
		public void viewMoreGames () { Print ("more games"); }
		public void exit ()
		{
			Print ("exit");
			World.quit = true;
		}

		public bool isMusicOn () { return Environment.GetEnvironmentVariable ("MUSIC_OFF") != "1"; }

		public void doBilling (string id)
		{
			Print ("billing " + id);
			Send ("Billing", "Result" + id, PayNext ? "success" : "fail");
			PayNext = false;
		}

		public void GetLocalLan () { Send ("FbMan", "OnUserLocalLan", Environment.GetEnvironmentVariable ("NO_SOCIAL") == "1" ? "true" : "false"); }

		static string[] ReadUser (out List<string> rows)
		{
			rows = new List<string> ();
			string path = Environment.GetEnvironmentVariable ("FB_DATA");
			if (string.IsNullOrEmpty (path) || !File.Exists (path)) {
				return null;
			}
			string[] lines = File.ReadAllLines (path);
			for (int i = 1; i < lines.Length; i++) {
				if (lines [i].Trim ().Length > 0) {
					rows.Add (lines [i].Trim ());
				}
			}
			string[] user = lines.Length > 0 ? lines [0].Split (',') : new string[0];
			return user.Length == 2 && user [0].Trim ().Length > 0 ? new[] { user [0].Trim (), user [1].Trim () } : null;
		}

		public void StartFacebookLogin ()
		{
			List<string> rows;
			signedIn = ReadUser (out rows) != null;
			Send ("FbMan", "OnLogin", signedIn ? "true" : "false");
		}

		public void FbisOpen () { Send ("FbMan", "OnSureOpenSession", signedIn ? "true" : "false"); }

		public void FbUserData ()
		{
			List<string> rows;
			string[] user = ReadUser (out rows);
			if (signedIn && user != null) {
				Send ("FbMan", "OnFbUserId", user [0]);
				Send ("FbMan", "OnFbUserName", user [1]);
			}
		}

		public void FbScores ()
		{
			List<string> rows;
			string[] user = ReadUser (out rows);
			if (!signedIn || user == null) {
				return;
			}
			if (published >= 0) {
				rows.Add (published + "," + user [1] + "," + user [0]);
			}
			Send ("FbMan", "OnGetScores", string.Join (",", rows));
		}

		// With the data file gone, as with the phone offline, a publish fails.
		public void FbPublishHightScore (int score)
		{
			List<string> rows;
			bool sent = signedIn && ReadUser (out rows) != null;
			Print ("facebook publish " + score + (sent ? "" : " failed"));
			if (sent) {
				published = score;
			}
			Send ("FbMan", "OnPublishResult", sent ? "true" : "false");
		}

		public void FbLogOut ()
		{
			signedIn = false;
			Print ("facebook log out");
			Send ("FbMan", "OnSureOpenSession", "false");
		}

		public void FbSendRequest () { Print ("facebook invite friends"); }
		public void FbFeedApp (int score) { Print ("facebook challenge with " + score); }
	}
}
