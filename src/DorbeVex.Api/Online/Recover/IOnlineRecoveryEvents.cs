using System.Runtime.InteropServices;

namespace DorbeVex.Api.Online.Recover
{
    /// <summary>
    /// Event source interface. It is IDispatch only, so clients receive the events by DispId, and
    /// the numbers 1 to 5 are the contract that must not be renumbered. Finish carries a
    /// RecoverResult, so it can also report Aborted or FatalError. itemProcessed and itemTotal
    /// count items, while byteProcessed and byteTotal count bytes.
    /// </summary>
    [GuidAttribute("571705f2-0509-11e0-b88e-001d60af2322")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOnlineRecoveryEvents
    {
        /// <summary>
        /// Event occured upon recovery error
        /// </summary>
        [DispId(1)]
        void RecoveryError(RecoveryErrorType errorType, string errorMessage);

        /// <summary>
        /// Event occured before recover item processing start
        /// </summary>
        [DispId(2)]
        void RecoveryItemStart(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal);

        /// <summary>
        /// Event occured after recover item processing success
        /// </summary>
        [DispId(3)]
        void RecoveryItemSuccess(string key, string fileName, int version, long size, string designationFolder, int itemProcessed, int itemTotal);

        /// <summary>
        /// Event occured during recovery process
        /// </summary>
        [DispId(4)]
        void RecoveryProgress(RecoveryProgressStep step, RecoveryItemType itemType, long byteProcessed, long byteTotal, int stepProcessed, int stepTotal);

        /// <summary>
        /// Event occured when recovery file operation is finished with success
        /// </summary>
        [DispId(5)]
        void Finish(RecoverResult result);
    }
}
