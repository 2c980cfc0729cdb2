/*
 * Builds each of the three archive source providers from the command-line paths and prints, for
 * every entry, its path, directory flag, size, extension and how many bytes its wrapper stream
 * yields. RootFilesInfoProvider receives one FileInfo per argument, and StreamDictProvider
 * receives opened file streams with directories mapped to null. OneStreamProvider then gets a
 * fresh stream on the first existing file. Print reads all three providers through
 * IArchiveSourceProvider alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SevenZip;

namespace Example
{
    /// <summary>
    /// Plays the archive code's part: sets the source providers up through Init, then reads
    /// every entry through IArchiveSourceProvider.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- PATH...");
                // A nonzero exit code signals that no paths were given.
                return 1;
            }

            var rootFiles = new RootFilesInfoProvider();
            // Set before printing so GetPath keeps the folders below the stripped prefix instead
            // of giving bare file names.
            rootFiles._directoryStructure = true;
            // The second argument is the length of the current directory plus its separator, the
            // prefix cut from each path; with a current directory of "/home/x" that is 8
            // characters.
            rootFiles.Init(Array.ConvertAll(args, path => new FileInfo(path)),
                (Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar).Length);
            // Every argument is an index here, including paths that do not exist; those have no
            // wrapper and print "no stream".
            Print("RootFilesInfoProvider", rootFiles, args.Length);

            // Paths that are neither file nor directory are skipped, and a repeated path keeps one
            // key, so the count can be lower than args.Length.
            var streams = new Dictionary<string, Stream>();
            string firstFile = null;
            foreach (string path in args)
            {
                if (File.Exists(path))
                {
                    streams[path] = File.OpenRead(path);
                    firstFile ??= path;
                }
                else if (Directory.Exists(path))
                {
                    // A null stream is how StreamDictProvider marks an entry as a directory.
                    streams[path] = null;
                }
            }
            var streamDict = new StreamDictProvider();
            streamDict.Init(streams);
            Print("StreamDictProvider", streamDict, streams.Count);

            // A new stream is opened because the dictionary's stream for this file has already
            // been read to its end by Print.
            if (firstFile != null)
            {
                using FileStream stream = File.OpenRead(firstFile);
                var oneStream = new OneStreamProvider();
                oneStream.Init(stream);
                Print("OneStreamProvider", oneStream, 1);
            }
            return 0;
        }

        private static void Print(string name, IArchiveSourceProvider provider, int entries)
        {
            Console.WriteLine($"{name}: {provider.ActualFilesCount} files, {provider.BytesCount} bytes");
            var buffer = new byte[4096];
            for (uint i = 0; i < entries; i++)
            {
                Console.Write($"  {provider.GetPath(i)} directory={provider.IsDirectory(i)} " +
                    $"size={provider.GetFileSize(i)} extension=\"{provider.GetExtension(i)}\" ");
                using var wrapper = (InStreamWrapper)provider.GetWrapperStream(i);
                if (wrapper == null)
                {
                    Console.WriteLine("no stream");
                    continue;
                }
                long total = 0;
                // Read returns 0 at the end of the stream, which ends the loop.
                for (int read; (read = wrapper.Read(buffer, buffer.Length)) > 0; )
                {
                    total += read;
                }
                Console.WriteLine($"read {total} bytes");
            }
        }
    }
}
