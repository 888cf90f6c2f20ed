/*
 * Shows a VK leaderboard as a single view built from reactive atoms. Two atoms hold the scene's
 * state: m_global picks the global or friends-only scope, and m_users caches the loaded user
 * models, with null meaning not loaded. Reading the user list while logged in with m_users null
 * starts LoadLeaderboard and stores an empty placeholder. The scope clicks set m_global and clear
 * m_users, so the next read loads the board for the new scope. VkPromo's login state drives both
 * the login prompt and whether the list fetches at all.
 */
using Assets.game.logic.vkpromo;
using Assets.game.scenes.helpers;
using Assets.game.views.vkPromo;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using System.Linq;
using UnityEngine;

namespace Assets.game.scenes.vkLeaderboard
{
    internal class VKLeaderboardScene : SingleViewScene<VKLeaderboardView, IVkLeaderboardModel>
    {
        private readonly VkPromo m_vkPromo = Locator.Resolve<VkPromo>();

        public VKLeaderboardScene()
        {
            // Field initializers have already run by this point, so m_global and m_users exist
            // when the model captures them.
            CreateView( Defines.UI.VkLeaderboard, CreateVkLeaderboardModel() );
        }

        protected override bool? backButtonVisible
        {
            get { return true; }
        }

        private IVkLeaderboardModel CreateVkLeaderboardModel()
        {
            // @global hands the same m_global atom to the view, so the scope clicks below and the
            // view share one value.
            return new VkLeaderboardModel
                   {
                       loginRequired = Atom.Func(() => !m_vkPromo.loggedIn.value),
                       @global = m_global,
                       userList = CreateUserListModel(),
                       onLoginClick = () => m_vkPromo.Login(),
                       onFriendsOnlyClick =
                       () =>
                       {
                           // The scope is set before the list is cleared, so any reload that
                           // follows reads the new scope.
                           m_global.value = false;
                           // Clearing the users forces the list atom to reload the board for the
                           // new scope.
                           m_users.value = null;
                       },
                       onGlobalClick =
                       () =>
                       {
                           // Works like the friends-only click. Clicking the scope that is already
                           // selected still clears the list and reloads it.
                           m_global.value = true;
                           m_users.value = null;
                       }
                   };
        }

        private IVKUserListModel CreateUserListModel()
        {
            return new VKUserListModel
                   {
                       users = Atom.Func( () =>
                                          {
                                              // The list is empty while logged out, and no request
                                              // is made.
                                              if (!m_vkPromo.loggedIn.value)
                                              {
                                                  return new IVKUserModel[0];
                                              }
                                              
                                              IVKUserModel[] users = m_users.value;
                                              if (users == null)
                                              {
                                                  // Loads once per cleared list. The empty-array
                                                  // placeholder stops repeat requests while the load
                                                  // is pending. This pass still returns null.
                                                  LoadLeaderboard();

                                                  m_users.value = new IVKUserModel[0];
                                              }
                                              return users;
                                          })
                   };
        }

        private void LoadLeaderboard()
        {
            // The scope is captured at request time so the callback can compare it with the scope
            // current when the board arrives.
            bool global = m_global.value;
            m_vkPromo.GetLeaderboard(global, Localization.currentLocale)
                .Then(users =>
                      {
                          // A board of the scope left since it was asked for is dropped.
                          if (global != m_global.value)
                          {
                              return;
                          }
                          // Reads the atom before assigning it, inside the async callback.
                          m_users.Get();
                          // The new models replace the empty placeholder and become what the users
                          // atom returns.
                          m_users.value = users.Select(u => CreateUserModel(u)).ToArray();
                      });
        }

        /// <summary>
        /// The key is "user" plus the id, so one id always yields the same key. The display name is
        /// localized once, when the model is made.
        /// </summary>
        private IVKUserModel CreateUserModel(VK.Sdk.Api.Model.VKUser user)
        {
            return new VKUserModel
                   {
                       key = "user" + user.id,
                       userName = Atom.Value(Localization.Localize( "VKPROMO_USERNAME", "first_name", user.first_name, "last_name", user.last_name)),
                       avatar = ImageLoader.Get( user.photo_50 )
                   };
        }
        
        /// <summary>
        /// Starts at true, so the board opens in global scope.
        /// </summary>
        private DraneTro.Async.Atom<bool> m_global = Atom.Value(true);
        
        /// <summary>
        /// Null means not loaded. An empty array means a load is pending or the board came back
        /// empty.
        /// </summary>
        private DraneTro.Async.Atom<IVKUserModel[]> m_users = Atom.Value<IVKUserModel[]>(null);
    }
}
