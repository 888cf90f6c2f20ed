/*
 * A pair of byte-array transforms; JsonFileStorage encrypts the whole file on Save and decrypts it
 * on load.
 */
namespace DraneTro.Security.Crypt
{
    public interface ICrypt
    {
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
