/*
 * Fetches configs on a background task and merges them on the main thread into an in-memory table,
 * which Get consults before the fallback. Load starts the download and returns a future; a
 * per-frame poll through Timer.Run waits for the task, stores the results and completes the
 * future. Call Get only after that future completes to see downloaded values. GetScriptableObject
 * always comes from the fallback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DraneTro.Async;
using DraneTro.Security.Crypt;
using OEPFramework;
using UnityEngine;

namespace DraneTro.Config.Web
{
    /// <summary>
    /// Downloads the named configs, XOR-encrypted, from <serverConfigUrl>/<application>/<build>/<key>.
    /// A config that can't be downloaded (no address set, server unreachable) is read from the
    /// bundled fallback.
    /// </summary>
    public class WebConfig : IConfig
    {
        /// <summary>
        /// Applies to each request made by the HttpClient in Download.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(3);

        private readonly string m_applicationName;
        private readonly string m_applicationBuild;
        private readonly string m_serverConfigUrl;
        private readonly XorCrypt m_crypt;
        private readonly IConfig m_fallback;
        private readonly Dictionary<string, string> m_loaded = new Dictionary<string, string>();

        public WebConfig(string applicationName, string applicationBuild, string serverVersionUrl, string serverConfigUrl, XorCrypt crypt, IConfig fallback)
        {
            m_applicationName = applicationName;
            m_applicationBuild = applicationBuild;
            m_serverConfigUrl = serverConfigUrl;
            m_crypt = crypt;
            m_fallback = fallback;
        }

        public Future Load(string[] keys)
        {
            // With no server address nothing is downloaded, and Get answers from the fallback.
            if (string.IsNullOrEmpty(m_serverConfigUrl))
                return Future.Value();
            var completer = new Completer();
            var download = Task.Run(() => Download(keys));
            Action poll = null;
            // Runs on the main thread each frame until the task ends, so m_loaded is only written
            // there.
            poll = () =>
            {
                if (!download.IsCompleted)
                {
                    Timer.Run(poll);
                    return;
                }
                // A failed download still completes the future successfully. Because Download
                // throws on the first key that fails, none of that batch's keys are stored.
                if (download.Exception != null)
                    Debug.LogWarning("WebConfig: using bundled configs, " + download.Exception.GetBaseException().Message);
                else
                    foreach (var pair in download.Result)
                        m_loaded[pair.Key] = pair.Value;
                completer.Complete();
            };
            poll();
            return completer.future;
        }

        public string Get(string key)
        {
            string value;
            return m_loaded.TryGetValue(key, out value) ? value : m_fallback.Get(key);
        }

        public RawNode GetRawNode(string key)
        {
            return RawNode.Parse(Get(key));
        }

        public T GetScriptableObject<T>(string key) where T : ScriptableObject
        {
            return m_fallback.GetScriptableObject<T>(key);
        }

        private async Task<Dictionary<string, string>> Download(string[] keys)
        {
            var result = new Dictionary<string, string>();
            using (var client = new HttpClient { Timeout = Timeout })
            {
                foreach (var key in keys)
                {
                    // For application "Game", build "1.2" and key "levels", this builds
                    // <server>/Game/1.2/levels. A trailing slash on the server address is dropped,
                    // and a null name or build gives an empty segment.
                    var url = m_serverConfigUrl.TrimEnd('/') + "/" + Uri.EscapeDataString(m_applicationName ?? "") + "/" +
                              Uri.EscapeDataString(m_applicationBuild ?? "") + "/" + Uri.EscapeDataString(key);
                    var data = await client.GetByteArrayAsync(url);
                    result[key] = Encoding.UTF8.GetString(m_crypt.Decrypt(data));
                }
            }
            return result;
        }
    }
}
