// Stand-in for the VK SDK's error: "errorCode=..&errorMessage=.."; ToString gives the message.
namespace VK.Sdk
{
    public class VKError
    {
        private readonly string m_data;

        public VKError(string data)
        {
            m_data = data;
        }

        public override string ToString()
        {
            var i = m_data.IndexOf("errorMessage=");
            return i < 0 ? m_data : m_data.Substring(i + "errorMessage=".Length);
        }
    }
}
