/*
 * XORs each byte with the UTF-8 bytes of the key, repeating the key along the data; since XOR
 * undoes itself, Decrypt just runs Encrypt again.
 */
using System.Text;

namespace DraneTro.Security.Crypt
{
    public class XorCrypt : ICrypt
    {
        private readonly byte[] m_key;

        public XorCrypt(string key)
        {
            m_key = Encoding.UTF8.GetBytes(key ?? "");
        }

        public byte[] Encrypt(byte[] data)
        {
            // The output is a new array of the input's length, and the input array is left
            // unchanged.
            var result = new byte[data.Length];
            for (var i = 0; i < data.Length; i++)
                result[i] = m_key.Length == 0 ? data[i] : (byte)(data[i] ^ m_key[i % m_key.Length]);
            return result;
        }

        public byte[] Decrypt(byte[] data)
        {
            return Encrypt(data);
        }
    }
}
