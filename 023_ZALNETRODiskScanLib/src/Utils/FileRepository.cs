/*
 * Stores discovered files in a SQLite database file. The constructor opens the connection and
 * creates the SCAN, FOLDER and FILE tables if they are missing. Inited reports whether the open
 * succeeded, and inserts are skipped without error when it did not. Dispose closes the connection
 * and logs any failure instead of throwing.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Ninject.Extensions.Logging;
using ZALNETRO.DiskScanLib.Data;

namespace ZALNETRO.DiskScanLib.Utils
{
	public class FileRepository : IDisposable
	{
		#region Members

		private readonly ILogger _logger;
		private readonly SQLiteConnection _dbConnection;
		public bool Inited => _dbConnection != null;

		#endregion Members

		/// <summary>
		/// The FileInfo names the database file, and its full path becomes the data source.
		/// </summary>
		public FileRepository(ILogger logger, FileInfo dbConnection)
		{
			_logger = logger;
			_dbConnection = OpenDatabase(dbConnection.FullName);
			if (_dbConnection != null)
			{
				CreateTables();
			}
		}

		public void Dispose()
		{
			CloseDatabase();
		}

		public void InsertIntoDatabase(DiscoveredFile newDiscoveredFile)
		{
			if (newDiscoveredFile == null || _dbConnection == null) return;
			var query = @"INSERT INTO FILE (RECOVERED_FLAG,NAME,PATH,CONTENT_TYPE,MODIFICATION_DATE,CREATION_DATE,FILE_SIZE) VALUES ";
			query += @" (@0, @1, @2, @3, @4, @5, @6);";
			using (var command = _dbConnection.CreateCommand())
			{
				command.CommandText = query;
				command.Parameters.AddWithValue("@0", @"RECOVERED_FLAG").Value = 1;
				command.Parameters.AddWithValue("@1", @"NAME").Value = newDiscoveredFile.Filename;
				command.Parameters.AddWithValue("@2", @"PATH").Value = newDiscoveredFile.FilePath;
				command.Parameters.AddWithValue("@3", @"CONTENT_TYPE").Value = newDiscoveredFile.ContentType;
				command.Parameters.AddWithValue("@4", @"MODIFICATION_DATE").Value = newDiscoveredFile.DateModification;
				command.Parameters.AddWithValue("@5", @"CREATION_DATE").Value = newDiscoveredFile.DateCreation;
				command.Parameters.AddWithValue("@6", @"FILE_SIZE").Value = newDiscoveredFile.FileSize;
				command.ExecuteNonQuery();
			}
		}

		private void CreateTables()
		{
			using (var command = _dbConnection.CreateCommand())
			{
				command.CommandText = @"
CREATE TABLE IF NOT EXISTS SCAN ( DATE_TIME INTEGER, DEVICE_OS TEXT, DEVICE_VERSION INTEGER, DATA_TYPE INTEGER, SCAN_STATUS TEXT);
CREATE TABLE IF NOT EXISTS FOLDER ( FOLDER_NAME TEXT, IS_VIDEO_FOLDER_FLAG INTEGER, CONTAINS_RECOVERED_FILES INTEGER, FK_PARENT_FOLDER_ID INTEGER, FK_SCAN_ID INTEGER,FOREIGN KEY(FK_PARENT_FOLDER_ID) REFERENCES FOLDER(ROWID),FOREIGN KEY(FK_SCAN_ID) REFERENCES SCAN(ROWID));
CREATE TABLE IF NOT EXISTS FILE ( RECOVERED_FLAG INTEGER NOT NULL, NAME TEXT, PATH TEXT, CONTENT_TYPE TEXT, MODIFICATION_DATE INTEGER, CREATION_DATE INTEGER, FILE_SIZE INTEGER, FK_FOLDER_ID INTEGER,FOREIGN KEY(FK_FOLDER_ID) REFERENCES FOLDER(ROWID));
                 ";
				command.ExecuteNonQuery();
			}
		}

		private SQLiteConnection OpenDatabase(string connectionString)
		{
			// For example, C:\out\files.db gives "data source=C:\out\files.db; Version = 3;".
			var cs = $@"data source={connectionString}; Version = 3;";
			try
			{
				var dbConnection = new SQLiteConnection(cs);
				dbConnection.Open();
				return dbConnection;
			}
			catch (Exception exception)
			{
				_logger.ErrorException("Not able to open SDCard db for write.", exception);
				return null;
			}
		}

		/// <summary>
		/// Close errors are logged and swallowed; with no connection, the resulting exception is
		/// logged the same way.
		/// </summary>
		private void CloseDatabase()
		{
			try
			{
				_dbConnection.Close();
			}
			catch (Exception exception)
			{
				_logger.ErrorException("Not able to close SDCard db.", exception);
			}
		}
	}
}
