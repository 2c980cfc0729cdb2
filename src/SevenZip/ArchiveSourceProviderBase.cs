using System;
using System.IO;

namespace SevenZip
{
    /// <summary>
    /// The base class for archive files list providers (in-disk storage).
    /// </summary>
    public class ArchiveSourceProviderBase : IArchiveSourceProvider
    {
        /// <summary>
        /// Sum of source sizes. -1 marks an unknown size.
        /// </summary>
        internal long _bytesCount = 0;
        /// <summary>
        /// Number of entries that are not directories.
        /// </summary>
        internal int _actualFilesCount;

        /// <summary>
        /// Gets the total bytes count within all files from archive's source.
        /// </summary>
        public long BytesCount
        {
            get
            {
                return _bytesCount;
            }
        }

        /// <summary>
        /// Gets the actual fields count in the archive's source.
        /// </summary>
        public int ActualFilesCount
        {
            get
            {
                return _actualFilesCount;
            }
        }

        /// <summary>
        /// Gets or sets boolean indicating wethwe directory structure is kept.
        /// </summary>
        public bool _directoryStructure { get; set; }

        /// <summary>
        /// Gets the file size of the file by the specified index.
        /// Can return 0 on error.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File size in bytes.</returns>
        public virtual ulong GetFileSize(uint index)
        {
            // The base has one source, so every index reports the total byte count. An unknown
            // total (-1) is reported as 0.
            if (_bytesCount > 0)
            {
                return (ulong)_bytesCount;
            }
            return 0;
        }

        /// <summary>
        /// Gets the file attribute of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File attributes value.</returns>
        public virtual uint GetAttribute(uint index)
        {
            return (uint)FileAttributes.Normal;
        }

        /// <summary>
        /// Gets the file path of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File path.</returns>
        public virtual string GetPath(uint index)
        {
            return null;
        }

        /// <summary>
        /// Gets boolean value indicating whether the file by the specified index is directory or not.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>True if it's a directory; false otherwise.</returns>
        public virtual bool IsDirectory(uint index)
        {
            return false;
        }

        /// <summary>
        /// Gets the last access file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last accese file time.</returns>
        public virtual DateTime GetLastAccessTime(uint index)
        {
            // Falls back to the current time when the source has no timestamps.
            return DateTime.Now;
        }

        /// <summary>
        /// Gets the last write file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last write time.</returns>
        public virtual DateTime GetLastWriteTime(uint index)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Gets the creation file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file creation time.</returns>
        public virtual DateTime GetCreationTime(uint index)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Gets the file type extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file type extension.</returns>
        public virtual string GetExtension(uint index)
        {
            return "";
        }

        /// <summary>
        /// Gets the file name extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public virtual string GetName(uint index)
        {
            return "";
        }

        /// <summary>
        /// Gets the <see cref="System.IO.Stream">stream</see> to read the file contents from 
        /// (actual for compressing).
        /// Returns null if there was an error, or .
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public virtual Stream GetStream(uint index)
        {
            return null;
        }

        /// <summary>
        /// Gets the <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> to read the file contents
        /// from (actual for compressing).
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> object.</returns>
        public virtual object GetWrapperStream(uint index)
        {
            // Wraps only a stream that exists. A null stream becomes a null wrapper.
            Stream strm = GetStream(index);
            if (strm != null)
            {
                return new InStreamWrapper(strm, true);
            }
            return null;
        }
    }

    /// <summary>
    /// The files info class provider.
    /// </summary>
    public class FilesInfoProviderBase : ArchiveSourceProviderBase
    {
        internal FileInfo[] _files;

        /// <summary>
        /// Gets the file size of the file by the specified index.
        /// Can return 0 on error.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File size in bytes.</returns>
        public override ulong GetFileSize(uint index)
        {
            // Directories report 0, since FileInfo.Length throws for a directory.
            if ((_files[index].Attributes & FileAttributes.Directory) != 0)
            {
                return 0;
            }
            return (ulong)_files[index].Length;
        }

        /// <summary>
        /// Gets the file attribute of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File attributes value.</returns>
        public override uint GetAttribute(uint index)
        {
            return (uint)(_files[index].Attributes);
        }

        /// <summary>
        /// Gets the file path of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File path.</returns>
        public override string GetPath(uint index)
        {
            return _files[index].Name;
        }

        /// <summary>
        /// Gets boolean value indicating whether the file by the specified index is directory or not.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>True if it's a directory; false otherwise.</returns>
        public override bool IsDirectory(uint index)
        {
            return (_files[index].Attributes & FileAttributes.Directory) == FileAttributes.Directory;
        }

        /// <summary>
        /// Gets the last access file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last accese file time.</returns>
        public override DateTime GetLastAccessTime(uint index)
        {
            return _files[index].LastAccessTime;
        }

        /// <summary>
        /// Gets the last write file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last write time.</returns>
        public override DateTime GetLastWriteTime(uint index)
        {
            return _files[index].LastWriteTime;
        }

        /// <summary>
        /// Gets the creation file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file creation time.</returns>
        public override DateTime GetCreationTime(uint index)
        {
            return _files[index].CreationTime;
        }

        /// <summary>
        /// Gets the file type extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file type extension.</returns>
        public override string GetExtension(uint index)
        {
            string extension = _files[index].Extension;
            // FileInfo.Extension includes the dot, which is removed here: ".txt" becomes "txt". An
            // empty extension is returned unchanged.
            return extension.Length > 0 ? extension.Substring(1) : extension;
        }

        /// <summary>
        /// Gets the file name extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public override string GetName(uint index)
        {
            return _files[index].Name;
        }

        /// <summary>
        /// Gets the <see cref="System.IO.Stream">stream</see> to read the file contents from 
        /// (actual for compressing).
        /// Returns null if there was an error, or .
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public override Stream GetStream(uint index)
        {
            FileInfo info = _files[index];
            Stream strm = null;
            // A missing file yields null rather than an exception.
            if (File.Exists(info.FullName))
            {
                // FileShare.ReadWrite lets other processes keep the file open, even for writing,
                // while it is read.
                strm = new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            return strm;
        }
    }

    /// <summary>
    /// The root file info provider.
    /// </summary>
    public class RootFilesInfoProvider : FilesInfoProviderBase
    {
        internal int _rootLength;

        internal void Init(FileInfo[] files, int rootLength)
        {
            _files = files;
            _rootLength = rootLength;
            // A null list leaves both counts at zero.
            if (files != null)
            {
                foreach (FileInfo curFile in files)
                {
                    // Missing files are left out of the counts but stay in _files, so indices
                    // still match the caller's list.
                    if (curFile.Exists)
                    {
                        _bytesCount += curFile.Length;
                        if ((curFile.Attributes & FileAttributes.Directory) == 0)
                        {
                            _actualFilesCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the file path of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File path.</returns>
        public override string GetPath(uint index)
        {
            string path = null;
            FileInfo file = _files[index];
            // Without directory structure, only the bare name is stored, so files with the same
            // name from different folders get the same path.
            if (_directoryStructure)
            {
                if (_rootLength > 0)
                {
                    // Strips the first _rootLength characters of the full path, so with
                    // "C:\data\sub\a.txt" and a root length of 8 the entry path is "sub\a.txt".
                    // Throws if the root length exceeds the path length.
                    path = file.FullName.Substring(_rootLength);
                }
                else
                {
                    // With no root length, the second character of the full path is dropped and
                    // the first is kept; "C:\data\a.txt" becomes "C\data\a.txt".
                    path = file.FullName[0] + file.FullName.Substring(2);
                }
            }
            else
            {
                path = file.Name;
            }
            return path;
        }
    }

    /// <summary>
    /// The one archive <see cref="System.IO.Stream">stream</see> provider.
    /// </summary>
    public class OneStreamProvider : ArchiveSourceProviderBase
    {
        private InStreamWrapper _fileStream;

        /// <summary>
        /// Always one entry. The stream is wrapped once here and never reopened.
        /// </summary>
        internal void Init(Stream stream)
        {
            _fileStream = new InStreamWrapper(stream, false);
            _actualFilesCount = 1;
            try
            {
                _bytesCount = stream.Length;
            }
            catch (NotSupportedException)
            {
                // A size of -1 means unknown; the base GetFileSize then reports 0 for it.
                _bytesCount = -1;
            }
            try
            {
                // Rewinds so compression reads the content from the start, not from the caller's
                // current position.
                stream.Seek(0, SeekOrigin.Begin);
            }
            catch (NotSupportedException)
            {
                // A stream that cannot seek is also marked as unknown size, even when its Length
                // was readable.
                _bytesCount = -1;
            }
        }

        /// <summary>
        /// Gets the <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> to read the file contents
        /// from (actual for compressing).
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> object.</returns>
        public override object GetWrapperStream(uint index)
        {
            // Returns the same wrapper for every index and on every call, unlike the base, which
            // builds a new wrapper each time.
            return _fileStream;
        }
    }

    /// <summary>
    /// The <see cref="System.IO.Stream">stream</see> dictionary provider class.
    /// </summary>
    public class StreamDictProvider : ArchiveSourceProviderBase
    {
        private Stream[] _streams;
        private string[] _entries;

        internal void Init(System.Collections.Generic.Dictionary<string, Stream> streamDict)
        {
            _streams = new Stream[streamDict.Count];
            // A dictionary lists Values and Keys in the same order, so _streams[i] stays paired
            // with the name in _entries[i].
            streamDict.Values.CopyTo(_streams, 0);
            _entries = new string[streamDict.Count];
            streamDict.Keys.CopyTo(_entries, 0);
            foreach (Stream strm in _streams)
            {
                // Null streams stand for directories: they add no bytes and are not counted as
                // files. A stream whose Length is unsupported throws here.
                if (strm != null)
                {
                    _bytesCount += strm.Length;
                    _actualFilesCount++;
                }
            }
        }

        /// <summary>
        /// Gets the file size of the file by the specified index.
        /// Can return 0 on error.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File size in bytes.</returns>
        public override ulong GetFileSize(uint index)
        {
            // _streams is null only before Init, and then the base defaults apply.
            if (_streams == null)
            {
                return base.GetFileSize(index);
            }
            else if (_streams[index] != null)
            {
                return (ulong)_streams[index].Length;
            }
            return 0;
        }

        /// <summary>
        /// Gets the file attribute of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File attributes value.</returns>
        public override uint GetAttribute(uint index)
        {
            if (_streams == null)
            {
                return base.GetAttribute(index);
            }
            else if (_streams[index] != null)
            {
                return (uint)FileAttributes.Normal;
            }
            // A null stream is reported as a directory, which matches IsDirectory.
            return (uint)FileAttributes.Directory;
        }

        /// <summary>
        /// Gets the file path of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File path.</returns>
        public override string GetPath(uint index)
        {
            if (_entries != null)
            {
                return _entries[index];
            }
            return base.GetPath(index);
        }

        /// <summary>
        /// Gets boolean value indicating whether the file by the specified index is directory or not.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>True if it's a directory; false otherwise.</returns>
        public override bool IsDirectory(uint index)
        {
            if (_streams == null)
            {
                return false;
            }
            return _streams[index] == null;
        }

        /// <summary>
        /// Gets the file type extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file type extension.</returns>
        public override string GetExtension(uint index)
        {
            if (_entries != null)
            {
                // Path.GetExtension keeps the leading dot, so "docs/a.txt" gives ".txt". A name
                // with no extension gives "".
                return Path.GetExtension(_entries[index]);
            }
            return "";
        }

        /// <summary>
        /// Gets the file name extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public override string GetName(uint index)
        {
            // Throws if Init was not called, because _entries is then null.
            return _entries[index];
        }

        /// <summary>
        /// Gets the <see cref="System.IO.Stream">stream</see> to read the file contents from 
        /// (actual for compressing).
        /// Returns null if there was an error, or .
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        public override Stream GetStream(uint index)
        {
            return _streams[index];
        }
    }
}
