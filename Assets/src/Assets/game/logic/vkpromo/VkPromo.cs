/*
 * Runs a VK social promo: it logs the player in through the VK SDK, keeps login state and friend
 * counts in atoms, and drives a two-stage quest from a persisted friends-required number. The
 * constructor derives quest type, award readiness and award from that number, the login flag and
 * the app-friends count. It then initializes the SDK and hooks its login callbacks, which finish
 * the completer that Login leaves in m_login. The API wrappers turn VK requests into futures, and
 * GrabAward advances the quest.
 */
using System;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic.ads;
using Assets.game.model.vkpromo;
using Assets.game.model.shared.award;
using UnityEngine;
using VK.Sdk;
using VK.Sdk.Api.Model;

namespace Assets.game.logic.vkpromo
{
	public class VkPromo
	{
		private const int APP_ID = 1234567;

		/// <summary>
		/// Login applies until the first award is grabbed; after that the quest is InviteFriend
		/// while logged in and None while logged out.
		/// </summary>
		public enum QuestType
		{
			None,
			Login,
			InviteFriend,
		}

		private static readonly ILog m_log = LogManager.GetLogger (typeof(VkPromo));

		private readonly VkPromoDef m_def;
		private readonly IStorage m_storage = Locator.Resolve<IStorage> ();
		private readonly Ads m_ads = Locator.Resolve<Ads> ();
		/// <summary>
		/// Completer for the login in progress, or null when none is pending; concurrent Login
		/// calls share it.
		/// </summary>
		private DraneTro.Async.Completer m_login;

		private Atom<bool> m_loggedIn = Atom.Func (VKSdk.IsLoggedIn);
		private Atom<int> m_friendsRequired;
		private Atom<int> m_invitableFriendsCount = Atom.Value (0);
		/// <summary>
		/// Friends count from the last UpdateAppFriendsCount, compared against friendsRequired for
		/// the invite award.
		/// </summary>
		private Atom<int> m_appFriendsCount = Atom.Value (0);

		public VkPromo (VkPromoDef def)
		{
			m_def = def;

			// Persisted quest progress: -1 means the login award was never grabbed; otherwise it
			// is the app-friends count the next invite award needs.
			m_friendsRequired = AtomStorage.IntValue (m_storage, "vkpromo.fr", -1);

			// Derives the quest from stored progress: -1 gives Login even when logged out, while 3
			// gives InviteFriend if logged in and None otherwise.
			questType = Atom.Func (() => {
				if (friendsRequired.value == -1)
					return QuestType.Login;

				if (!loggedIn.value)
					return QuestType.None;

				return QuestType.InviteFriend;
			});

			// Never ready while logged out. A Login quest is ready as soon as the player is logged
			// in. An invite quest is ready once appFriendsCount reaches friendsRequired, for
			// example 3 friends against 3 required.
			awardReady = Atom.Func (() => {
				if (!loggedIn.value)
					return false;
				
				switch (questType.value) {
				case QuestType.None:
					return false;
				case QuestType.Login:
					return loggedIn.value;
				case QuestType.InviteFriend:
					return appFriendsCount.value >= friendsRequired.value;
				default:
					throw new ArgumentException ();
				}
			});

			questAward = Atom.Func (() => {
				switch (questType.value) {
				case QuestType.None:
					return null;
				case QuestType.Login:
					return m_def.loginAward;
				case QuestType.InviteFriend:
					return m_def.friendInviteAward;
				default:
					throw new ArgumentException ();
				}
			});

			// Initializes the SDK with the app id and an API version string, then routes login
			// results to the two handlers below.
			VKSdk.Initialize (APP_ID, "5.68");
			VKSdk.onLoginResult += OnAuthSuccess;
			VKSdk.onLoginError += OnAuthFail;

			UpdateLoggedInState ();
		}

		public IAtom<int> appFriendsCount {
			get {
				return m_appFriendsCount;
			}
		}

		public IAtom<int> invitableFriendsCount {
			get {
				return m_invitableFriendsCount;
			}
		}

		public IAtom<bool> loggedIn {
			get {
				return m_loggedIn;
			}
		}

		public IAtom<int> friendsRequired {
			get {
				return m_friendsRequired;
			}
		}

		/// <summary>
		/// Matches only the login award, so the friend-invite award gives false unless it equals
		/// the login award.
		/// </summary>
		public bool IsAward (AwardDef awardDef)
		{
			return (m_def.loginAward.Equals (awardDef));
		}

		public IAtom<QuestType> questType { get; private set;}
		public IAtom<bool> awardReady { get; private set; }
		public IAtom<AwardDef> questAward { get; private set; }

		public string GetToken ()
		{
			return VKSdk.GetAccessToken ();
		}

		/// <summary>
		/// Refreshes the login flag, then finishes the pending login through Timer.Run; clearing
		/// m_login lets the next Login start a fresh SDK login.
		/// </summary>
		private void OnAuthSuccess ()
		{
			UpdateLoggedInState ();
			DraneTro.Async.Timer.Run (() => {
				if (m_login != null)
					m_login.Complete ();
				m_login = null;
			});
		}

		/// <summary>
		/// Same as OnAuthSuccess, but fails the pending login with the SDK error wrapped in
		/// VKException.
		/// </summary>
		private void OnAuthFail (VKError error)
		{
			UpdateLoggedInState ();
			DraneTro.Async.Timer.Run (() => {
				if (m_login != null)
					m_login.CompleteException (new VKException (error));
				m_login = null;
			});
		}

		/// <summary>
		/// Throws InvalidOperationException when logged out; otherwise queries this app with up to
		/// five attempts and completes once m_appFriendsCount is written.
		/// </summary>
		public Future UpdateAppFriendsCount ()
		{
			return Future.Run (() => {
				if (!loggedIn.value)
					throw new InvalidOperationException ("UpdateAppFriendsCount unavailable: not loggedIn");

				var completer = new Completer ();
				VKApi.apps.get (APP_ID, "android", false, true, null, "nom")
				.SetAttempts (5)
				.OnComplete (responseString => {
					// parse response
					var response = UnityEngine.JsonUtility.FromJson<VKAppArrayResponse> (responseString);
					var friendsCount = 0;

					// The count is zero when the response has no items or the first item lists no
					// friends; otherwise it is the length of that item's friends array.
					if (response.response.count > 0 && response.response.items [0].friends != null)
						friendsCount = response.response.items [0].friends.Length;

					m_appFriendsCount.value = friendsCount;
					completer.Complete ();
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("GetAppFriendsCount attempt {0}/{1}", num, total);
				}).OnError (error => {
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

		public Future<VKUser[]> GetLeaderboard(bool global, string lang)
		{
			return Future.Run<VKUser[]> (() => {
				if (!loggedIn.value)
					throw new InvalidOperationException ("GetLeaderboard unavailable: not loggedIn");
				m_log.DebugFormat ("GetLeaderboard");
				var completer = new Completer<VKUser[]> ();
				VKApi.apps.getLeaderboard("score", global, true)
					.SetAttempts (5)
					.SetPreferredLang(lang)
					.OnComplete (responseString => {
					m_log.Debug(responseString);
					var response = UnityEngine.JsonUtility.FromJson<VKUserArrayResponse> (responseString);
					completer.Complete (response.response.items);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("GetLeaderboard attempt {0}/{1}", num, total);
				}).OnError (error => {
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

			public Future<VKUser[]> GetInvitableFriends (int page, int count, string lang)
		{
			return Future.Run<VKUser[]> (() => {
				if (!loggedIn.value)
					throw new InvalidOperationException ("GetInvitableFriends unavailable: not loggedIn");

				m_log.DebugFormat ("GetInvitableFriends: page={0}, count={1}", page, count);
				var completer = new Completer<VKUser[]> ();
				// The offset is page times count, so page 2 with count 20 asks for friends 40 to
				// 59; the response total is stored in m_invitableFriendsCount.
				VKApi.apps.getFriendsList(true, count, page * count, "invite", new string[] { "photo_50" })
					.SetAttempts (5)
					.SetPreferredLang(lang)
					.OnComplete (responseString => {
					// parse response
					var response = UnityEngine.JsonUtility.FromJson<VKUserArrayResponse> (responseString);
					m_invitableFriendsCount.value = response.response.count;
					completer.Complete (response.response.items);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("GetInvitableFriends attempt {0}/{1}", num, total);
				}).OnError (error => {
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

		/// <summary>
		/// Unlike the other requests, this one checks no login state and sets no attempt count; a
		/// member value of 1 resolves true, and any other value resolves false.
		/// </summary>
		public Future<bool> IsMemberGroup(int groupId, String userId)
		{
			return Future.Run<bool> (() => {
				var completer = new Completer<bool> ();
				VKApi.groups.isMember(groupId, userId).
				SetShouldInterruptUI (false).
				OnComplete (responseString => {
					var response = UnityEngine.JsonUtility.FromJson<VKGroupResponse> (responseString);
					completer.Complete (response.response.member == 1);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("IsMemberGroup attempt {0}/{1}", num, total);
				}).OnError (error => {
					m_log.ErrorFormat ("IsMemberGroupError: {0}", error);
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

		public Future<bool> JoinToGroup(int groupId)
		{
			return Future.Run<bool> (() => {
				var completer = new Completer<bool> ();
				// Logged-out callers get a failed future carrying a VKError built from error code
				// -101, instead of a thrown exception.
				if (!m_loggedIn.value)
				{
					completer.CompleteException (new VKException(new VKError ("errorCode="+(-101)+"&errorMessage=user don't login")));
					return completer.future;
				}
				VKApi.groups.join(groupId).
				SetShouldInterruptUI (false).
				OnComplete (responseString => {
					var response = UnityEngine.JsonUtility.FromJson<VKGroupJoinResponse> (responseString);
					completer.Complete (response.response == 1);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("JoinToGroup attempt {0}/{1}", num, total);
				}).OnError (error => {
					m_log.ErrorFormat ("JoinToGroupError: {0}", error);
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

		public Future<VKUser> GetUserInfo (string userId, string lang)
		{
			return Future.Run<VKUser> (() => {
				if (!loggedIn.value)
					throw new InvalidOperationException ("GetUserInfo unavailable: not logged in");

				var completer = new Completer<VKUser> ();
				VKApi.users.get(userId, new string[] { "photo_50" }, null).
				SetShouldInterruptUI (false).
				SetPreferredLang(lang).
				OnComplete (responseString => {
					var user = UnityEngine.JsonUtility.FromJson<VKUserResponse> (responseString).response [0];
					completer.Complete (user);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("GetUserInfo attempt {0}/{1}", num, total);
				}).OnError (error => {
					m_log.ErrorFormat ("GetUserInfoError: {0}", error);
					completer.CompleteException (new VKException (error));
				})
				.Execute ();
				return completer.future;
			});
		}

		/// <summary>
		/// Sends the request with UI interruption enabled; no completer is involved, so the future
		/// does not carry the request's outcome, and errors are only logged.
		/// </summary>
		public Future InviteFriend (string id, string text, string lang)
		{
			return Future.Run (() => {
				if (!loggedIn.value)
					throw new InvalidOperationException ("InviteFriend unavailable: not loggedIn");

				VKApi.apps.sendRequest(id, text, "friendinvite", null, "invite", false).
				SetPreferredLang(lang).
				SetShouldInterruptUI (true).
				OnComplete (responseString => {
					m_log.Debug(responseString);
				})
				.OnAttempt ((int num, int total) => {
					m_log.WarnFormat ("InviteFriend attempt {0}/{1}", num, total);
				}).OnError (error => {
					m_log.ErrorFormat ("InviteFriendError: {0}", error);
				})
				.Execute ();
			});
		}

		/// <summary>
		/// If already logged in, this resolves at once. Otherwise it hides the banner ad and starts
		/// an SDK login unless one is pending, returning the shared completer's future.
		/// </summary>
		public Future Login ()
		{
			return Future.Run (() => {
				if (VKSdk.IsLoggedIn ())
					return Future.Value ();
				
				m_ads.ForceHideBanner ();
				if(m_login == null){
				m_login = new Completer ();
				VKSdk.Login (VKSdk.Scopes);
				}
				return m_login.future;
			});
		}

		/// <summary>
		/// Does nothing when no session exists; otherwise logs out and refreshes the login flag.
		/// </summary>
		public Future Logout ()
		{
			return Future.Run (() => {
				if (!VKSdk.IsLoggedIn ())
					return;

				VKSdk.Logout ();
				UpdateLoggedInState ();
			});
		}

		/// <summary>
		/// The award is read before friendsRequired changes, because the write switches the quest.
		/// Going from -1 to friendsRequiredInitial turns Login into InviteFriend, and adding
		/// friendsRequiredStep raises the next target, for example 3 plus 2 gives 5.
		/// </summary>
		public Future<AwardDef> GrabAward ()
		{
			return Future.Run<AwardDef> (() => {
				if (!awardReady.value)
					throw new InvalidOperationException ("Award not ready");

				AwardDef award = questAward.value;
				switch (questType.value) {
				case QuestType.Login:
					m_friendsRequired.value = m_def.friendsRequiredInitial;
					break;
				case QuestType.InviteFriend:
					m_friendsRequired.value += m_def.friendsRequiredStep;
					break;
				}

				return award;
			});
		}

		private void UpdateLoggedInState ()
		{
			m_loggedIn.value = VKSdk.IsLoggedIn ();
		}
	}
}
