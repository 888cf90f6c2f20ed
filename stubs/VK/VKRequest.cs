// Stand-in for the VK SDK's API request: answered from VKGraph on a later frame.
using System;

namespace VK.Sdk
{
    public class VKRequest
    {
        private readonly Func<string> m_answer;
        private Action<string> m_onComplete;
        private Action<VKError> m_onError;

        internal VKRequest(Func<string> answer)
        {
            m_answer = answer;
        }

        public VKRequest SetAttempts(int attempts) => this;
        public VKRequest SetPreferredLang(string lang) => this;
        public VKRequest SetShouldInterruptUI(bool interrupt) => this;
        public VKRequest OnAttempt(Action<int, int> handler) => this;

        public VKRequest OnComplete(Action<string> handler)
        {
            m_onComplete = handler;
            return this;
        }

        public VKRequest OnError(Action<VKError> handler)
        {
            m_onError = handler;
            return this;
        }

        public void Execute()
        {
            VKRunner.Post(() =>
            {
                var response = VKSdk.IsLoggedIn() ? m_answer() : "errorCode=5&errorMessage=User authorization failed";
                if (!response.StartsWith("errorCode="))
                    m_onComplete?.Invoke(response);
                else
                    m_onError?.Invoke(new VKError(response));
            });
        }
    }
}
