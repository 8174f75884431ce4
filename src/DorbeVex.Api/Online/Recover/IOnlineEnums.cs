using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online
{
    /// <summary>
    /// Value passed to the Finish event. Only Successfully is zero.
    /// </summary>
    [ComVisible(true)]
    public enum RecoverResult
    {
        Successfully = 0,

        Aborted = 1,

        FatalError = 2,
    }

    [ComVisible(true)]
    public enum RecoveryErrorType
    {
        /// <summary>
        /// General is zero, so an unset error type reads as General, not Unknown.
        /// </summary>
        General = 0,

        /// <summary>
        /// Error is not defined
        /// </summary>
        Unknown = 1,

        #region Errors in priority order asc
        /// <summary>
        /// Web service error
        /// </summary>
        WS = 2,

        /// <summary>
        /// Error while downloading an item
        /// </summary>
        Download = 3,

        /// <summary>
        /// Error was occurred during decryption of an item
        /// </summary>
        Decrypt = 4,

        /// <summary>
        /// Error while uncompressing an item
        /// </summary>
        Uncompress = 5,

        /// <summary>
        /// Second item was not processed because of base item's error
        /// </summary>
        Merging = 6,

        /// <summary>
        /// Clear folder error
        /// </summary>
        ClearFolder = 7,

        /// <summary>
        /// Replace file error
        /// </summary>
        ReplaceFile = 8,
        #endregion
    }

    /// <summary>
    /// Unknown is zero, so an unset item type reads as Unknown.
    /// </summary>
    [ComVisible(true)]
    public enum RecoveryItemType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// BaseLine
        /// </summary>
        BaseLine = 1,

        /// <summary>
        /// Increment
        /// </summary>
        Increment = 2,

        /// <summary>
        /// OneFile
        /// </summary>
        OneFile = 3,
    }

    /// <summary>
    /// Numbered independently of RecoveryErrorType. For example, DownloadItem is 1 here but
    /// Download is 3 there, so never cast between the two enums.
    /// </summary>
    [ComVisible(true)]
    public enum RecoveryProgressStep
    {
        WorkWS = 0,

        DownloadItem = 1,

        DecryptItem = 2,

        UncompressItem = 3,

        MergingBaseIncrementItem = 4,

        ReplaceItem = 5,
    }
}
