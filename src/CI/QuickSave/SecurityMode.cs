/*
 * Lists the ways saved data can be protected: none, AES or Base64.
 */
namespace CI.QuickSave
{
    public enum SecurityMode
    {
        None,
        Aes,
        Base64
    }
}
