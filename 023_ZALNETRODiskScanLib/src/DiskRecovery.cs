/*
 * Runs the external recovery tool over one drive and records each file it writes that matches the
 * chosen types. Init stores the drive and types, creates the output and scan folders and opens the
 * repository. StartScan then starts a FileSystemWatcher on the scan folder and launches the tool
 * on a BackgroundWorker. Each created or renamed file is queued to the thread pool, filtered,
 * stored once and reported through FileRecovered. A shared pending-work counter gates a
 * ManualResetEvent so the worker returns only after queued files are handled, and the completion
 * handler then disposes resources and raises ScanFinished. Init must run before StartScan.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ZALNETRO.DiskScanLib.Extensions;
using ZALNETRO.DiskScanLib.Utils;
using ZALNETRO.Enums;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DiskScanLib
{
	public class DiskRecovery : IDiskRecovery
	{
		#region Consts & Members

		private readonly ILogger _logger;

		/// <summary>
		/// Loaded once in the constructor and keyed by content type; it also maps a stored file's
		/// extension back to its type.
		/// </summary>
		public IDictionary<ContentType, IList<FileExtension>> SupportedExtensions { get; }

		#endregion Consts & Members

		public event EventHandler<DiskRecoveryFinishedArgs> ScanFinished;
		public event EventHandler<DiskRecoveryFileRecoveredArgs> FileRecovered;

		private string _driveToScan;
		private DirectoryInfo _outputDir;
		private IEnumerable<FileExtension> _typesToRecover;
		private FileRepository _db;

		private Process _objRecoverProcess;
		private BackgroundWorker _backgroundWorkerLaunchProcess;
		private FileSystemWatcher _watcher;
		/// <summary>
		/// Set when the pending-work counter drops to zero, which lets the worker return after the
		/// last queued file.
		/// </summary>
		private readonly ManualResetEvent _finishedEvent = new ManualResetEvent(false);
		/// <summary>
		/// Counts one item for the running tool plus one per queued file; watcher and pool threads
		/// both change it, so every change goes through Interlocked.
		/// </summary>
		private int _numberOfWorkingFiles;
		private int _numberOfFilesRecovered;
		/// <summary>
		/// Full paths already stored, so a file reported by Created, then Renamed, or again by the
		/// final folder sweep is inserted only once.
		/// </summary>
		private readonly ConcurrentDictionary<string, bool> _processedFiles = new ConcurrentDictionary<string, bool>();

		public DiskRecovery(ILogger logger)
		{
			_logger = logger;
			SupportedExtensions = FileExtensionParser.GetExtensionItemsFromXML();
		}

		/// <summary>
		/// Fixed drives are listed first, then removable ones.
		/// </summary>
		public IEnumerable<DiskInfo> GetDrives()
		{
			var drives = DriveUtils.GetDrives(DriveType.Fixed).ToList();
			drives.AddRange(DriveUtils.GetDrives(DriveType.Removable));
			_logger.Info($"Available drives: {string.Join(", ", drives.Select(i => i.DriveName).ToArray())}");
			return drives;
		}

		/// <summary>
		/// Returns false if the folders cannot be created or the database cannot be opened; files
		/// land in the scan subfolder, while the database path is derived from the outer folder.
		/// </summary>
		public bool Init(string driveToScan, DirectoryInfo outputDir, IEnumerable<FileExtension> typesToRecover)
		{
			_logger.Info($"Initing photorec scan {driveToScan} -> {outputDir.FullName}.");

			_driveToScan = driveToScan;
			_typesToRecover = typesToRecover;

			try
			{
				// Both calls also succeed when the folders already exist, so the same output
				// folder can be reused.
				Directory.CreateDirectory(outputDir.FullName);
				_outputDir = outputDir.CreateSubdirectory("scan");
			}
			catch
			{
				return false;
			}

			_db = new FileRepository(_logger, FolderUtils.GetRecoveredDBPath(outputDir));
			return _db.Inited;
		}

		/// <summary>
		/// Uses the folder and repository that Init set up, so it fails without a successful Init.
		/// </summary>
		public void StartScan()
		{
			_logger.Info("Starting photorec scan.");

			// The running tool counts as one working item, so the count reaches zero only after it exits.
			_numberOfWorkingFiles = 1;
			_numberOfFilesRecovered = 0;
			_processedFiles.Clear();
			_finishedEvent.Reset();

			// The watcher starts before the tool, so its earliest output files raise events.
			ScanForNewFilesInPhotorecFolderOutput();

			_backgroundWorkerLaunchProcess = new BackgroundWorker();
			_backgroundWorkerLaunchProcess.DoWork += LaunchPhotorecProcess;
			_backgroundWorkerLaunchProcess.WorkerSupportsCancellation = true;
			_backgroundWorkerLaunchProcess.RunWorkerCompleted += OnPhotorecProcessCompleted;
			_backgroundWorkerLaunchProcess.RunWorkerAsync();
		}

		/// <summary>
		/// Disposal is left to OnPhotorecProcessCompleted, which still raises ScanFinished after a
		/// stop.
		/// </summary>
		public void StopScan()
		{
			_logger.Info("Canceling photorec scan.");

			_backgroundWorkerLaunchProcess?.CancelAsync();
			try
			{
				// Killing the tool ends its output streams, so the worker's reads and WaitForExit
				// return and it can see the cancellation request.
				_objRecoverProcess?.Kill();
			}
			catch (Exception ex)
			{
				_logger.ErrorException("Stop photorec failed.", ex);
			}
			finally
			{
				if (_watcher != null)
				{
					_watcher.Created -= OnNewFileDiscovered;
					_watcher.Renamed -= OnNewFileDiscovered;
					// Disposed once the worker completes.
					_watcher.EnableRaisingEvents = false;
				}
			}
		}

		/// <summary>
		/// Runs after the worker returns, whether it succeeded, failed or was cancelled; the count
		/// it reports covers only files actually inserted.
		/// </summary>
		private void OnPhotorecProcessCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_logger.Info("Disposing photorec resources.");
			_db.Dispose();
			_db = null;

			_watcher.EnableRaisingEvents = false;
			_watcher.Created -= OnNewFileDiscovered;
			_watcher.Renamed -= OnNewFileDiscovered;
			_watcher.Error -= OnFileSystemWatcherError;
			_watcher.Dispose();
			_watcher = null;

			if (_objRecoverProcess != null)
			{
				_objRecoverProcess.Dispose();
				_objRecoverProcess = null;
			}
			if (_backgroundWorkerLaunchProcess != null)
			{
				_backgroundWorkerLaunchProcess.Dispose();
				_backgroundWorkerLaunchProcess = null;
			}

			_logger.Info("Resources disposed.");

			// e.Cancelled is true only when the worker set e.Cancel after the tool exited.
			ScanFinished?.Invoke(this, new DiskRecoveryFinishedArgs(_numberOfFilesRecovered, e.Cancelled));
		}

		/// <summary>
		/// Runs on the worker thread and blocks for the whole scan, first on the tool and then on
		/// the queued files.
		/// </summary>
		private void LaunchPhotorecProcess(object sender, DoWorkEventArgs e)
		{
			var objPrInfo = new ProcessStartInfo(FolderUtils.GetPhotorecExecutable().FullName);

			try
			{
				objPrInfo.UseShellExecute = false;
				objPrInfo.CreateNoWindow = true;
				objPrInfo.RedirectStandardError = true;
				objPrInfo.RedirectStandardOutput = true;
				objPrInfo.WindowStyle = ProcessWindowStyle.Hidden;

				// Destination path is wrapped in single quotes with a trailing separator;
				// everything else is a comma-separated command script for the tool.
				objPrInfo.Arguments = " /d '" + $"{_outputDir.FullName}{Path.DirectorySeparatorChar}" + "' " + // Destination folder
					"/cmd " + _driveToScan + " " +                                                                          // typeOfScan + PartitionName
					"options,paranoid_no," +                                                                                // AdvanceOptions
					"fileopt,everything";
				
				// Enables only the chosen types, each at most once.
				objPrInfo.Arguments += ",disable,";
				// For example, types whose arguments are jpg, jpg and png add
				// jpg,enable,png,enable, so the tail reads
				// fileopt,everything,disable,jpg,enable,png,enable,wholespace,search.
				foreach (var arg in _typesToRecover.Select(x => x.PhotoRecArg).Distinct())
				{
					objPrInfo.Arguments += $"{arg},enable,";
				}
				objPrInfo.Arguments +="wholespace,search";                                                              // FileOptions

				_logger.Info($"Photorec starting with params: {objPrInfo.Arguments}");
				_objRecoverProcess = Process.Start(objPrInfo);
				// Both streams are read to their end, so the code moves on only after the tool
				// closes its output.
				var output = _objRecoverProcess.StandardOutput.ReadToEnd();
				var error = _objRecoverProcess.StandardError.ReadToEnd();
				_objRecoverProcess?.WaitForExit(); //we wait for scanning 
				// Success requires empty standard error and no open failure in the output.
				if (!string.IsNullOrEmpty(error) || output.Contains("Unable to open file or device"))
				{
					e.Result = false;
					_logger.Error($"Photorec failed: {error} █ {output}.");
					return;
				}
				// Checked only after the tool exits; a cancelled run skips the final sweep and the
				// wait.
				if (((BackgroundWorker)sender).CancellationPending)
				{
					e.Cancel = true;
					e.Result = false;
					_logger.Info("Photorec cancellation pending accepted.");
					return;
				}
				// Files whose watcher events have not arrived yet are taken from the folder itself.
				foreach (var file in _outputDir.EnumerateFiles("*", SearchOption.AllDirectories))
					OnNewFileDiscovered(this, new FileSystemEventArgs(WatcherChangeTypes.Created, file.DirectoryName, file.Name));
				// Blocks until every queued file is processed; no wait when none is pending.
				if (Interlocked.Decrement(ref _numberOfWorkingFiles) > 0)
					_finishedEvent.WaitOne();
				// Reached only after every file queued by the watcher or the sweep has been
				// processed.
				e.Result = true;
			}
			catch (Exception ex)
			{
				e.Result = false;
				_logger.ErrorException("Photorec failed", ex);
			}
		}

		/// <summary>
		/// Watches the scan folder and its subfolders; the 64 KB buffer makes overflow less likely
		/// when many files arrive at once, and an overflow is reported through the Error event.
		/// </summary>
		private void ScanForNewFilesInPhotorecFolderOutput()
		{
			_logger.Info("Starting filesystem watcher.");
			_watcher = new FileSystemWatcher
			{
				InternalBufferSize = 64 * 1024,
				Path = _outputDir.FullName,
				IncludeSubdirectories = true,
				NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
				Filter = "*.*",
				EnableRaisingEvents = true,
			};

			_watcher.Created += OnNewFileDiscovered;
			_watcher.Renamed += OnNewFileDiscovered;
			_watcher.Error += OnFileSystemWatcherError;
		}

		private void OnFileSystemWatcherError(object sender, ErrorEventArgs e)
		{
			_logger.ErrorException("File system watcher error.", e.GetException());
		}

		/// <summary>
		/// Increments before queuing, so the counter cannot reach zero while an item is still
		/// queued. Example: 1 for the tool plus 2 files gives 3; both items finish, leaving 1; the
		/// worker's decrement then gives 0 and it does not wait.
		/// </summary>
		private void OnNewFileDiscovered(object sender, FileSystemEventArgs e)
		{
			Interlocked.Increment(ref _numberOfWorkingFiles);
			ThreadPool.QueueUserWorkItem(o =>
			{
				var filePropArgs = o as FileSystemEventArgs;
				ProcessWatchedFile(filePropArgs);

				if (Interlocked.Decrement(ref _numberOfWorkingFiles) == 0)
				{
					_finishedEvent.Set();
				}
			}, e);
		}

		/// <summary>
		/// Runs on a pool thread and waits until the tool releases the file. It skips vanished
		/// files, report.xml, folders, unselected types and paths already seen, then stores the
		/// file and raises FileRecovered.
		/// </summary>
		private void ProcessWatchedFile(FileSystemEventArgs filePropArgs)
		{
			if (filePropArgs == null)
				return;
			try
			{
				// Polls every 50 ms; IsFileLocked returns false for a missing file, so a deleted
				// file also ends the loop.
				while (FileUtils.IsFileLocked(filePropArgs.FullPath))
					Thread.Sleep(50);

				if (!File.Exists(filePropArgs.FullPath))
					return;

				if (Path.GetFileName(filePropArgs.Name) == "report.xml")
					return;

				if ((File.GetAttributes(filePropArgs.FullPath) & FileAttributes.Directory) == FileAttributes.Directory)
					return;

				var extension = Path.GetExtension(filePropArgs.FullPath).ToLower();
				// The extension is lower-cased and keeps its dot, so IMG.JPG gives .jpg, which
				// must equal a chosen Name exactly. TryAdd runs only after the type check, so
				// skipped types are never marked as seen.
				if (!_typesToRecover.Any(x => x.Name == extension) || !_processedFiles.TryAdd(filePropArgs.FullPath, true))
					return;

				var discoveredFile = new Data.DiscoveredFile
				{
					Filename = Path.GetFileName(filePropArgs.Name),
					FilePath = filePropArgs.FullPath,
					FileSize = new FileInfo(filePropArgs.FullPath).Length,
					DateModification = (ulong)TimeUtils.DateTimeToUnixTime(File.GetLastWriteTime(filePropArgs.FullPath)),
					DateCreation = (ulong)TimeUtils.DateTimeToUnixTime(File.GetCreationTime(filePropArgs.FullPath)),
					ContentType = GetContentTypeForExtension(extension)
				};

				_db.InsertIntoDatabase(discoveredFile);
				// Counted only after the insert returns; an exception skips both the count and the
				// event.
				Interlocked.Increment(ref _numberOfFilesRecovered);
				FileRecovered?.Invoke(this, new DiskRecoveryFileRecoveredArgs(discoveredFile));
			}
			catch (Exception ex)
			{
				_logger.ErrorException("Process watched file failed.", ex);
			}
        }

		/// <summary>
		/// Returns the first content type whose list holds the extension; if none does, First
		/// throws and the caller's catch logs it.
		/// </summary>
		private ContentType GetContentTypeForExtension(string extension)
		{
			return SupportedExtensions.First(x => x.Value.Any(e => e.Name == extension)).Key;
		}
	}
}
