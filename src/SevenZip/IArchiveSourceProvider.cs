using System;
using System.IO;

namespace SevenZip
{
    /// <summary>
    ///  The common archive files list provider interface.
    /// </summary>
    public interface IArchiveSourceProvider
    {
        /// <summary>
        /// Gets the total bytes count within all files from archive's source.
        /// </summary>
        long BytesCount { get;}

        /// <summary>
        /// Gets the actual fields count in the archive's source.
        /// </summary>
        int ActualFilesCount { get;}

        /// <summary>
        /// Gets the file size of the file by the specified index.
        /// Can return 0 on error.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File size in bytes.</returns>
        ulong GetFileSize(uint index);

        /// <summary>
        /// Gets the file attribute of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File attributes value.</returns>
        uint GetAttribute(uint index);

        /// <summary>
        /// Gets or sets boolean indicating wethwe directory structure is kept.
        /// </summary>
        bool _directoryStructure { get; set; }


        /// <summary>
        /// Gets the file path of the file by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>File path.</returns>
        string GetPath(uint index);

        /// <summary>
        /// Gets boolean value indicating whether the file by the specified index is directory or not.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>True if it's a directory; false otherwise.</returns>
        bool IsDirectory(uint index);

        /// <summary>
        /// Gets the last access file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last accese file time.</returns>
        DateTime GetLastAccessTime(uint index);

        /// <summary>
        /// Gets the last write file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The last write time.</returns>
        DateTime GetLastWriteTime(uint index);

        /// <summary>
        /// Gets the creation file time by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file creation time.</returns>
        DateTime GetCreationTime(uint index);

        /// <summary>
        /// Gets the file type extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The file type extension.</returns>
        string GetExtension(uint index);

        /// <summary>
        /// Gets the file name extension by the specified index.
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        string GetName(uint index);

        /// <summary>
        /// Gets the <see cref="System.IO.Stream">stream</see> to read the file contents from 
        /// (actual for compressing).
        /// Returns null if there was an error, or .
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns></returns>
        Stream GetStream(uint index);

        /// <summary>
        /// Gets the <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> to read the file contents
        /// from (actual for compressing).
        /// </summary>
        /// <param name="index">The file index.</param>
        /// <returns>The <see cref="SevenZip.InStreamWrapper">input stream wrapper</see> object.</returns>
        object GetWrapperStream(uint index);
    }
}
