/*
 * Answers recovery queries for the authenticated account from the version list cached by
 * RecoveryService, and restores chosen file versions to disk. Every query, and the recovery start,
 * first passes through CheckRecoveryData, which requires authentication and a finished refresh, so
 * RefreshRecoveryCache must have completed once before any data is returned. Queries filter the
 * cached RemoteFileVersion list by system, path and optional filter properties, and report through
 * ResultCode values and out arrays. RecoverFilesOrFolders resolves file IDs and folder contents to
 * versions, then hands them to Recover on a background thread, which downloads and writes each one
 * and reports its course through the item, progress, error and finish events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using DorbeVex.Client.Library.Core.Recovery;
using DorbeVex.Common.Remoting;

namespace DorbeVex.Api.Online.Recover
{
    public partial class OnlineRecoveryApi
    {
        #region Public Methods

        /// <summary>
        /// Only starts a refresh; the queries below keep returning
        /// RefreshRecoveryDataNeverSuccessfulFinished until the service reports RefreshFinished.
        /// </summary>
        public ResultCode RefreshRecoveryCache()
        {
            if (!Authentificated)
            {
                log.Info("RefreshRecoveryCache() = ResultCode.UserNotAuthenticated");
                return ResultCode.UserNotAuthenticated;
            }

            try
            {
                RecoveryService.Get(Account).StartRefresh();
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "RefreshRecoveryCache() = ResultCode.GeneralError");
                return ResultCode.UnexpectedError;
            }
        }

        public ResultCode GetSystems(out string[] systemsList)
        {
            systemsList = null;

            List<RemoteFileVersion> versions;
            var check = CheckRecoveryData("GetSystems(out string[] systemsList)", out versions);
            if (check != ResultCode.Success)
            {
                return check;
            }

            // Many versions share one system, so Distinct gives one entry per system; an empty
            // cache yields NoSystemsFound rather than an empty success.
            systemsList = versions.Select(version => version.System).Distinct().ToArray();
            return systemsList.Length == 0 ? ResultCode.NoSystemsFound : ResultCode.Success;
        }

        public ResultCode GetRecoveryItemsForSystem(string systemName, bool useFilter, out string[] recoveryItemList, OnlineRecoveryProperties properties)
        {
            recoveryItemList = null;

            List<RemoteFileVersion> versions;
            var check = CheckRecoveryData("GetRecoveryItemsForSystem(string systemName, bool useFilter, out string[] recoveryItemList)", out versions);
            if (check != ResultCode.Success)
            {
                return check;
            }

            try
            {
                var systemVersions = versions.Where(version => version.System == systemName).ToList();
                // An unknown system is told apart from a known one whose files all fail the
                // filter, which returns NoFilesFound below.
                if (systemVersions.Count == 0)
                {
                    log.Info("GetRecoveryItemsForSystem([{0}]) = ResultCode.SystemDoesNotExist", systemName);
                    return ResultCode.SystemDoesNotExist;
                }

                // With useFilter false MatchesFilter is never called, so properties may be null;
                // with it true, a null properties throws there and is caught as UnexpectedError.
                // Distinct folds all versions of one path into one entry.
                recoveryItemList = systemVersions
                    .Where(version => !useFilter || MatchesFilter(version, properties))
                    .Select(version => version.Path)
                    .Distinct()
                    .ToArray();

                return recoveryItemList.Length == 0 ? ResultCode.NoFilesFound : ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "GetRecoveryItemsForSystem(string systemName, bool useFilter, out string[] recoveryItemList) = ResultCode.GeneralError");
                return ResultCode.UnexpectedError;
            }
        }

        public ResultCode GetFileVersionInfo(string filePath, string systemName, out FileVersion[] fileVersions)
        {
            fileVersions = null;

            List<RemoteFileVersion> versions;
            var check = CheckRecoveryData("GetFileVersionInfo(string filePath, string systemName, out FileVersion[] fileVersions)", out versions);
            if (check != ResultCode.Success)
            {
                return check;
            }

            // System and path must both match exactly and case-sensitively; each matching version
            // becomes one FileVersion with its Id, date and size.
            fileVersions = versions
                .Where(version => version.System == systemName && version.Path == filePath)
                .Select(version => new FileVersion { FileVersionID = version.Id, VersionDate = version.Date, Size = version.Size })
                .ToArray();

            return fileVersions.Length == 0 ? ResultCode.NoFilesFound : ResultCode.Success;
        }

        /// <summary>
        /// Starts the recovery of the given file versions and of the newest version of each file under the given folders.
        /// Its course is told through the events.
        /// </summary>
        public ResultCode RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath, bool includeOriginalPath)
        {
            // Null lists count as empty, so a caller may pass only files or only folders.
            filesList = filesList ?? new RecoveryFileInfo[0];
            foldersList = foldersList ?? new string[0];

            List<RemoteFileVersion> versions;
            var check = CheckRecoveryData("RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath)", out versions);
            if (check != ResultCode.Success)
            {
                return check;
            }

            // Authentication and refresh are checked first, so an unauthenticated call with empty
            // lists reports UserNotAuthenticated, not InvalidInputParameters.
            if (filesList.Length + foldersList.Length == 0 || string.IsNullOrEmpty(recoveryPath))
            {
                log.Info("RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath) = ResultCode.InvalidInputParameters");
                return ResultCode.InvalidInputParameters;
            }

            try
            {
                // Each requested ID maps to its cached version or to null; one unknown ID rejects
                // the whole request before anything starts.
                var items = filesList.Select(file => versions.FirstOrDefault(version => version.Id == file.FileVersionID)).ToList();
                if (items.Contains(null))
                {
                    log.Info("RecoverFilesOrFolders: a file version does not exist = ResultCode.InvalidInputParameters");
                    return ResultCode.InvalidInputParameters;
                }

                foreach (var folder in foldersList)
                {
                    // Appending one separator keeps siblings out: C:\Data becomes C:\Data\, so
                    // C:\Data2\x.txt does not match; the test is case-sensitive.
                    var prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // Only the newest version of each file under the folder is taken: latest Date,
                    // with equal dates going to the highest Id. Items are not deduplicated, so a
                    // version also listed in filesList or under two folders is recovered more than
                    // once.
                    items.AddRange(versions
                        .Where(version => version.Path.StartsWith(prefix))
                        .GroupBy(version => version.Path)
                        .Select(file => file.OrderBy(version => version.Date).ThenBy(version => version.Id).Last()));
                }

                if (items.Count == 0)
                {
                    log.Info("RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath) = ResultCode.NoFilesFound");
                    return ResultCode.NoFilesFound;
                }

                // The call returns Success before any file is written; as a background thread, the
                // work stops if the process exits.
                var recoveryService = RecoveryService.Get(Account);
                new Thread(() => Recover(recoveryService, items, recoveryPath, includeOriginalPath)) { IsBackground = true }.Start();
                return ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex, "RecoverFilesOrFolders(RecoveryFileInfo[] filesList, string[] foldersList, string recoveryPath) = ResultCode.GeneralError");
                return ResultCode.UnexpectedError;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Success with the cached versions when the user is authenticated and a refresh has finished once
        /// </summary>
        private ResultCode CheckRecoveryData(string method, out List<RemoteFileVersion> versions)
        {
            versions = null;

            if (!Authentificated)
            {
                log.Info("{0} = ResultCode.UserNotAuthenticated", method);
                return ResultCode.UserNotAuthenticated;
            }

            var recoveryService = RecoveryService.Get(Account);
            // A started refresh is not enough; RefreshFinished must be true before any data is
            // handed out.
            if (!recoveryService.RefreshFinished)
            {
                log.Info("{0} = ResultCode.RefreshRecoveryDataNeverSuccessfulFinished", method);
                return ResultCode.RefreshRecoveryDataNeverSuccessfulFinished;
            }

            // Callers get the service's Versions list as it is and filter it themselves.
            versions = recoveryService.Versions;
            return ResultCode.Success;
        }

        private static bool MatchesFilter(RemoteFileVersion version, OnlineRecoveryProperties properties)
        {
            // SizeKB is widened to long before multiplying, so 10 KB gives 10240 bytes. Min keeps
            // sizes of at least 10240, Max keeps at most 10240, and Less keeps strictly below. Any
            // other Condition applies no size limit.
            var sizeBytes = properties.SizeKB * 1024L;
            switch (properties.Condition)
            {
                case "SearchOptionCondMin":
                    if (version.Size < sizeBytes) return false;
                    break;
                case "SearchOptionCondMax":
                    if (version.Size > sizeBytes) return false;
                    break;
                case "SearchOptionCondLess":
                    if (version.Size >= sizeBytes) return false;
                    break;
            }

            var fileName = Path.GetFileName(version.Path);
            // The value .* accepts every extension. Otherwise case is ignored, so .TXT passes for
            // .txt, and a file without an extension passes only for an empty Extension.
            if (properties.Extension != ".*" && !string.Equals(Path.GetExtension(fileName), properties.Extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Escaping then restoring wildcards turns rep*.?oc into ^rep.*\..oc$: * matches any
            // run and ? matches one character, while the dot stays literal. An empty template
            // skips the name test.
            var template = "^" + Regex.Escape(properties.FileNameTemplate).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            if (properties.FileNameTemplate != "" && !Regex.IsMatch(fileName, template, RegexOptions.IgnoreCase))
            {
                return false;
            }

            // A default BackupDate disables the date test; otherwise only the calendar day is
            // compared, so any time on that day matches.
            return properties.BackupDate == default(DateTime) || version.Date.Date == properties.BackupDate.Date;
        }

        private void Recover(RecoveryService recoveryService, List<RemoteFileVersion> items, string recoveryPath, bool includeOriginalPath)
        {
            // One failed item marks the whole run FatalError, but the loop still goes on with the
            // remaining items.
            var result = RecoverResult.Successfully;

            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // With includeOriginalPath the root is stripped and the rest kept, so
                // C:\Docs\a.txt under D:\R becomes D:\R\Docs\a.txt, else D:\R\a.txt. In the flat
                // case, same-named files overwrite each other, since WriteAllBytes replaces
                // existing files.
                var destination = Path.Combine(recoveryPath,
                    includeOriginalPath ? item.Path.Substring(Path.GetPathRoot(item.Path).Length) : Path.GetFileName(item.Path));
                var designationFolder = Path.GetDirectoryName(destination);
                var key = item.Id.ToString();
                // errorType follows the current stage, so OnRecoveryError can tell a failed
                // download from a failed folder creation or write.
                var errorType = RecoveryErrorType.Download;

                // Start passes the zero-based index i, while success passes i + 1 as the count
                // done; both pass the total.
                OnRecoveryItemStart(key, item.Path, item.Id, item.Size, designationFolder, i, items.Count);
                try
                {
                    var content = recoveryService.Download(item);
                    // Each file reports two progress steps, download then write, as 1 of 2 and 2
                    // of 2.
                    OnRecoveryProgress(RecoveryProgressStep.DownloadItem, RecoveryItemType.OneFile, content.Length, item.Size, 1, 2);

                    errorType = RecoveryErrorType.ReplaceFile;
                    Directory.CreateDirectory(designationFolder);
                    File.WriteAllBytes(destination, content);
                    OnRecoveryProgress(RecoveryProgressStep.ReplaceItem, RecoveryItemType.OneFile, content.Length, item.Size, 2, 2);

                    OnRecoveryItemSuccess(key, item.Path, item.Id, item.Size, designationFolder, i + 1, items.Count);
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Recovery of [{0}] to [{1}] failed", item.Path, destination);
                    OnRecoveryError(errorType, ex.Message);
                    result = RecoverResult.FatalError;
                }
            }

            // Raised once after all items, whatever their outcome.
            OnFinish(result);
        }

        #endregion
    }
}
