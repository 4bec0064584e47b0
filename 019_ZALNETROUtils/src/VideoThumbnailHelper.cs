/*
 * Produces JPEG thumbnails of a video with the ffmpeg tools found in a given directory, naming
 * each after the input file inside the output directory and reusing files that already exist. One
 * method makes a single thumbnail and returns its file or null. The other reads the duration with
 * ffprobe and spreads a requested number of frames over it. On a Windows version below 6.0 no
 * thumbnail is made.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ninject.Extensions.Logging;
using NReco.VideoConverter;
using NReco.VideoInfo;

namespace ZALNETRO.Utils
{
    public static class VideoThumbnailHelper
    {
        public static async Task<FileInfo> MakeThumbnail(ILogger logger, DirectoryInfo toolDir, FileInfo inputFile, DirectoryInfo outputDir)
        {
            if (inputFile?.Directory == null || IsXP_OS)
            {
                return null;
            }
            var outputFile = new FileInfo(Path.Combine(outputDir.FullName, $"{inputFile.Name}_thumb.jpeg"));

            // An existing output file short-circuits the ||, so ffmpeg is not run again. Failures
            // are logged and give null.
            var result = outputFile.Exists || await TaskEx.Run(() =>
            {
                try
                {
                    var ffmpeg = new FFMpegConverter { FFMpegToolPath = toolDir.FullName };
                    ffmpeg.GetVideoThumbnail(inputFile.FullName, outputFile.FullName);
                    return true;
                }
                catch (Exception e)
                {
                    logger.ErrorException("Thumbnail not created.", e);
                    return false;
                }
            });

            return result ? outputFile : null;
        }

        private static bool IsXP_OS
        {
            get { return Environment.OSVersion.Version < new Version(6, 0); }
        }

        //create a thumbnail at every x% of the video length 
        public static async Task<string[]> MakeThumbnails(ILogger logger, DirectoryInfo toolDir, FileInfo inputFile, DirectoryInfo outputDir, int thumbCount)
        {
            if (inputFile?.Directory == null || thumbCount < 1)
            {
                return null;
            }

            // On the early return below, the array holds thumbCount nulls.
            var outputFiles = new string[thumbCount];

            if (IsXP_OS) 
            { 
                return outputFiles; 
            }

            var ffprobe = new FFProbe { ToolPath = toolDir.FullName };
            var mediainfo = ffprobe.GetMediaInfo(inputFile.FullName);
            var secs = (float)mediainfo.Duration.TotalSeconds;

            var ffmpeg = new FFMpegConverter { FFMpegToolPath = toolDir.FullName };
            for (var i = 0; i < thumbCount; i++)
            {
                var outputFile = new FileInfo(Path.Combine(outputDir.FullName, $"{inputFile.Name}_thumb{i}.jpeg"));

                if (!outputFile.Exists)
                {
                    // The first thumbnail uses ffmpeg's default time, and frame i sits at
                    // secs*(i-0.1)/(thumbCount-1). For example, 100 s and 5 thumbs give 22.5 s for
                    // i=1 and 97.5 s for i=4, staying before the end. With thumbCount 1 only i=0
                    // runs, so there is no division by zero.
                    var thumbnailTime = i == 0 ? (float?)null : secs * (i - .1f) / (thumbCount - 1);

                    await TaskEx.Run(() =>
                    {
                        try
                        {
                            ffmpeg.GetVideoThumbnail(inputFile.FullName, outputFile.FullName, thumbnailTime);
                        }
                        catch (Exception e)
                        {
                            logger.ErrorException("Thumbnail not created.", e);
                        }
                    });
                }

                outputFiles[i] = outputFile.FullName;
            }

            return outputFiles;
        }
    }
}
