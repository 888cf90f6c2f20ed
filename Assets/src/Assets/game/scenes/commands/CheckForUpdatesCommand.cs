using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.commands
{
    internal sealed class CheckForUpdatesCommand
    {
        private readonly string m_updateLink;

        public CheckForUpdatesCommand(string updateLink)
        {
            m_updateLink = updateLink;
        }

        /// <summary>
        /// With no update address nothing is checked. Otherwise a build older than the config's
        /// min_build asks the player to update and opens the address; startup goes on either way.
        /// </summary>
        public Future Execute()
        {
            if (string.IsNullOrEmpty(m_updateLink))
                return Future.Value();
            int build;
            int.TryParse(Locator.Resolve<AppSettings>().applicationBuild, out build);
            var minBuild = Locator.Resolve<IConfig>().GetRawNode(Defines.Config.Settings).GetInt("min_build", 0);
            if (build >= minBuild)
                return Future.Value();
            return Locator.Resolve<IAppRouter>().Alert(Localization.Localize("UPDATE_TITLE"), Localization.Localize("UPDATE_DESC"), false,
                Localization.Localize("UPDATE_OK")).Then(() => Application.OpenURL(m_updateLink));
        }
    }
}
