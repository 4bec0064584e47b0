/*
 * Open modes passed as raw integers to afc_file_open, numbered from 1.
 */
namespace ZALNETRO.LibImobileDevice.Afc
{
    public enum FileMode
    {
        ReadOnly = 1,
        ReadWrite = 2,
        WriteOnly = 3,
        Write = 4,
        Append = 5,
        ReadAppend = 6
    }
}
