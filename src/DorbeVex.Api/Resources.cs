/*
 * Holds, as constants, the texts of the message boxes and menu entry that the API shows to the
 * user. Two of the texts carry a {0} placeholder that the caller fills through string.Format.
 */
namespace DorbeVex.Api
{
    /// <summary>
    /// The texts that the API shows to the user
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The text only makes sense once {0} is replaced by a name; its title is the next
        /// constant.
        /// </summary>
        public const string MB_RightClickProtect_NoAuthenticated_Content =
            "No account has logged in on this computer yet. Start {0} and log in before you protect files or folders.";

        public const string MB_RightClickProtect_NoAuthenticated_Title = "No account";

        public const string MB_SuccessfullyProtected = "The files and folders are protected and will be backed up online.";

        public const string MB_ErrorProtected = "The files and folders could not be protected.";

        public const string RightClickProtectMenuName = "Protect with {0}";
    }
}
