using System;
using System.Runtime.InteropServices;

namespace DorbeVex.Api
{
    /// <summary>
    /// COM entry point for the shell right-click protect command. The GUID and the signature are
    /// what registered callers bind to. The method returns void, so any outcome reaches the user
    /// through dialogs, not through a result.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("571705b2-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    public interface IRightClickProtect
    {
        /// <summary>
        /// Adds files or folders for protection
        /// </summary>
        /// <param name="pathList">List of pathes</param>
        void Protect(String[] pathList);
    }
}
