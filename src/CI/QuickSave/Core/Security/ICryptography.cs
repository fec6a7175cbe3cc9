/*
 * Declares string encryption and decryption, chosen by a security mode and a password.
 */
namespace CI.QuickSave.Core.Security 
{
    public interface ICryptography
    {
        string Encrypt(string value, SecurityMode securityMode, string password);
        string Decrypt(string value, SecurityMode securityMode, string password);
    }
}
