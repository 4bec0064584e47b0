/*
 * Runs a scan of iOS backups for the requested data types and reports what it finds through
 * events. StartScan records the scan in a manifest and builds one BackupScanProcess per backup
 * folder: a single folder, or every incremental backup of the device. A background task then fills
 * each process's results from saved encrypted files, from the retrieval library (whose ItemsFound
 * event appends items), from older backups and from the recovery library's deleted-item search. It
 * then copies photos, videos, profile pictures and message attachments out of the backups and
 * converts HEIC attachments. InitEndScan finishes by marking the scan processed and saving the
 * results. Init must run first, because every scan folder is derived from the user folder it
 * stores; pause and cancel are flags polled between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using ED.Shared.Data;
using ED.Shared.Data.Interfaces;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RecoveryLib.Data.Helpers;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.RecoveryLibWrapper;
using ZALNETRO.RecoveryLibWrapper.Interop;
using ZALNETRO.RecoveryLibWrapper.Recovery;
using ZALNETRO.RecoveryLibWrapper.Responses;
using ZALNETRO.RecoveryLibWrapper.Retrieval;
using ZALNETRO.RecoveryLibWrapper.Utils;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using ZALNETRO.Utils.DefferedEvent;
using ZALNETRO.Utils.HEIC;
using ZALNETRO.XMLConfigurator;
using Ninject.Extensions.Logging;


namespace ZALNETRO.Scanning
{
    public class Scanning : IScanning
    {
        #region Members

        /// <summary>
        /// Rebuilt by every StartScan and read by the ItemsFound handler, the post-processing steps
        /// and InitEndScan. Each entry is one backup folder with one result per requested scan
        /// type. It is null until the first StartScan.
        /// </summary>
        private List<BackupScanProcess> BackupScanProcesses;
		/// <summary>
		/// Set by PauseScan and cleared by ResumeScan. Every wait loop polls it every 200 ms: the
		/// async ones with Task.Delay and the synchronous media and conversion loops with
		/// Thread.Sleep.
		/// </summary>
		private bool _pause;		
		private readonly ILogger _logger;
		private readonly IConfigurationProvider _configurationProvider;
		private readonly IManifestProvider _manifestProvider;
		private readonly IRecoveryLibrary _recoveryLibrary;
		private readonly IRetrievalLibrary _retrievalLibrary;
		private readonly IRecoveryDataProvider _recoveryProvider;
		private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
		/// <summary>
		/// Set by Init. StartScan, WriteManifest and RefreshScanDescription derive the scan folder
		/// from it, so Init must come before any of them.
		/// </summary>
		private DirectoryInfo _userFolder;
		/// <summary>
		/// Replaced by each StartScan and read by every stage of the scan task and by the
		/// ItemsFound handler. CancelScan cancels it and ResetCancellationToken sets it to null.
		/// </summary>
		private CancellationTokenSource _scanCancellationTokenSource;
	    /// <summary>
	    /// Kept so that CancelScan can write the end-of-scan state of the latest scan started.
	    /// </summary>
	    private ScanDescription _scanDescription;

        #endregion
        #region Events

        public event EventHandler<ScanStatusChangedEventArgs> ScanStatusChanged;
        public event EventHandler<ItemsExtractedEventArgs> ItemsExtracted;
	    public event EventHandler<AttachmentRefreshedEventArgs> MessageAttachmentUpdated;
	    public event EventHandler<RefreshContactProfilePictureEventArgs> ContactProfilePictureUpdated;
        #endregion

        public Scanning(ILogger logger, IConfigurationProvider configurationProvider, IManifestProvider manifestProvider, IRetrievalLibrary retrievalLibrary, IRecoveryLibrary recoveryLibrary, IRecoveryDataProvider recoveryProvider, IMixPanelAnalyticsApi mixPanelAnalyticsApi)
        {
            _logger = logger;
	        _configurationProvider = configurationProvider;
	        _manifestProvider = manifestProvider;
			_recoveryLibrary = recoveryLibrary;
	        _retrievalLibrary = retrievalLibrary;
			_recoveryProvider = recoveryProvider;
	        _mixPanelAnalyticsApi = mixPanelAnalyticsApi;

	        // Only the query-failed event of the retrieval library is routed to analytics here.
	        _retrievalLibrary.RecoveryWrapperGetQueryFailed += RecoveryWrapperGetQueryFailed;
			// Items arrive from the retrieval library for a given backup scan id. They are
			// appended to the matching BackupScanProcess result for that scan type. They are
			// forwarded to the UI only when that result was marked SendToUI. A pause holds the
			// handler before the deferral is taken. Every exit after it, a cancellation (thrown into
			// the empty catch) included, completes the deferral.
			_retrievalLibrary.ItemsFound += async (s, e) =>
			{
				_logger.Info($"ItemsFound {e.Items.Count} items for {e.ScanType}, recovered {e.IsRecovered}");
				// An empty batch returns before the pause wait and before any deferral is taken.
				if (!e.Items.Any())
				{
					return;
				}
				
				while (_pause)
				{
					await Task.Delay(200);
				}

				var deferral = e.GetDeferral();

				try
				{
					if (_scanCancellationTokenSource.IsCancellationRequested)
					{
						_logger.Info($"Scan {e.ScanId} is going to be cancelled.");
						throw new TaskCanceledException();
					}

					var newListOfBasicData = new List<BasicData>();
					e.Items.ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

					// A batch whose scan id matches no process built by the latest StartScan is
					// dropped. Before any StartScan the list is null, and the resulting exception
					// lands in the catch.
					var backupScanProcess = BackupScanProcesses.FirstOrDefault(x => x.ScanId == e.ScanId);

					var currentBasicScanItemsToOverride = backupScanProcess?.ScanResults;

					if (currentBasicScanItemsToOverride == null)
					{
						return;
					}

					// First throws when the process has no result for this scan type. That
					// exception also ends in the catch, and the batch is dropped.
					var scanResultToOverride = currentBasicScanItemsToOverride.First(x => x.ScanType == e.ScanType);
					scanResultToOverride.Items.AddRange(newListOfBasicData);

					// StartScan sets SendToUI only on the first-ordered backup that holds the
					// type's database. Items that arrive for other backups are stored but not
					// raised here.
					if (scanResultToOverride.SendToUI && ItemsExtracted != null)
					{
						await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(e.ScanId, e.IsRecovered, e.ScanType, newListOfBasicData));
					}
				}
				catch { }
				finally
				{
					deferral.Complete();
				}
			};
		}

	    public void Init(DirectoryInfo userFolder)
	    {
		    _userFolder = userFolder;
	    }

		/// <summary>
		/// This attribute lets the catch below also see corrupted-state exceptions, such as access
		/// violations raised in the native Init, on the .NET Framework.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
	    [SecurityCritical]
	    private long InitLibrary(ref RecoveryParameters parameters)
	    {
		    // Returned only when the native call throws. The catch also sets _processInitFailed so
		    // that InitRecoveryLib can see the failure.
		    long nativeInitResult = -1;
			try
		    {
			    return ZALNETRO.RecoveryLibWrapper.Interop.Wrapper.Init(ref parameters);
		    }
		    catch (Exception accEx)
		    {
				_logger.ErrorException(accEx.Message, accEx);
				_processInitFailed = true;
		    }

		    return nativeInitResult;
	    }

	    /// <summary>
	    /// Cleared at the start of each InitRecoveryLib and set by InitLibrary's catch.
	    /// InitRecoveryLib throws if it is still set after Execute returns.
	    /// </summary>
	    private bool _processInitFailed;

		#region Methods

	    /// <summary>
	    /// Returns the scan id at once, because the scan runs in a task started here and never
	    /// awaited. The fields are set before the task starts, so the ItemsFound handler and
	    /// CancelScan see this scan's list and token source.
	    /// </summary>
	    public Guid StartScan(ScanDescription scanDescription, DirectoryInfo backupLocation, bool isIncrementalBackupActivated, bool searchForDeletedItems = true)
	    {
		    _scanDescription = scanDescription;
		    BackupScanProcesses = new List<BackupScanProcess>();

		    // Position given to each backup as it is built: 1 for a single folder, and 1, 2, 3 and
		    // so on in enumeration order for incremental backups.
		    var backupNumber = 1;
		    _scanCancellationTokenSource = new CancellationTokenSource();

		    // This catch sees only failures in starting the task. Exceptions inside the async
		    // body, including the TaskCanceledException thrown on cancel, end that task and are
		    // not logged here.
		    try {
			    Task.Factory.StartNew(async () =>
			    {
				    // A fresh token source is made by StartScan for every scan, so a cancel issued
				    // before the task starts is seen here.
				    if (_scanCancellationTokenSource.IsCancellationRequested)
				    {
					    _logger.Info("Startscan can not be started as the scan has been canceled or stopped");
					    throw new TaskCanceledException();
				    }

					// The same folder is used again by WriteManifest in InitEndScan. Writing the
					// manifest now records the scan before any data is retrieved.
					var scanFolder = FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId);

					_manifestProvider.WriteManifest(scanFolder, scanDescription);					

					_logger.Info("StartScan is about to start.");
				    _logger.Info("Scantype to retrieve & recover :");
				    scanDescription.ScanTypes.GetScanTypes()
					    .ToList()
					    .ForEach(at => _logger.Info(at.ToString()));

                    // One SerialThread serves every InitRecoveryLib call and the deleted-item
                    // search of this scan. It is destroyed only on the normal end of the task.
                    var lib = new SerialThread();
                    
                    // Its path is handed to InitRecoveryLib as the main root for the recovery log
                    // and the output. In the incremental branch it is replaced by the device
                    // backups root.
                    var enigmaTunesBackupFolder = new DirectoryInfo(scanDescription.BackupLocation);
                    if (scanDescription.BackupSource == BackupSource.FromDevice) {
                        // A device backup becomes a single process with every type's database flag
                        // set. As a result no type is borrowed from another backup, and every
                        // requested type is retrieved from this folder.
                        var backupScanProcess = new BackupScanProcess(scanDescription.ScanId, scanDescription.DeviceOsVersion, new DirectoryInfo(scanDescription.BackupLocation), scanFolder, scanDescription.ScanTypes, true, backupNumber);
                        backupScanProcess.ScanResults.ForEach(x => x.ScanTypeDatabaseInBackupPathDirectory = true);
                        BackupScanProcesses.Add(backupScanProcess);
                    } else if (scanDescription.BackupSource == BackupSource.FromApp) {

                        if (!isIncrementalBackupActivated) {
                            // A non-incremental app scan uses the backupLocation argument, not the
                            // description's BackupLocation, as its single folder.
                            var backupScanProcess = new BackupScanProcess(scanDescription.ScanId, scanDescription.DeviceOsVersion, backupLocation, scanFolder, scanDescription.ScanTypes, true, backupNumber);
                            backupScanProcess.ScanResults.ForEach(x => x.ScanTypeDatabaseInBackupPathDirectory = true);

                            BackupScanProcesses.Add(backupScanProcess);
                        } else {
                            // Every folder under the backups root whose path contains the device
                            // id is a candidate. The descending string order of the paths decides
                            // which folder gets position 1.
                            enigmaTunesBackupFolder = FolderUtils.GetEnigmaiTunesBackupsFolder();
                            var backupDirectories = Directory.EnumerateDirectories(enigmaTunesBackupFolder.FullName)
                                .Where(x => x.Contains(scanDescription.DeviceId))
                                .OrderByDescending(d => d);

                            foreach (var backupDir in backupDirectories) {
                                while (_pause) {
                                    await Task.Delay(200);
                                }

                                if (_scanCancellationTokenSource.IsCancellationRequested) {
                                    _logger.Info("Building scanning tasks for incrementals backups is going to be cancelled.");
                                    throw new TaskCanceledException();
                                }

                                // Missing or invalid folders are skipped without taking a position
                                // number.
                                if (!Directory.Exists(backupDir) || !FolderUtils.IsiTunesBackupFolderValid(backupDir)) {
                                    continue;
                                }

                                // The same equality with BackupLocation is passed below as the
                                // boolean argument, which is true for just that one folder.
                                var fullBackupDir = backupDir.Equals(scanDescription.BackupLocation) ? new DirectoryInfo(scanDescription.BackupLocation) : new DirectoryInfo(backupDir);

                                // Read from the backup's own Manifest.plist, at Lockdown then
                                // ProductVersion, as a string node. If the file, a key or the
                                // parse fails, the value stays null and the device's version is
                                // used in its place.
                                var iOSversion = (string)null;
                                try {
                                    var manifestPlistPath = Path.Combine(fullBackupDir.FullName, "Manifest.plist");

                                    var manifestBytes = File.ReadAllBytes(manifestPlistPath);
                                    using (var dict = (PlistDict)ZALNETRO.LibImobileDevice.Plist.PlistNode.ParseFromBinary(manifestBytes)) {
                                        PlistNode ldVersionNode;
                                        PlistDict lockdownDict;
                                        if ((lockdownDict = dict["Lockdown"] as PlistDict) != null && lockdownDict.TryGetValue("ProductVersion", out ldVersionNode)) {
                                            if (ldVersionNode.NodeType == PlistNodeType.String)
                                                iOSversion = (ldVersionNode as PlistValue).StringValue;
                                        }
                                    }
                                } catch (Exception ex) {
                                    this._logger.ErrorException($"Could not resolve backup ios version for {fullBackupDir}", ex);
                                }

                                // Each incremental backup gets a fresh id, so ItemsFound batches
                                // for it are matched to this process and not to the scan's own id.
                                var backupScanProcess = new BackupScanProcess(Guid.NewGuid(), iOSversion ?? scanDescription.DeviceOsVersion,
                                    fullBackupDir, scanFolder, scanDescription.ScanTypes, backupDir.Equals(scanDescription.BackupLocation), backupNumber);

                                // Called once per incremental folder, always with the scan's
                                // BackupLocation. A failure ends the whole task early, without
                                // InitEndScan.
                                try {
                                    InitRecoveryLib(scanDescription.BackupLocation, enigmaTunesBackupFolder.FullName, scanDescription, lib);
                                } catch (Exception initLibEx) {
                                    _logger.ErrorException("Recovery library failed to init.", initLibEx);
                                    return scanDescription.ScanId;
                                }

                                // For each type this checks whether the type's database file is in
                                // this folder, and whether a saved result can prefill the type.
                                foreach (var sc in scanDescription.ScanTypes.GetScanTypes()) {
                                    var scType = sc;
                                    var isScanTypeDatabaseInBackupPathDirectory = false;

                                    var query = RecoveryLibUtils.GetQueryForScanType(scType, iOSversion ?? scanDescription.DeviceOsVersion);

                                    // A type with no query ends the whole scan task early. No
                                    // further types or backups are built, and InitEndScan is
                                    // skipped.
                                    if (query == null) {
                                        return scanDescription.ScanId;
                                    }

                                    var objectArray = QueryData.Deserialize(query);

                                    // For Notes, any listed hashed file present in the backup
                                    // counts; for other types only the first query object is
                                    // checked. The folder layout comes from the major version, for
                                    // example 11 for version 11.4.
                                    if (scType == ScanType.Notes) {
                                        if(objectArray != null)
                                        { 
                                            foreach (var qdo in objectArray) {
                                                if (qdo != null && !string.IsNullOrEmpty(qdo.hashname)) {
                                                    var versionSha1Needed = new System.Version(iOSversion ?? scanDescription.DeviceOsVersion).Major;
                                                    var fullSha1Name = Path.Combine(fullBackupDir.FullName, BackupStructure.ResolveIOSBackupFolderStructure(versionSha1Needed, qdo.hashname));
                                                    isScanTypeDatabaseInBackupPathDirectory |= File.Exists(fullSha1Name);
                                                }
                                            }
                                        }
                                    } else {
                                        var o = objectArray.FirstOrDefault();

                                        if (o != null && !string.IsNullOrEmpty(o.hashname)) {
                                            var versionSha1Needed = new System.Version(iOSversion ?? scanDescription.DeviceOsVersion).Major;
                                            var fullSha1Name = Path.Combine(fullBackupDir.FullName, BackupStructure.ResolveIOSBackupFolderStructure(versionSha1Needed, o.hashname));
                                            isScanTypeDatabaseInBackupPathDirectory = File.Exists(fullSha1Name);
                                        }
                                    }

                                    // A saved file in the backup folder supplies the items. A
                                    // non-empty load marks the result, so both the retrieval step
                                    // and the deleted-item search skip this type for this backup.
                                    if (File.Exists(Path.Combine(fullBackupDir.FullName, _recoveryProvider.GetFileNameForScanType(scType)))) {
                                        var scanResult = GetSavedRetrievedResultFromBackupDir(new FileInfo(Path.Combine(fullBackupDir.FullName, _recoveryProvider.GetFileNameForScanType(scType))), scType);
                                        if (scanResult.Count > 0) {
                                            var backupptResult = backupScanProcess.ScanResults.First(x => x.ScanType == scType);
                                            backupptResult.Items = scanResult;
                                            backupptResult.ItemsHaveBeenLoadedWithContentOfDatFile = true;
                                        }
                                    }

                                    // Set last, so the database flag reflects the file check even
                                    // when saved items were loaded.
                                    backupScanProcess.ScanResults.First(x => x.ScanType == scType).ScanTypeDatabaseInBackupPathDirectory = isScanTypeDatabaseInBackupPathDirectory;
                                }

                                this.BackupScanProcesses.Add(backupScanProcess);
                                backupNumber++;
                            }

                        }
                    } else {
                        // Any source other than a device or an app backup ends the task with no
                        // processes built.
                        _logger.Info("The backup source specified for scanning is not implemented and/or not compatible!");
                        return scanDescription.ScanId;
                    }

                    while (_pause) {
					    await Task.Delay(200);
				    }

				    if (_scanCancellationTokenSource.IsCancellationRequested) {
					    _logger.Info("Building scanning tasks for incrementals backups is going to be cancelled.");
					    throw new TaskCanceledException();
				    }

			        // Initialised again with the scan's BackupLocation before retrieval starts. A
			        // failure ends the task.
			        try {
			            InitRecoveryLib(scanDescription.BackupLocation, enigmaTunesBackupFolder.FullName, scanDescription, lib);
			        } catch (Exception initLibEx) {
			            _logger.ErrorException("Recovery library failed to init.", initLibEx);
			            return scanDescription.ScanId;
			        }


			        // First requires one process built with the source flag set; if none exists it
			        // throws and the task ends faulted.
			        var sourceBackup = BackupScanProcesses.First(x => x.IsScanSourceReference);
				    var tasks = new List<Task>();
				    // Photo and Video are left out of retrieval and of the deleted-item search,
				    // and are handled later by copying media out of the backups. This query is
				    // lazy and is evaluated again each time it is enumerated.
				    var scanTypes = scanDescription.ScanTypes.GetScanTypes().Where(t => t != ScanType.Photo && t != ScanType.Video);

				    foreach (var scType in scanTypes)
				    {
						while (_pause)
						{
							await Task.Delay(200);
						}

						if (_scanCancellationTokenSource.IsCancellationRequested)
							throw new TaskCanceledException();

						// OrderBy on BackupPositionOrderedByDateDesc puts the lowest position
						// first. The first backup holding this type's database is the one whose
						// retrieved items the ItemsFound handler will raise.
						var currentBackup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == scType && z.ScanTypeDatabaseInBackupPathDirectory));

						if (currentBackup != null)
						{
							currentBackup.ScanResults.First(z => z.ScanType == scType).SendToUI = true;
						}


						// Items are borrowed only when the scan's own backup lacks this type's
						// database. With a device backup or a single app backup every flag is
						// true, so the loop always continues here.
						if (!sourceBackup.ScanResults.Any(y => y.ScanType == scType && !y.ScanTypeDatabaseInBackupPathDirectory))
						{
							continue;
						}

						// The donor is the first-ordered backup that already holds items of this
						// type. At this point those items can only have come from saved files.
						var olderBackup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == scType && z.Items.Any()));

						if (olderBackup == null)
						{
							continue;
						}

						var sourceScanResult = olderBackup.ScanResults.First(z => z.ScanType == scType);

						// Clones are appended to the source result and raised under the donor's
						// scan id, marked as not recovered.
						var newListOfBasicData = new List<BasicData>();
						sourceScanResult.Items.ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

						var currentBasicScanItemsToOverride = BackupScanProcesses.First(x => x.IsScanSourceReference).ScanResults;
						var scanResultToOverride = currentBasicScanItemsToOverride.First(x => x.ScanType == scType);
						scanResultToOverride.Items.AddRange(newListOfBasicData);

						if (ItemsExtracted != null)
						{
							await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(olderBackup.ScanId, false, scType, newListOfBasicData));
						}
					}
					
					foreach (var backup in BackupScanProcesses)
				    {
						while (_pause)
						{
							await Task.Delay(200);
						}

						if (_scanCancellationTokenSource.IsCancellationRequested)
							throw new TaskCanceledException();

						_logger.Info($"Building tasks for {backup.BackupPathLocation}");					    
					    // Collects as flags the types this backup must still retrieve, meaning the
					    // database is present and there are no items yet. For example, Contacts
					    // loaded from a saved file and Messages empty with its database present
					    // leave only Messages.
					    var notcompletedyet = (ScanType) 0;

					    foreach (var scanResult in backup.ScanResults)
					    {

						    if (scanResult.Items.Any())
						    {
							    _logger.Info($"Backup result has been loaded with {scanResult.Items.Count()} from previous backup result for scan type {scanResult.ScanType}");
						    }
						    else if(scanResult.ScanTypeDatabaseInBackupPathDirectory)
						    {
							    notcompletedyet |= scanResult.ScanType;
						    }
					    }

					    // WhatsApp attachments need the backup's file hash list. Manifest.db is
					    // tried first, and ManifestDecrypted.db only when the first gives nothing.
					    // The static helper holds this list until it is released after all
					    // retrieval tasks.
					    if (notcompletedyet.GetScanTypes().Any(x => x == ScanType.WhatsApp))
					    {
						    try
						    {
					            var manifestdb = ManifestDBUtils.GetHashFilesForScanType(Path.Combine(backup.BackupPathLocation.FullName, "Manifest.db"), ScanType.WhatsApp, backup.iOSversion);
					            if (manifestdb.Count == 0)
					            {
					                manifestdb = ManifestDBUtils.GetHashFilesForScanType(Path.Combine(backup.BackupPathLocation.FullName, "ManifestDecrypted.db"), ScanType.WhatsApp, backup.iOSversion);
					            }

						        MessageAttachementHelper.Init(backup.BackupPathLocation.FullName, manifestdb);
						    }
						    catch (Exception e)
						    {
							    _logger.ErrorException("Will not process attachments for whatsapp because processing manifest db has crashed or returned 0 item!", e);
						    }
					    }

					    if (notcompletedyet != 0)
					    {
						    // StartNew with an async lambda yields a Task of Task. Unwrap makes
						    // the listed task finish when retrieval finishes, not when the lambda
						    // first awaits.
						    tasks.Add(Task.Factory.StartNew(
							    async () =>
							    {
								    _logger.Info($"Processing retrieval from backup folder {backup.BackupPathLocation}");

								    // Builds a comma list starting from null. For example,
								    // Contacts and Messages give "Contacts,Messages," with a
								    // trailing comma.
								    var notCompleted = notcompletedyet.GetScanTypes().Aggregate((string) null,(current, scNotCompleted) => current + scNotCompleted + ",");

								    _logger.Info($"Processing retrieval for following scan types {notCompleted}");

								    try
								    {
								        while (_pause)
								        {
								            await Task.Delay(200);
								        }

								        if (_scanCancellationTokenSource.IsCancellationRequested)
								        {
								            _logger.Info("Retrieve data is going to be cancelled.");
								            return;
								        }

								        // Items arrive through the ItemsFound handler while this
								        // call runs. A non-null return is stored as the backup's
								        // Contacts result only when the backup has none, with
								        // SendToUI false, and the deleted-item search later passes
								        // it along.
								        var overwritCurrentDataResult = await _retrievalLibrary.GetAllData(backup.ScanId, backup.BackupPathLocation, backup.OutputDirectoryPath, notcompletedyet, backup.iOSversion, scanDescription.BackupSource, _scanCancellationTokenSource.Token);

								        if (overwritCurrentDataResult != null)
								        {
								            if (backup.ScanResults.All(x => x.ScanType != ScanType.Contacts))
								            {
								                backup.ScanResults.Add(new BackupScanProcessResult(){ Items = overwritCurrentDataResult,  ItemsHaveBeenLoadedWithContentOfDatFile = false, ScanTypeDatabaseInBackupPathDirectory = true, ScanType = ScanType.Contacts, SendToUI = false });
								            }
								        }
								    }
								    catch
								    {
								    }

								    _logger.Info("Retrieval done");
								}
						    ).Unwrap());
					    }
				    }

				    // Every task started when it was created; this waits for them two at a time.
				    // All of them must finish before the shared manifest data is released.
				    var chunkList = tasks.BreakIntoChunks(2);
				    foreach (var chunk in chunkList)
				    {
					    await Task.WhenAll(chunk.ToArray());
				    }

				    MessageAttachementHelper.ReleaseDataFromManifestDics();

				    // For each non-media type, the first-ordered backup whose result was not
				    // loaded from a saved file is searched for deleted records. Types served only
				    // from saved files are skipped.
				    if (searchForDeletedItems)
				    {
					    foreach (var scType in scanTypes)
					    {
						    var backupToRecover = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == scType && !z.ItemsHaveBeenLoadedWithContentOfDatFile));

						    if (backupToRecover == null)
						    {
							    continue;
						    }

						    try
						    {
							    // Initialised with the chosen backup's own folder, unlike the
							    // earlier calls, which used BackupLocation.
							    InitRecoveryLib(backupToRecover.BackupPathLocation.FullName, enigmaTunesBackupFolder.FullName, scanDescription, lib);
						    }
						    catch (Exception initLibEx)
						    {
							    _logger.ErrorException("Recovery library failed to init.", initLibEx);
							    return scanDescription.ScanId;
						    }

						    // Passes the source backup's id, the device's OS version rather than
						    // the backup's, the items already retrieved, and the Contacts result
						    // when there is one. A null return skips the type.
						    var deletedData = await _recoveryLibrary.GetAllData(sourceBackup.ScanId, scType, scanDescription.DeviceOsVersion, lib,
							    backupToRecover.ScanResults.First(x => x.ScanType == scType).Items,
							    backupToRecover.ScanResults.FirstOrDefault(x => x.ScanType == ScanType.Contacts)?.Items,
							    _scanCancellationTokenSource.Token);

						    if (deletedData == null)
						    {
							    continue;
						    }

						    _logger.Info($"Refreshing UI with {deletedData.Count} deleted data for scantype : {scType}");

						    var newListOfBasicData = new List<BasicData>();
						    deletedData?.ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

						    // The recovered clones join the chosen backup's result and are raised
						    // under that backup's id, with isRecovered true.
						    backupToRecover.ScanResults.First(x => x.ScanType == scType).Items.AddRange(newListOfBasicData);

						    while (_pause)
						    {
							    await Task.Delay(200);
						    }

						    if (_scanCancellationTokenSource.IsCancellationRequested)
							    throw new TaskCanceledException();

						    if (ItemsExtracted != null)
						    {
							    await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(backupToRecover.ScanId, true, scType, newListOfBasicData));
						    }

						    _logger.Info($"Refresh UI done for deleted data for scantype : {scType}");
					    }
				    }

				    //scan incrementals backups only if search for deleted items is activated
				    if (searchForDeletedItems && isIncrementalBackupActivated && BackupScanProcesses.Count >= 2)
				    {
					    foreach (var scType in scanDescription.ScanTypes.GetScanTypes())
					    {
						    while (_pause)
						    {
							    await Task.Delay(200);
						    }

						    if (_scanCancellationTokenSource.IsCancellationRequested)
						    {
							    _logger.Info("Extract delete data from older incrementals backups is going to be cancelled.");
							    throw new TaskCanceledException();
						    }

						    // The first-ordered backup with items is the target. Its list is
						    // non-empty, which keeps the Max below from throwing.
						    var srcBackup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == scType && z.Items.Any()));

						    if (srcBackup == null)
						    {
							    continue;
						    }

						    _logger.Info($"SourceBackup is {srcBackup.BackupPathLocation} for scantype {scType}");

						    var olderBackups = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcBackup.ScanId && s.ScanResults.Any(z => z.ScanType == scType && z.Items.Any()));

						    if (!olderBackups.Any())
						    {
							    continue;
						    }

						    var isExtractionDone = false;

						    foreach (var olderBackup in olderBackups)
						    {
							    _logger.Info($"Comparing Source backup {srcBackup.BackupPathLocation} against  {olderBackup.BackupPathLocation} for scantype {scType}");

							    //select only the differences between restored data and the previously refreshed data
							    var sourceData = olderBackup.ScanResults.First(z => z.ScanType == scType).Items;
							    var currentUpdatedData = srcBackup.ScanResults.First(z => z.ScanType == scType).Items;

							    var differences = sourceData.Except(currentUpdatedData, new BasicDataComparer()).ToList();

							    // Recomputed for each older backup from the growing target list,
							    // so ids do not repeat. With a maximum of 120, two new items get
							    // 121 and 122, and the next older backup starts from 123.
							    var sourceDataIdMax = currentUpdatedData.Max(x => x.Id);
							    var numberOfItemsFound = 0;
							    foreach (var item in differences)
							    {
								    item.IsRemoved = true;
								    // Items the comparer calls different but whose hash code
								    // matches a target item are flagged as removed but not added.
								    if (currentUpdatedData.Any(x => x.GetHashCode() == item.GetHashCode()))
								    {
									    continue;
								    }

								    numberOfItemsFound += 1;
								    item.Id = sourceDataIdMax + numberOfItemsFound;
								    isExtractionDone = true;
								    currentUpdatedData.Add(item);
							    }

							    _logger.Info($"Found deleted items for {scType}: {numberOfItemsFound}");
						    }

						    // Photo and Video are merged into the target list but not raised here;
						    // they reach the UI after the media copy below.
						    if (!isExtractionDone || scType == ScanType.Photo || scType == ScanType.Video)
						    {
							    continue;
						    }

						    while (_pause)
						    {
							    await Task.Delay(200);
						    }

						    if (_scanCancellationTokenSource.IsCancellationRequested)
							    throw new TaskCanceledException();

						    // Sends every item in the target list flagged IsRemoved, not only the
						    // items added in this pass.
						    var allUpdatedData = srcBackup.ScanResults.First(z => z.ScanType == scType).Items.Where(x => x.IsRemoved).ToList();
						    var newListOfBasicData = new List<BasicData>();
							allUpdatedData.ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

						    if (ItemsExtracted != null)
						    {
							    await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(srcBackup.ScanId, true, scType, newListOfBasicData));
						    }
					    }
				    }


				    // Types with no file post-processing are reported complete now. Messages,
				    // WhatsApp, Photo and Video report after their files are copied.
				    foreach (var scType in scanDescription.ScanTypes.GetScanTypes().Where(t => t != ScanType.Messages && t != ScanType.WhatsApp
				                                                                                && t != ScanType.Photo && t != ScanType.Video))
				    {
					    ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId, RecoveryProgress.Completed,
						    100, scType, DeviceOS.iOS, false));
				    }

				    if (scanDescription.ScanTypes.GetScanTypes().Any(x => x == ScanType.Photo))
				    {
                        // The source is the first-ordered backup with photos. The fallbacks are
                        // taken in the reverse order of position, highest position first.
                        DCIMHelper.CreatePhotoVideoFolder(scanFolder.FullName, ScanType.Photo);

                        var srcPhotosBackup =  BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == ScanType.Photo && z.Items.Any()));

					    if (srcPhotosBackup != null)
					    {
						    var olderPhotosBackups = BackupScanProcesses.OrderByDescending(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcPhotosBackup.ScanId && s.ScanResults.Any(z => z.ScanType == ScanType.Photo && z.Items.Any()));

						    // Runs synchronously and sets the paths on the source items. A cancel
						    // during it throws out of the scan task.
						    ProcessMedia(srcPhotosBackup, olderPhotosBackups, ScanType.Photo, scanFolder);

						    var newListOfBasicData = new List<BasicData>();

							//force refresh for UI as older DCIM pictures could have been added since the first database file detection
							srcPhotosBackup.ScanResults.First(x => x.ScanType == ScanType.Photo).Items.Cast<Photo>().Where(x => x.MediaDescription != null && x.MediaDescription.MediaHasBeenSuccessfulyExtractedFromBackup).ToList().ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

							if (ItemsExtracted != null)
							{
								await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(srcPhotosBackup.ScanId, false, ScanType.Photo, newListOfBasicData));
							}
					    }

					    // Reported complete even when no backup had any photos.
					    ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId, RecoveryProgress.Completed,
						    100, ScanType.Photo, DeviceOS.iOS, false));
					}

					if (scanDescription.ScanTypes.GetScanTypes().Any(x => x == ScanType.Video))
					{
                        DCIMHelper.CreatePhotoVideoFolder(scanFolder.FullName, ScanType.Video);

                        var srcVideosBackup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == ScanType.Video && z.Items.Any()));

						if (srcVideosBackup != null)
						{
							var olderVideosBackups = BackupScanProcesses.OrderByDescending(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcVideosBackup.ScanId && s.ScanResults.Any(z => z.ScanType == ScanType.Video && z.Items.Any()));

							ProcessMedia(srcVideosBackup, olderVideosBackups, ScanType.Video, scanFolder);

						    var newListOfBasicData = new List<BasicData>();

							//force refresh for UI as older DCIM pictures could have been added since the first database file detection
							srcVideosBackup.ScanResults.First(x => x.ScanType == ScanType.Video).Items.Cast<Video>().Where(x => x.MediaDescription != null && x.MediaDescription.MediaHasBeenSuccessfulyExtractedFromBackup).ToList().ForEach(x => newListOfBasicData.Add(x.DeepClone(x)));

							if (ItemsExtracted != null)
							{
								await ItemsExtracted.InvokeAsync(this, new ItemsExtractedEventArgs(srcVideosBackup.ScanId, false, ScanType.Video, newListOfBasicData));
							}
						}

					    ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId, RecoveryProgress.Completed,
						    100, ScanType.Video, DeviceOS.iOS, false));
					}

					if (scanDescription.ScanTypes.GetScanTypes().Any(x => x == ScanType.WhatsApp))
					{
					    // WhatsApp gets two passes over the same backups: profile pictures here,
					    // then message attachments in the next block.
					    ContactProfilePictureHelper.CreateWhatsAppContactProfilePicturesFolder(scanFolder.FullName);

					    var srcWhatsAppAttchBAckup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == ScanType.WhatsApp && z.Items.Any()));

						if (srcWhatsAppAttchBAckup != null)
						{
							var olderWhatsAppAttchBackups = BackupScanProcesses.OrderByDescending(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcWhatsAppAttchBAckup.ScanId && s.ScanResults.Any(z => z.ScanType == ScanType.WhatsApp && z.Items.Any()));

							ProcessContactProfilePhoto(srcWhatsAppAttchBAckup, olderWhatsAppAttchBackups, ScanType.WhatsApp, 
								scanFolder);

						    // Raises only the messages whose profile picture was copied.
						    ContactProfilePictureUpdated?.Invoke(this, new RefreshContactProfilePictureEventArgs(
						        ScanType.WhatsApp,
						        srcWhatsAppAttchBAckup.ScanResults.First(ds => ds.ScanType == ScanType.WhatsApp).Items
						            .Cast<WhatsappMessage>()
						            .Where(msg => msg.ProfileImageAttachmentDescription != null &&
						                        msg.ProfileImageAttachmentDescription
						                            .ProfilePictureHasBeenSuccessfulyExtractedFromBackup)
						            .Cast<BasicData>().ToList()
						    ));
						}
					}

					if (scanDescription.ScanTypes.GetScanTypes().Any(x => x == ScanType.WhatsApp))
					{
					    MessageAttachementHelper.CreateMessageAttachementsFolder(scanFolder.FullName, ScanType.WhatsApp);

                        var srcWhatsAppAttchBAckup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == ScanType.WhatsApp && z.Items.Any()));

						if (srcWhatsAppAttchBAckup != null)
						{
							var olderWhatsAppAttchBackups = BackupScanProcesses.OrderByDescending(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcWhatsAppAttchBAckup.ScanId && s.ScanResults.Any(z => z.ScanType == ScanType.WhatsApp && z.Items.Any()));

							ProcessAttachements(srcWhatsAppAttchBAckup, olderWhatsAppAttchBackups, ScanType.WhatsApp, 
								scanFolder);

						    MessageAttachmentUpdated?.Invoke(this,
						        new AttachmentRefreshedEventArgs(ScanType.WhatsApp,
						            AttachmentRefreshedEventArgs.ActionAttachmentEnum.Show,
						            srcWhatsAppAttchBAckup.ScanResults.First(x => x.ScanType == ScanType.WhatsApp)
						                .Items.Cast<WhatsappMessage>().Where(msg => msg.FirstAttachmentDescription != null 
																					&& msg.FirstAttachmentDescription.MediaHasBeenSuccessfulyExtractedFromBackup)
						                .OrderByDescending(x => x.DateStamp).Cast<BasicData>().ToList()));

						}

                        // One completion for WhatsApp, reported after both the profile-picture
                        // pass and the attachment pass.
                        ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId,
                                RecoveryProgress.Completed,
                                100, ScanType.WhatsApp, DeviceOS.iOS, false));

                    }

				    if (scanDescription.ScanTypes.GetScanTypes().Any(x => x == ScanType.Messages))
				    {

				        MessageAttachementHelper.CreateMessageAttachementsFolder(scanFolder.FullName, ScanType.Messages);

				        var srcMsgAttchBAckup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == ScanType.Messages && z.Items.Any()));

				        if (srcMsgAttchBAckup != null)
				        {
				            var olderMsgAttchBAckups = BackupScanProcesses.OrderByDescending(x => x.BackupPositionOrderedByDateDesc).Where(s => s.ScanId != srcMsgAttchBAckup.ScanId && s.ScanResults.Any(z => z.ScanType == ScanType.Messages && z.Items.Any()));

				            ProcessAttachements(srcMsgAttchBAckup, olderMsgAttchBAckups,ScanType.Messages, 
				                scanFolder);

				            MessageAttachmentUpdated?.Invoke(this,
				                new AttachmentRefreshedEventArgs(ScanType.Messages,
				                    AttachmentRefreshedEventArgs.ActionAttachmentEnum.Show,
				                    srcMsgAttchBAckup.ScanResults.First(x => x.ScanType == ScanType.Messages)
				                        .Items.Cast<Message>().Where(msg => msg.FirstAttachmentDescription != null
				                                                   && msg.FirstAttachmentDescription.MediaHasBeenSuccessfulyExtractedFromBackup)
				                        .OrderByDescending(x => x.DateStamp).Cast<BasicData>().ToList()));


                            // Collected from the source messages after their attachments were
                            // copied; IsHEIC is checked against the copied attachment's path.
                            var heicConvertProcessList = srcMsgAttchBAckup.ScanResults.First(x => x.ScanType == ScanType.Messages)
                                .Items.Cast<Message>().Where(msg => msg.FirstAttachment != null
                                                                   && HEicConverter.IsHEIC(msg.FirstAttachment.Path))
                                .ToList();

                            // Runs up to four conversions at once and blocks the scan task until
                            // all finish. Pause waits with Thread.Sleep because the body is
                            // synchronous, and a cancel returns from each iteration instead of
                            // throwing.
                            System.Threading.Tasks.Parallel.For(0, heicConvertProcessList.Count, new ParallelOptions { MaxDegreeOfParallelism = 4 }, (i) =>
                            {
                                while (_pause)
                                {
                                    Thread.Sleep(200);
                                }

                                if (_scanCancellationTokenSource.IsCancellationRequested)
                                {
                                    _logger.Info("Attahcment conversion HEIC -> JPG is going to be cancelled.");
                                    return;
                                }

                                try
                                {
                                    // The raised event carries a clone, while the stored message
                                    // is updated in place below.
                                    var msgToProcess = ((BasicData)heicConvertProcessList[i]).DeepClone(heicConvertProcessList[i]) as Message;

                                    _logger.Info($"Converting HEIC for sms attachment {msgToProcess.FirstAttachment.Path}");
                                    var jpgFilePath = ProcessHEICToJPGConversion(msgToProcess.FirstAttachment.Path);

                                    // ProcessHEICToJPGConversion returns the input path on any
                                    // failure. A changed path therefore means both the JPG and its
                                    // thumbnail were written.
                                    if (jpgFilePath != msgToProcess.FirstAttachment.Path)
                                    {
                                        _logger.Info("HEIC => JPG Conversion done!");
                                        _logger.Info($"Updating message id {msgToProcess.Id} with newly converted attachment : {jpgFilePath}");

                                        heicConvertProcessList[i].FirstAttachment.ThumbnailPath = msgToProcess.FirstAttachment.ThumbnailPath = jpgFilePath;

                                        MessageAttachmentUpdated?.Invoke(this,
                                            new AttachmentRefreshedEventArgs(ScanType.Messages,
                                                AttachmentRefreshedEventArgs.ActionAttachmentEnum.Refresh,
                                                new List<BasicData> { msgToProcess }));
                                    }
                                    else
                                    {
                                        _logger.Warn($"HEIC conversion failed for {msgToProcess.FirstAttachment.Path}");
                                    }
                                }
                                catch (Exception e)
                                {
                                    _logger.ErrorException("Exception occured in HEIC conversion function",e);
                                }    
                            });
                        }

				        // Reported even when no backup had any messages.
				        ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId,
				            RecoveryProgress.Completed,
				            100, ScanType.Messages, DeviceOS.iOS, false));
                    }

					// Reached only on the normal path; early returns and cancellations skip both
					// Destroy and InitEndScan.
					lib.Destroy();

					// Saves the results and raises Finished. CancelScan also calls it directly.
					await InitEndScan(scanDescription);

				    return scanDescription.ScanId;
			    });
		    }
		    catch (Exception ex)
		    {
			    _logger.ErrorException("An exception has been caught for scanning process ", ex);
		    }

		    return scanDescription.ScanId;
	    }

	    /// <summary>
	    /// Copies contact profile pictures for WhatsApp or Messages into the scan folder and
	    /// records the copied file on each message. It does nothing for other types, or when the
	    /// source version does not parse as a Version: for example 11 alone fails, while 11.4
	    /// passes.
	    /// </summary>
	    private void ProcessContactProfilePhoto(BackupScanProcess sourceBackup, IEnumerable<BackupScanProcess> otherBackups, ScanType scanType, DirectoryInfo openSavedScanDirectoryPath)
	    {
		    if (sourceBackup == null)
		    {
			    return;
		    }

		    switch (scanType)
		    {
			    case ScanType.WhatsApp:
			    case ScanType.Messages:
				    break;
			    default:
				    return;
		    }

		    var backupVersion = (Version) null;
		    if(!Version.TryParse(sourceBackup.iOSversion, out backupVersion))
		    {
			    return;
		    }

		    IEnumerable<IMessageDataType> messages = null;
		    switch (scanType)
		    {
			    case ScanType.Messages:
				    messages = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.Messages)
					    .Items
					    .Cast<IMessageDataType>().ToList();
				    break;
			    case ScanType.WhatsApp:
				    messages = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.WhatsApp).Items.Cast<IMessageDataType>().ToList();
				    break;
		    }

		    if (messages == null)
			    return;

		    // The cancel check throws before the try, so a cancel leaves this method and ends the
		    // scan task. Other failures are logged per message, and the loop goes on.
		    foreach (var dbEntryWithAttachmentDescription in messages)
		    {
			    while (_pause)
			    {
				    Thread.Sleep(200);
			    }

			    if (_scanCancellationTokenSource.IsCancellationRequested)
			    {
				    _logger.Info("Resolving contact profile attachments is going to be cancelled.");
				    throw new TaskCanceledException();
			    }

			    try
			    {
				    if (dbEntryWithAttachmentDescription.ProfileImageAttachmentDescription != null)
				    {
							var sha1ForWhatsappProfilePic = (string)null;

							// Each element pairs a hash name, the Key, with the value passed to
							// the helper as the extension. The first element that yields a file
							// wins and ends the search.
							foreach (var contactPictureElement in dbEntryWithAttachmentDescription.ProfileImageAttachmentDescription.ContactProfilePictureElements)
							{
								// Older backups are searched only when the file is absent from the
								// source backup, not when copying an existing file fails. The
								// folder layout uses the source backup's major version for every
								// backup.
								if (File.Exists(Path.Combine(sourceBackup.BackupPathLocation.FullName,
									BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
										contactPictureElement.Key))))
								{
									sha1ForWhatsappProfilePic = CopyPictureProfileToScanResult(sourceBackup.BackupPathLocation.FullName,
										openSavedScanDirectoryPath.FullName, scanType, sourceBackup.iOSversion, contactPictureElement.Key, contactPictureElement.Value);

								}
								else if (otherBackups.Any())
								{
									foreach (var olderBackup in otherBackups)
									{
										if (File.Exists(Path.Combine(olderBackup.BackupPathLocation.FullName,
											BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
												contactPictureElement.Key))))
										{
											sha1ForWhatsappProfilePic = CopyPictureProfileToScanResult(olderBackup.BackupPathLocation.FullName,
												openSavedScanDirectoryPath.FullName, scanType, sourceBackup.iOSversion, contactPictureElement.Key, contactPictureElement.Value);

										    if (sha1ForWhatsappProfilePic != null)
										    {
										       break; 
										    }
									    }
									}
								}

							    if (sha1ForWhatsappProfilePic != null)
							    {
								    break;
							    }
							}

					    // On success the message gets the helper's file name and the extracted
					    // flag that the ProfilePicture event filters on. Otherwise only a warning
					    // is logged.
					    if (sha1ForWhatsappProfilePic != null)
					    {
					        dbEntryWithAttachmentDescription.ProfileImage = sha1ForWhatsappProfilePic;
					        dbEntryWithAttachmentDescription.ProfileImageAttachmentDescription
					            .ProfilePictureHasBeenSuccessfulyExtractedFromBackup = true;
					    }
						else
					    {
						    _logger.Warn($"attachment for scan type {scanType}" + " failed to be handled: " + dbEntryWithAttachmentDescription.ProfileImageAttachmentDescription.Filename);
					    }

					    
				    }

			    }
			    catch (Exception e)
			    {
				    _logger.ErrorException($"Could not resolve attachment for scan type {scanType}",e);
			    }
		    }
	    }

	    /// <summary>
	    /// Returns the file name produced by the helper, or null for other scan types or when the
	    /// helper reports failure.
	    /// </summary>
	    private string CopyPictureProfileToScanResult(string backupLocationPath, string outputFolderPath, ScanType scanType,
			string iOSversion, string picHashName, string extension)
	    {
		    switch (scanType)
		    {
				case ScanType.WhatsApp:
				case ScanType.Messages:
					break;
				default:
					return null;
		    }
			var expectedFileName = (string)null;
		    if (!ContactProfilePictureHelper.HandleWhatsappContactBookFile(backupLocationPath, outputFolderPath, iOSversion, picHashName, extension, out expectedFileName))
			{
				_logger.Warn($"Profile picture with hashname {picHashName} has not been processed");

				return null;
		    }

		    return expectedFileName;
	    }

		/// <summary>
		/// Copies photo or video files out of the backups into the scan folder and marks each item
		/// whose file was copied. It uses the same source-then-fallback search and the same version
		/// rule as the profile pictures.
		/// </summary>
		private void ProcessMedia(BackupScanProcess sourceBackup, IEnumerable<BackupScanProcess> otherBackups, ScanType scanType, DirectoryInfo openSavedScanDirectoryPath)
	    {
		    if (sourceBackup == null)
		    {
			    return;
		    }

		    switch (scanType)
		    {
				case ScanType.Photo:
				case ScanType.Video:
				    break;
				default:
					return;
		    }
		    
		    var backupVersion = (Version) null;
			if(!Version.TryParse(sourceBackup.iOSversion, out backupVersion))
		    {
			    return;
		    }

		    IEnumerable<IMediaDataType> mediaData = null;
		    switch (scanType)
		    {
			    case ScanType.Photo:
				    mediaData = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.Photo)
					    .Items
					    .Cast<IMediaDataType>();
				    break;
			    case ScanType.Video:
				    mediaData = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.Video)
					    .Items
					    .Cast<IMediaDataType>();
				    break;
		    }

		    if (mediaData == null)
			    return;

		    foreach (var media in mediaData)
		    {
			    while (_pause)
			    {
				    Thread.Sleep(200);
			    }

			    if (_scanCancellationTokenSource.IsCancellationRequested)
			    {
				    _logger.Info("Resolving attachments is going to be cancelled.");
				    throw new TaskCanceledException();
			    }
			    
			    try
			    {
					if (media.MediaDescription != null)
					{
						var extractedAttach = (Tuple<string, string>)null;

						if (File.Exists(Path.Combine(sourceBackup.BackupPathLocation.FullName,
							BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
								media.MediaDescription.SHA1FromFilename))))
						{
							extractedAttach = CopyMediaToScanResult(sourceBackup.BackupPathLocation.FullName,
								openSavedScanDirectoryPath.FullName, scanType, sourceBackup.iOSversion, media.MediaDescription);

						}
						else if (otherBackups.Any())
						{
							foreach (var olderBackup in otherBackups)
							{
								if (File.Exists(Path.Combine(olderBackup.BackupPathLocation.FullName,
									BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
										media.MediaDescription.SHA1FromFilename))))
								{
									extractedAttach = CopyMediaToScanResult(olderBackup.BackupPathLocation.FullName,
										openSavedScanDirectoryPath.FullName, scanType, sourceBackup.iOSversion, media.MediaDescription);

									if (extractedAttach != null)
									{
										break;
									}
								}
							}
						}

						if (extractedAttach != null)
						{
							// This flag is what StartScan filters on when it raises the refreshed
							// photos and videos.
							media.MediaDescription.MediaHasBeenSuccessfulyExtractedFromBackup = true;

							// A folder item, or an empty path from the helper, gets a null Path.
							// FolderName is set from the helper's second value in either case.
							if (media is Photo)
							{
								((Photo)media).Path = ((Photo)media).IsFolder || string.IsNullOrEmpty(extractedAttach.Item1) ? null : extractedAttach.Item1;
								((Photo) media).FolderName = extractedAttach.Item2;
							}
							else if (media is Video)
							{
								((Video)media).Path = ((Video)media).IsFolder || string.IsNullOrEmpty(extractedAttach.Item1) ? null : extractedAttach.Item1;
								((Video) media).FolderName = extractedAttach.Item2;
							}
						}
					}
			    }
			    catch (Exception e)
			    {
				    _logger.ErrorException($"Could not resolve media {media.MediaDescription.Filename} for scan type {scanType}", e);
			    }
		    }
	    }

		/// <summary>
		/// Returns the helper's path and folder name as a pair, or null when the type is not a
		/// media type or the helper fails.
		/// </summary>
		private Tuple<string, string> CopyMediaToScanResult(string backupLocationPath, string outputFolderPath, ScanType scanType,
		    string iOSversion, MediaDescriptor mediaDescriptor)
		{
			switch (scanType)
			{
				case ScanType.Photo:
				case ScanType.Video:
					break;
				default:
					return null;
			}

		    var paths = (string) null;
		    var folderName = (string) null;
			if (!DCIMHelper.HandleFile(backupLocationPath, outputFolderPath, iOSversion, scanType, mediaDescriptor, out paths, out folderName))
			{
				_logger.Warn($"Photo or Video with filename {mediaDescriptor.Filename} and path {mediaDescriptor.FolderPathName} has not been processed");

				return null;
			}

			return new Tuple<string, string>(paths, folderName);
		}

		/// <summary>
		/// Copies the first attachment of each message into the scan folder and attaches a Photo
		/// describing it. Viber and Kik return at once, and any other type besides Messages or
		/// WhatsApp leaves the list null and returns as well.
		/// </summary>
		private void ProcessAttachements(BackupScanProcess sourceBackup, IEnumerable<BackupScanProcess> otherBackups, ScanType scanType,  DirectoryInfo openSavedScanDirectoryPath)
	    {
		    if (sourceBackup == null)
		    {
			    return;
		    }

		    if (scanType == ScanType.Viber)
		    {
			    return;
		    }

		    if (scanType == ScanType.Kik)
		    {
			    return;
		    }
			
		    var backupVersion = (Version) null;
		    if(!Version.TryParse(sourceBackup.iOSversion, out backupVersion))
		    {
			    return;
		    }

		    IEnumerable<IMessageDataType> messages = null;
		    switch (scanType)
		    {
			    case ScanType.Messages:
				    messages = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.Messages)
					    .Items
					    .Cast<IMessageDataType>();
				    break;
			    case ScanType.WhatsApp:
				    messages = sourceBackup.ScanResults.First(x => x.ScanType == ScanType.WhatsApp)
					    .Items
					    .Cast<IMessageDataType>();
				    break;
		    }

		    if (messages == null)
			    return;

		    foreach (var dbEntryWithAttachmentDescription in messages)
		    {
			    while (_pause)
			    {
				    Thread.Sleep(200);
			    }

			    if (_scanCancellationTokenSource.IsCancellationRequested)
			    {
				    _logger.Info("Resolving attachments is going to be cancelled.");
				    throw new TaskCanceledException();
			    }

			    try
			    {
				    if (dbEntryWithAttachmentDescription.FirstAttachmentDescription != null)
				    {
					    var extractedAttach = (string)null;

						// Built against the source backup, and stored on the message even when the
						// file was found in an older backup.
						var firstAttachmentSHA1BackupPath = Path.Combine(sourceBackup.BackupPathLocation.FullName,
						    BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
						        dbEntryWithAttachmentDescription.FirstAttachmentDescription.SHA1FromFilename));
					    if (File.Exists(firstAttachmentSHA1BackupPath))
					    {
						    extractedAttach = CopyPictureAttachementsToScanResult(sourceBackup.BackupPathLocation.FullName,
							    openSavedScanDirectoryPath.FullName, scanType, backupVersion, dbEntryWithAttachmentDescription.FirstAttachmentDescription);

					    }
					    else if (otherBackups.Any())
					    {
						    foreach (var olderBackup in otherBackups)
						    {
							    if (File.Exists(Path.Combine(olderBackup.BackupPathLocation.FullName,
								    BackupStructure.ResolveIOSBackupFolderStructure(backupVersion.Major,
									    dbEntryWithAttachmentDescription.FirstAttachmentDescription.SHA1FromFilename))))
							    {
								    extractedAttach = CopyPictureAttachementsToScanResult(olderBackup.BackupPathLocation.FullName,
									    openSavedScanDirectoryPath.FullName, scanType, backupVersion, dbEntryWithAttachmentDescription.FirstAttachmentDescription);

								    if (extractedAttach != null)
								    {
									    break;
								    }
							    }
						    }
					    }

					    if (extractedAttach != null)
					    {
						    // The date string is the current local time formatted as dd/MM/yyyy
						    // with a 12-hour hh, not the message date. The size is read from the
						    // copied file, and the category is whatsApp or messages depending on
						    // the type.
						    var firstAttach = new Photo(dbEntryWithAttachmentDescription.Id, dbEntryWithAttachmentDescription.IsRemoved, Path.GetFileNameWithoutExtension(extractedAttach),
										    DateTime.Now.ToString("dd/MM/yyyy hh:mm"), false,
										    extractedAttach, null, new FileInfo(extractedAttach).Length, scanType == ScanType.WhatsApp ? "whatsApp" : "messages", ContentType.None);

						    // The copied file serves as its own thumbnail until a HEIC conversion
						    // replaces ThumbnailPath.
						    firstAttach.ThumbnailPath = firstAttach.Path;

						    dbEntryWithAttachmentDescription.FirstAttachment = firstAttach;
						    dbEntryWithAttachmentDescription.FirstAttachmentSHA1BackupPath = firstAttachmentSHA1BackupPath;
						    dbEntryWithAttachmentDescription.FirstAttachmentDescription.MediaHasBeenSuccessfulyExtractedFromBackup = true;
					    }
					    else
					    {
						    _logger.Warn($"attachment for scan type {scanType}" + " failed to be handled: " + dbEntryWithAttachmentDescription.FirstAttachmentDescription.Filename);
					    }
				    }

			    }
			    catch (Exception e)
			    {
				    _logger.ErrorException($"Could not resolve attachment {dbEntryWithAttachmentDescription.FirstAttachmentDescription} forsScan type {scanType}",e);
			    }
		    }
	    }

        /// <summary>
        /// For C:/a/b.heic the JPG goes to C:/a/b.jpg, because combining with a rooted second path
        /// yields that path. The thumbnail goes to C:/a/b_thumbnail.jpg at 320 by 240. The
        /// thumbnail path is returned only when both steps succeed; otherwise the input path is
        /// returned.
        /// </summary>
        private string ProcessHEICToJPGConversion(string filepath)
        {
            var fileExtension = Path.GetExtension(filepath);
            var filenameWithoutExtension = filepath.Substring(0, filepath.Length - fileExtension.Length);
            var jpgFullPathName = Path.Combine(filepath, filenameWithoutExtension + ".jpg");
            if (HEicConverter.ConvertToJPG(filepath, jpgFullPathName))
            {
                var thumbnailfilename = Path.Combine($"{filenameWithoutExtension}_thumbnail.jpg");
                return HEicConverter.CreateThumbnailFromJPG(jpgFullPathName, thumbnailfilename, 320, 240) ? thumbnailfilename : filepath;
            }

            return filepath;
        }

        /// <summary>
        /// Returns the helper's output path, or null when the helper fails. Unlike the media copy,
        /// it takes an already parsed Version.
        /// </summary>
        private string CopyPictureAttachementsToScanResult(string backupLocationPath, string outputFolderPath, ScanType scanType,
		    Version iOSversion, MessageAttachementDescriptor messageAttachementDescriptor)
	    {
		    var paths = (string) null;
		    if (MessageAttachementHelper.HandleFile(backupLocationPath, outputFolderPath, scanType,
			    iOSversion, messageAttachementDescriptor, out paths))
		    {
			    return paths;
		    }

		    return null;
	    }

		/// <summary>
		/// Marks the scan processed with every requested type, rewrites its manifest and saves each
		/// type's items. An error for one type is logged, and the next type is still saved.
		/// </summary>
		private async Task InitEndScan(ScanDescription scanDescription)
	    {
		    if (scanDescription == null)
		    {
			    return;
		    }

		    scanDescription.IsProcessed = true;
		    scanDescription.ProcessedTypes = scanDescription.ScanTypes;

		    WriteManifest(scanDescription);
		    UpdateAppBackupFileIsProcessed(scanDescription);

		    foreach (var scType in scanDescription.ScanTypes.GetScanTypes())
		    {
			    try
			    {
					var sourceBackup = BackupScanProcesses.FirstOrDefault(x => x.IsScanSourceReference);

					var items = new List<BasicData>();

					// Prefers the source backup's items, then the first-ordered backup with items.
					// With neither, the list stays empty and SaveRetrievedResult writes nothing.
					var sourceResult = sourceBackup?.ScanResults.FirstOrDefault(y => y.ScanType == scType);
					if (sourceResult != null && sourceResult.Items.Any())
					{
						items = sourceResult.Items;
					}
					else
					{
						var olderBackup = BackupScanProcesses.OrderBy(x => x.BackupPositionOrderedByDateDesc).FirstOrDefault(y => y.ScanResults.Any(z => z.ScanType == scType && z.Items.Any()));
						var olderResult = olderBackup?.ScanResults.FirstOrDefault(y => y.ScanType == scType);
						if (olderResult != null && olderResult.Items.Any())
						{
							items = olderResult.Items;
						}
					}

					// For app backups the items are also written into the source backup folder.
					// The incremental branch of StartScan reads saved results from backup folders
					// through the same provider.
					if (scanDescription.BackupSource == BackupSource.FromApp)
					{
						await SaveRetrievedResult(sourceBackup?.BackupPathLocation, scType, items);
					}

					await SaveRetrievedResult(sourceBackup?.OutputDirectoryPath, scType, items);
				}
			    catch (Exception e)
			    {
					_logger.Info($"An error occured when triyng to save scan result into saved scan folder for scantype {scType}");
					_logger.ErrorException(e.Message, e);
				}
		    }

		    _logger.Info($"Scan {scanDescription.ScanId} finished successfuly.");
		    // A single Finished event covers the whole set of scan types at once.
		    ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanDescription.ScanId, RecoveryProgress.Finished,
			    100, scanDescription.ScanTypes, DeviceOS.iOS, false));
	    }

        /// <summary>
        /// Prepares the native recovery library for one backup folder. Paths are passed with
        /// forward slashes, and both the log and the output go under the main root folder.
        /// </summary>
        private void InitRecoveryLib(string backupDir, string mainRootBackupDirectory, ScanDescription scanDescription, SerialThread serialThread)
	    {
		    _processInitFailed = false;
		    var parameters = new RecoveryParameters(
			    backupDir.Replace('\\', '/'),
			    _configurationProvider.IosSignatures.FullName.Replace('\\', '/'),
			    _configurationProvider.QueryFile.FullName.Replace('\\', '/'),
			    Path.Combine(mainRootBackupDirectory, "recovery.log").Replace('\\', '/'),
			    m_os: scanDescription.DeviceOs,
			    m_os_version: scanDescription.DeviceOsVersion,
			    m_modelname: scanDescription.DeviceModel,
			    m_deviceId: scanDescription.DeviceId,
			    m_priority: LogPriority.Debug,
			    m_check_base_version: true,
			    m_output_dir: mainRootBackupDirectory.Replace('\\', '/'),
			    m_handlerout_maxtimeout: 10
			    );

		    // Runs on the SerialThread, so every native init of this scan happens on that one
		    // thread. Any result other than 1 is a failure and throws inside the action.
		    serialThread.Execute(() =>
		    {
			    var result = (long) -1;

			    result = InitLibrary(ref parameters);


			    _logger.Info($"Scan init with result : {result}.");

			    if (result != (long) 1)
			    {
				    _logger.Info($"Scan {scanDescription.ScanId} returned {result}");
				    throw new Exception();
			    }
		    });

		    // Whether or not Execute passes on the action's exception, a failure caught inside
		    // InitLibrary still reaches the caller through this flag.
		    if (_processInitFailed)
		    {
				throw new Exception();
			}
	    }

		/// <summary>
		/// Used to reset the "Source" for cancelation of Scan.
		/// </summary>
		public void ResetCancellationToken()
		{
			// After this, CancelScan returns at once until the next StartScan creates a new
			// source.
			_scanCancellationTokenSource = null;
		}

		/// <summary>
		/// Does nothing when no scan was started (or after ResetCancellationToken). After
		/// cancelling, it writes the end-of-scan state itself, because the scan task stops at its
		/// next cancel check.
		/// </summary>
		public async Task CancelScan()
		{
			if (_scanCancellationTokenSource == null)
			{
				return;
			}
			_scanCancellationTokenSource.Cancel();
			// The scan is marked processed even though it was cut short, and whatever items were
			// gathered so far are saved.
			await InitEndScan(_scanDescription);
		}


		public async Task StopScan()
		{
		    // Stopping and cancelling take the same path.
		    await CancelScan();
		}

	    public Task PauseScan()
	    {
		    // Only sets the flag; running steps notice it at their next poll and wait there. The
		    // returned task is already complete.
		    _pause = true;
		    return Task.FromResult(_pause);
	    }

	    public Task ResumeScan()
	    {
		    _pause = false;
		    return Task.FromResult(_pause);
	    }

	    public Task<string> GetRecoveryLibraryVersion()
	    {
		    return _recoveryLibrary.GetRecoveryLibraryVersion();
	    }

		public Task<string> GetQueryFileVersion(string queryFilePath)
	    {
		    return _retrievalLibrary.GetQueryFileVersion(queryFilePath);
	    }

	    public Task RefreshScanDescription(ScanDescription scanDescription)
	    {
		    // Rewrites the manifest for the given scan on a pool thread. It needs Init to have set
		    // the user folder.
		    return Task.Factory.StartNew(() =>
		    {
			    var scanFolder = FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId);
			    _manifestProvider.WriteManifest(scanFolder, scanDescription);
		    });
	    }

		#endregion

		#region Private - Methods

		//used to store the ORIGINAL scan type result to be reused later on 
	    private async Task SaveRetrievedResult(DirectoryInfo backupDir, ScanType scanType, List<BasicData> result)
	    {
		    // An empty list writes nothing, so any earlier file is left as it is. Each case casts
		    // to the concrete type its file is serialised with; a wrong element type throws and is
		    // logged like a write failure. Types not listed write nothing.
		    if (!result.Any())
		    {
			    return;
		    }

		    try
		    {
			    switch (scanType)
			    {
					case ScanType.Contacts:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Contacts, result.Cast<Contact>().ToList()); 
						break;
					case ScanType.Messages:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Messages, result.Cast<Message>().ToList());
						break;
					case ScanType.CallHistory:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.CallHistory, result.Cast<Call>().ToList());
						break;
					case ScanType.Calendar:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Calendar, result.Cast<Event>().ToList());
						break;
					case ScanType.Photo:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Photo, result.Cast<Photo>().ToList());
						break;
					case ScanType.Video:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Video, result.Cast<Video>().ToList());
						break;
					case ScanType.InternetHistory:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.InternetHistory, result.Cast<BrowserHistoryEntry>().ToList());
						break;
					case ScanType.WhatsApp:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.WhatsApp, result.Cast<WhatsappMessage>().ToList());
						break;
					case ScanType.Notes:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Notes, result.Cast<Note>().ToList());
						break;
					case ScanType.Kik:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Kik, result.Cast<KikMessage>().ToList());
						break;
					case ScanType.Viber:
						await _recoveryProvider.EncryptAndWriteSerializedFile(backupDir, ScanType.Viber, result.Cast<ViberMessage>().ToList());
						break;
			    }
		    }
		    catch (Exception e)
			{
				_logger.ErrorException("An error occured when trying to save backup scan result on harddrive", e);
		    }
	    }

	    /// <summary>
	    /// Loads and decrypts a saved result for one scan type, blocking on the provider's task.
	    /// Any failure, or a type not listed, returns an empty list, which StartScan treats as
	    /// having nothing saved.
	    /// </summary>
	    private List<BasicData> GetSavedRetrievedResultFromBackupDir(FileInfo file, ScanType scanType)
	    {
		    try
			{
				switch (scanType)
				{
					case ScanType.Contacts:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Contact>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Messages:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Message>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.CallHistory:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Call>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Calendar:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Event>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.InternetHistory:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<BrowserHistoryEntry>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Video:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Video>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Photo:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Photo>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.WhatsApp:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<WhatsappMessage>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Notes:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<Note>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Kik:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<KikMessage>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
					case ScanType.Viber:
					    return _recoveryProvider
					        .DecryptAndReadSerializedFile<ViberMessage>(file, scanType)
					        .Result.Cast<BasicData>()
					        .ToList();
			    }
			}
			catch (Exception e)
			{
				_logger.ErrorException(
				    $"An error occured when trying to get decrypted scanresult from file {file} and scantype is {scanType}", e);
		    }

		    return new List<BasicData>();
		}

        private void UpdateAppBackupFileIsProcessed(ScanDescription scanDescription)
        {
            // Only device scans touch the app-backup manifest. The app-backup entry for the same
            // device id takes the scan's IsProcessed value, and a missing entry or any error
            // leaves it unchanged.
            if (scanDescription.BackupSource != BackupSource.FromDevice)
            {
                return;
            }

            try
            {
                var appbackUpScanDescription = _manifestProvider.GetAppBackupManifestByDeviceID(DeviceType.Iphone, scanDescription.DeviceId);

                if (appbackUpScanDescription == null)
                {
                    return;
                }

                appbackUpScanDescription.IsProcessed = scanDescription.IsProcessed;

                _manifestProvider.UpdateManifest(ManifestProvider.ScanType.IosDevice, appbackUpScanDescription);
            }
            catch (Exception ex)
            {
                _logger.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes into the same scan folder StartScan used, now with the processed state that
        /// InitEndScan set.
        /// </summary>
        private void WriteManifest(ScanDescription scanDescription) {

			var scanFolder = FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId);
            _manifestProvider.WriteManifest(scanFolder, scanDescription);
        }

		#endregion

		#region AnalyticsEvents

		/// <summary>
		/// Each handler in this region forwards to the analytics API the failing scan type, model
		/// name, OS version and message, or no data at all. The constructor subscribes
		/// RecoveryWrapperGetQueryFailed.
		/// </summary>
		private void RecoveryWrapperRecoverFailed(object sender, RecoveryWrapperRunFailedEventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryWrapperRunFailed(e.ScanType, e.ModelName, e.OsVersion, e.ExceptionMessage);
		}

		private void RecoveryWrapperRunWorkerCompleted(object sender, System.EventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryWrapperRunWorkerCompleted();
		}

		private void RecoveryWrapperFailedToInit(object sender, System.EventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryWrapperFailedToInit();
		}

		private void RecoveryParsingDataFailed(object sender, RecoveryWrapperRunFailedEventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryParsingDataFailed(e.ScanType, e.ModelName, e.OsVersion, e.ExceptionMessage);
		}

		private void RecoveryWrapperGetQueryFailed(object sender, RecoveryWrapperRunFailedEventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryWrapperGetQueryFailed(e.ScanType, e.ModelName, e.OsVersion, e.ExceptionMessage);
		}

		private void RecoveryWrapperGetDataFailed(object sender, RecoveryWrapperRunFailedEventArgs e)
		{
			_mixPanelAnalyticsApi.RecoveryWrapperGetDataFailed(e.ScanType, e.ModelName, e.OsVersion, e.ExceptionMessage);
		}
		#endregion
	}
}
