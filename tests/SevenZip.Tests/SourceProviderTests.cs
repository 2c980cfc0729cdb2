/*
 * Exercises the three source providers against a temporary directory that Dispose deletes.
 * RootFilesInfoProvider is given two real files and one missing one. It must count and size only
 * the real ones, cut the root prefix from paths and drop the dot from extensions.
 * OneStreamProvider must rewind its stream, give size -1 when the stream cannot seek, and hand out
 * one shared wrapper that leaves the stream open. StreamDictProvider must treat null streams as
 * directories and keep the dot in extensions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace SevenZip.Tests
{
    public sealed class SourceProviderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory; the
        /// trailing separator lets _root + "sub" form a child path.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory().FullName + Path.DirectorySeparatorChar;

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// One Read of up to 64 bytes is enough for the short contents used here; the using
        /// disposes the wrapper afterwards.
        /// </summary>
        private static string ReadThroughWrapper(object wrapper)
        {
            using var reader = (InStreamWrapper)wrapper;
            var buffer = new byte[64];
            int read = reader.Read(buffer, buffer.Length);
            return Encoding.ASCII.GetString(buffer, 0, read);
        }

        private RootFilesInfoProvider InitRootFiles()
        {
            Directory.CreateDirectory(_root + "sub");
            File.WriteAllText(Path.Combine(_root, "sub", "a.txt"), "hello");
            File.WriteAllText(_root + "noext", "abc");
            var provider = new RootFilesInfoProvider();
            // Passing _root.Length makes paths come out relative to the temporary root.
            provider.Init(new[]
            {
                new FileInfo(Path.Combine(_root, "sub", "a.txt")),
                new FileInfo(_root + "noext"),
                new FileInfo(_root + "missing.dat"),
            }, _root.Length);
            return provider;
        }

        [Fact]
        public void RootFiles_CountOnlyExistingFilesAndReadBackTheirContents()
        {
            var provider = InitRootFiles();

            Assert.Equal(2, provider.ActualFilesCount);
            // 8 is the 5 bytes of "hello" plus the 3 of "abc"; the missing file adds nothing.
            Assert.Equal(8, provider.BytesCount);
            Assert.Equal("hello", ReadThroughWrapper(provider.GetWrapperStream(0)));
            // Index 2, the missing file, is still addressable but has no stream.
            Assert.Null(provider.GetStream(2));
            Assert.Null(provider.GetWrapperStream(2));
        }

        [Fact]
        public void RootFiles_PathFollowsDirectoryStructureAndExtensionDropsTheDot()
        {
            var provider = InitRootFiles();

            // The flag is read when GetPath runs, so changing it after Init changes the result.
            provider._directoryStructure = true;
            Assert.Equal(Path.Combine("sub", "a.txt"), provider.GetPath(0));
            provider._directoryStructure = false;
            Assert.Equal("a.txt", provider.GetPath(0));
            Assert.Equal("txt", provider.GetExtension(0));
            // "noext" has no dot, so the extension is empty.
            Assert.Equal("", provider.GetExtension(1));
        }

        [Fact]
        public void OneStream_RewindsAndHandsOutOneWrapperThatLeavesTheStreamOpen()
        {
            var stream = new MemoryStream(Encoding.ASCII.GetBytes("content"));
            // Leaving the position at the end proves that Init seeks back to 0.
            stream.Seek(0, SeekOrigin.End);
            var provider = new OneStreamProvider();
            provider.Init(stream);

            Assert.Equal(1, provider.ActualFilesCount);
            Assert.Equal(7, provider.BytesCount);
            Assert.Equal(0, stream.Position);
            object wrapper = provider.GetWrapperStream(0);
            // Even index 3, beyond the single entry, returns the same wrapper object.
            Assert.Same(wrapper, provider.GetWrapperStream(3));
            Assert.Equal("content", ReadThroughWrapper(wrapper));
            // The stream can still be read after the wrapper was disposed, so that wrapper does
            // not own it.
            Assert.True(stream.CanRead);
        }

        private sealed class NoSeekStream : MemoryStream
        {
            public NoSeekStream() : base(new byte[10]) { }
            /// <summary>
            /// Throwing from Seek keeps Init from rewinding or measuring the stream.
            /// </summary>
            public override long Seek(long offset, SeekOrigin loc) => throw new NotSupportedException();
        }

        [Fact]
        public void OneStream_UnseekableStreamHasUnknownSize()
        {
            var provider = new OneStreamProvider();
            provider.Init(new NoSeekStream());

            Assert.Equal(-1, provider.BytesCount);
            // The unknown size shows up as 0 for the entry itself.
            Assert.Equal(0UL, provider.GetFileSize(0));
        }

        [Fact]
        public void StreamDict_NullStreamIsADirectoryAndNamesKeepTheirDot()
        {
            var provider = new StreamDictProvider();
            // The asserts expect indexes to follow the order in which the pairs were added.
            provider.Init(new Dictionary<string, Stream>
            {
                { "docs/a.txt", new MemoryStream(new byte[4]) },
                { "docs", null },
            });

            Assert.Equal(4, provider.BytesCount);
            Assert.Equal("docs/a.txt", provider.GetPath(0));
            Assert.Equal("docs", provider.GetPath(1));
            Assert.False(provider.IsDirectory(0));
            Assert.True(provider.IsDirectory(1));
            Assert.Equal((uint)FileAttributes.Normal, provider.GetAttribute(0));
            Assert.Equal((uint)FileAttributes.Directory, provider.GetAttribute(1));
            Assert.Equal(4UL, provider.GetFileSize(0));
            Assert.Equal(0UL, provider.GetFileSize(1));
            // Unlike RootFilesInfoProvider, this provider keeps the leading dot.
            Assert.Equal(".txt", provider.GetExtension(0));
        }
    }
}
