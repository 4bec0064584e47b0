/*
 * Declares an iTunes configuration source, initialised from a user folder and loaded
 * asynchronously into ITunesConfiguration.
 */
using System.IO;
using System.Threading.Tasks;

namespace ZALNETRO.XMLConfigurator.iTunes
{
    public interface IItunesConfigurationProvider
    {
        void Init(DirectoryInfo userFolder);
        iTunesConfiguration ITunesConfiguration { get; }
        Task LoadItunesConfigurationAsync();
    }
}
