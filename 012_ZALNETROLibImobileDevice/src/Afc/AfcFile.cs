/*
 * Wraps one open AFC file as a ulong handle tied to an Afc.Client. CreateHandle opens the path in
 * the given mode and FreeHandle closes it. The lock methods act on that open handle. The static
 * ReadAllBytes and WriteAllBytes helpers open a file, move its bytes in bufferSize chunks, and
 * dispose it when the call ends, including when an AfcErrorException is thrown.
 */
using System;
using System.IO;
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.Afc;

public class AfcFile : EntityWithHandleBase<ulong>
{
    private readonly Client _client;
    private readonly FileMode _fileMode;
    private readonly string _path;

    public AfcFile(Client client, string path, FileMode fileMode)
    {
        _client = client;
        _path = path;
        _fileMode = fileMode;
        Initialize();
    }

    protected override ulong CreateHandle()
    {
        var error = Interop.afc_file_open(_client.Handle, _path, _fileMode, out var handle);
        if (error != AfcError.Success)
        {
            throw new AfcErrorException(error);
        }

        return handle;
    }

    protected override void FreeHandle()
    {
        // The native close also takes the client handle, so the client must still be alive when
        // this file is disposed.
        Interop.afc_file_close(_client.Handle, Handle);
        base.FreeHandle();
    }

    private void LockImpl(LockOperation operation)
    {
        var error = Interop.afc_file_lock(_client.Handle, Handle, operation);
        if (error != AfcError.Success)
        {
            throw new AfcErrorException(error);
        }
    }

    public void LockShared()
    {
        LockImpl(LockOperation.Shared);
    }

    public void LockExclusive()
    {
        LockImpl(LockOperation.Exclusive);
    }

    public void Unlock()
    {
        LockImpl(LockOperation.Unlock);
    }

    /// <summary>
    /// Reads until a call reports 0 bytes. Reads of 1024, 1024, 452 and then 0 give a 2500-byte
    /// array, and an empty file yields an empty array.
    /// </summary>
    public static byte[] ReadAllBytes(Client client, string filePath, uint bufferSize = 1024)
    {
        using var handle = new AfcFile(client, filePath, FileMode.ReadOnly);
        var buffer = new byte[bufferSize];
        using var memoryStream = new MemoryStream(524288); // 512KB

        uint bytesRead;
        do
        {
            var error = Interop.afc_file_read(client.Handle, handle.Handle, buffer, bufferSize, out bytesRead);
            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }

            if (bytesRead > 0)
            {
                memoryStream.Write(buffer, 0, (int)bytesRead);
            }
        } while (bytesRead > 0);

        return memoryStream.ToArray();
    }

    public static void WriteAllBytes(Client client, string filePath, byte[] data, uint bufferSize = 1024)
    {
        using var handle = new AfcFile(client, filePath, FileMode.WriteOnly);
        var buffer = new byte[bufferSize];

        for (var offset = 0; offset < data.Length;)
        {
            // The last chunk is the remainder. For 2500 bytes and bufferSize 1024 the chunks are
            // 1024, 1024 and 452.
            var chunkSize = Math.Min(bufferSize, data.Length - offset);
            Array.Copy(data, offset, buffer, 0, chunkSize);

            var error = Interop.afc_file_write(client.Handle, handle.Handle, buffer, (uint)chunkSize,
                out var bytesWritten);
            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }

            // Advancing by bytesWritten rather than chunkSize means a short write sends the
            // unwritten tail again on the next pass.
            offset += (int)bytesWritten;
        }
    }
}
