/*
 * Runs a VK promo screen: login and logout, the signed-in user's name and avatar, a quest message
 * and counter, an award grab, and a paged list of invitable friends with invite buttons. The view
 * model is made of atoms derived from VkPromo state and from three local atoms, m_userData,
 * m_friends and m_page, which act as lazy caches. Null means not fetched, and the first read while
 * logged in starts the fetch and stores a placeholder. Logout clears all three, so a later login
 * fetches again. Friend pages grow through onScrollToEnd and LoadPage, and the m_loading flag
 * keeps scrolling from starting a page while another is loading.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.server;
using Assets.game.logic.vkpromo;
using Assets.game.model.shared.award;
using Assets.game.scenes.helpers;
using Assets.game.views.vkPromo;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;
using VK.Sdk;
using VK.Sdk.Api.Model;

namespace Assets.game.scenes.vkPromo
{
    internal class VKPromoScene : SingleViewScene<VKPromoView, IVkPromoModel>
    {
        /// <summary>
        /// Used both as the request size in LoadPage and in the check in onScrollToEnd that decides
        /// whether another page exists.
        /// </summary>
        private const int FRIENDS_PER_PAGE = 50;

        /// <summary>
        /// m_account grants grabbed awards, m_vkPromo supplies all VK state and requests, and
        /// m_server links the VK token to the game account.
        /// </summary>
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly VkPromo m_vkPromo = Locator.Resolve<VkPromo>();
        private readonly IServer m_server = Locator.Resolve<IServer>();

        /// <summary>
        /// Set by LoadPage and cleared when its request completes. Only onScrollToEnd checks it, so
        /// the first-page load from the users atom starts without checking.
        /// </summary>
        private bool m_loading;

        /// <summary>
        /// Zero-based page of invitable friends, FRIENDS_PER_PAGE per page.
        /// </summary>
        private Atom<int> m_page = Atom.Value( 0 );

        /// <summary>
        /// Null means not loaded. The empty placeholder gives LoadPage an array to union new pages
        /// onto.
        /// </summary>
        private Atom<IVKUserModel[]> m_friends = Atom.Value<IVKUserModel[]>(null);

        /// <summary>
        /// Holds the signed-in VK user. Null means not requested, and a user whose first name is
        /// "..." means a request is pending.
        /// </summary>
        private Atom<VKUser> m_userData = Atom.Value<VKUser>(null);

        public VKPromoScene()
        {
            // Resets the user data atom created by the field initializer.
            m_userData = Atom.Value<VKUser>(null);

            // CreateViewModel runs after the reset above, so its atoms work with the freshly reset
            // m_userData.
            CreateView( Defines.UI.VkPromo, CreateViewModel() );

            // The account is linked only when both the SDK login and the server session exist.
            if (VKSdk.IsLoggedIn() && m_server.isAuthenticated)
            {
                // The SDK access token goes to the server. The call's result is not used here.
                m_server.LinkVK( VKSdk.GetAccessToken() );
            }
        }

        protected override bool? backButtonVisible
        {
            get { return true; }
        }

        private IVkPromoModel CreateViewModel()
        {
            // canGrab passes the promo's awardReady atom straight to the view instead of wrapping
            // it in a new atom.
            VkPromoModel viewModel = new VkPromoModel
                                     {
                                         loginRequired = Atom.Func( () => !m_vkPromo.loggedIn.value ),

                                         canGrab = m_vkPromo.awardReady,
                                         
                                         userName = Atom.Func( () =>
                                                               {
                                                                   // While logged out the name is empty and no user
                                                                   // request is made.
                                                                   if (!m_vkPromo.loggedIn.value)
                                                                   {
                                                                       return string.Empty;
                                                                   }
                                                                   
                                                                   VKUser user = m_userData.value;
                                                                   if (user == null)
                                                                   {
                                                                       // A "..." placeholder shows immediately and blocks
                                                                       // repeat info requests until the real user arrives.
                                                                       m_userData.value =
                                                                           user =
                                                                           new VKUser { first_name = "..." };
                                                                       // The request uses the SDK's current user id. When
                                                                       // it resolves, the loaded user replaces the
                                                                       // placeholder in m_userData.
                                                                       this.m_vkPromo.GetUserInfo(VKSdk.GetUserId(),
                                                                                            Localization.currentLocale)
                                                                           .Then( loadedUser => m_userData.value = loadedUser );
                                                                   }

                                                                   // With the placeholder, this shows its "..." first
                                                                   // name until the real user arrives.
                                                                   return string.Format( "{0} {1}", user.first_name,
                                                                                         user.last_name );
                                                               } ), 
                                                               
                                         userAvatar = Atom.Func( () =>
                                                                 {
                                                                     // Unlike userName, this neither checks login nor
                                                                     // starts a request. It shows an avatar only once
                                                                     // userName has stored a user in m_userData.
                                                                     VKUser user = m_userData.value;
                                                                     if (user == null)
                                                                     {
                                                                         return null;
                                                                     }

                                                                     // Reads the image atom's current value, so this atom
                                                                     // re-evaluates when the image loads.
                                                                     return ImageLoader.Get( user.photo_50 ).value;
                                                                 } ), 
                                                                 
                                         userList = CreateFriendsListModel(),

                                         questMessage = Atom.Func( () =>
                                                                    {
                                                                        // The award is only read in the Login and
                                                                        // InviteFriend branches.
                                                                        AwardDef award = m_vkPromo.questAward.value;
                                                                        // Any quest type not listed gives an empty message,
                                                                        // the same as None.
                                                                        switch (m_vkPromo.questType.value)
                                                                        {
                                                                            case VkPromo.QuestType.None:
                                                                                return string.Empty;
                                                                            case VkPromo.QuestType.Login:
                                                                                return
                                                                                    Localization.Localize(
                                                                                                          "VKPROMO_QUEST_LOGIN",
                                                                                                          "amount", award.amount );
                                                                            case VkPromo.QuestType.InviteFriend:
                                                                                return
                                                                                    Localization.Localize(
                                                                                                          "VKPROMO_QUEST_INVITEFRIEND",
                                                                                                          "amount", award.amount,
                                                                                                          "friends", m_vkPromo.friendsRequired.value );
                                                                            default:
                                                                                return string.Empty;
                                                                        }
                                                                    } ),
                                         
                                         questCounter = Atom.Func( () =>
                                                                    {
                                                                        // Only InviteFriend shows a counter. For example,
                                                                        // with 2 app friends and 5 required, the localized
                                                                        // text gets app_friends 2 and required_friends 5.
                                                                        switch (m_vkPromo.questType.value)
                                                                        {
                                                                            case VkPromo.QuestType.None:
                                                                            case VkPromo.QuestType.Login:
                                                                                return string.Empty;
                                                                            case VkPromo.QuestType.InviteFriend:
                                                                                return
                                                                                    Localization.Localize(
                                                                                                          "VKPROMO_FRIEND_COUNTER",
                                                                                                          "app_friends", m_vkPromo.appFriendsCount.value,
                                                                                                          "required_friends", m_vkPromo.friendsRequired.value );
                                                                            default:
                                                                                return string.Empty;
                                                                        }
                                                                    } ), 
                                         
                                         onLoginClick = () => m_vkPromo.Login(),
                                         
                                         onLogoutClick = () => m_vkPromo.Logout().Then( () =>
                                                                                         {
                                                                                             // The next account loads its own user, friends and pages.
                                                                                             m_userData.value = null;
                                                                                             m_friends.value = null;
                                                                                             // The reset runs only after Logout's future
                                                                                             // resolves. A page of 0 makes the next account's
                                                                                             // first LoadPage request page 0.
                                                                                             m_page.value = 0;
                                                                                         } ),
                                         
                                         onGrabClick =
                                         () =>
                                         Future.Value()
                                             .Then( () => m_vkPromo.GrabAward() )
                                             .Then( award => m_account.GrantAward( award ).Then( () => Future.Value( award ) ) )
                                             .Then(
                                                   award =>
                                                   {
                                                       // Reached after GrabAward resolves and the account
                                                       // has granted the award, which is carried along
                                                       // unchanged. The grab screen then opens with that
                                                       // award and a localized title.
                                                       string title = Localization.Localize( "YOUR_AWARD" );
                                                       return router.OpenGrab( title, award, true );
                                                   } ),
                                         
                                         onGroupVkClick = () => Application.OpenURL( "https://m.vk.com/vkgames" ),
                                         
                                         onGroupKnifeClick = () => Application.OpenURL( "https://community.example/group" )
                                     };

            return viewModel;
        }


        private IVKUserListModel CreateFriendsListModel()
        {
            return new VKUserListModel
                   {
                       users = Atom.Func( () =>
                                          {
                                              // While logged out the list is empty and m_friends
                                              // is left alone, so cached friends stay until logout
                                              // clears them.
                                              if (!m_vkPromo.loggedIn.value)
                                              {
                                                  return new IVKUserModel[0];
                                              }

                                              IVKUserModel[] friends = m_friends.value;
                                              // The first read while logged in refreshes the
                                              // friends count and loads page 0. The empty
                                              // placeholder keeps this from repeating.
                                              if (friends == null)
                                              {
                                                  // The app friends count is refreshed once per
                                                  // cleared list, together with the first page load.
                                                  m_vkPromo.UpdateAppFriendsCount();

                                                  LoadPage();

                                                  // LoadPage's callback unions its results onto
                                                  // m_friends.value, so a non-null array must be there
                                                  // by the time a page arrives.
                                                  m_friends.value = new IVKUserModel[0];
                                              }

                                              // On the pass that starts the load this returns the
                                              // null read above. Later reads get the placeholder
                                              // or the loaded friends.
                                              return friends;
                                          } ),

                       onScrollToEnd = () =>
                                       {
                                           if (!m_vkPromo.loggedIn.value)
                                           {
                                               return;
                                           }
                                           
                                           // Fetches another page only when none is loading and
                                           // the current page end fits within the invitable count.
                                           // Example: page 0 with 120 friends gives 50 <= 120, so
                                           // page 1 loads. Page 2 gives 150 > 120, so it stops.
                                           if (!m_loading &&
                                               ((m_page.value * FRIENDS_PER_PAGE) + FRIENDS_PER_PAGE) <=
                                               m_vkPromo.invitableFriendsCount.value)
                                           {
                                               // The page advances before LoadPage because LoadPage
                                               // reads m_page.value to choose which page to
                                               // request.
                                               m_page.value++;

                                               LoadPage();
                                           }
                                       }
                   };
        }

        private void LoadPage()
        {
            // The flag is raised before the request, so a scroll to the end during the load cannot
            // start a second page.
            m_loading = true;

            // New friends are unioned with the ones already loaded, so users seen again are not
            // duplicated, provided the models compare equal. The loading flag clears whether the
            // request succeeds or fails.
            m_vkPromo.GetInvitableFriends( m_page.value, FRIENDS_PER_PAGE,
                                           Localization.currentLocale )
                .Then( users => 
                             m_friends
                                .value =
                                     m_friends.value.Union( users.Select( o => CreateFriendModel( o ) ) )
                                         .ToArray() )
                .WhenComplete( () => m_loading = false );
        }

        /// <summary>
        /// Matches the leaderboard's user models in key, name and avatar, and adds an invite action
        /// for this friend's id.
        /// </summary>
        private IVKUserModel CreateFriendModel( VKUser user )
        {
            return new VKUserModel
                   {
                       key = "user" + user.id,
                       userName = Atom.Value( Localization.Localize( "VKPROMO_USERNAME", "first_name", user.first_name, "last_name",
                                                   user.last_name ) ),
                       avatar = ImageLoader.Get( user.photo_50 ),
                       onActionClick =
                           () =>
                           {
                               // The invite text is localized at click time, so it follows the
                               // locale current then. The invite's result is not used.
                               string text = Localization.Localize( "VKPROMO_INVITE_TEXT" );
                               m_vkPromo.InviteFriend( user.id, text, Localization.currentLocale );
                           }
                   };
        }
    }
}
