using System;
using System.IO;

namespace SevenZip
{
    /// <summary>
    /// The input stream wrapper to read the file contents from (actual for compressing).
    /// </summary>
    internal sealed class InStreamWrapper : IDisposable
    {
        private readonly Stream _baseStream;
        private readonly bool _disposeStream;

        /// <summary>
        /// Wraps the stream; with disposeStream true, disposing the wrapper disposes the stream too.
        /// </summary>
        public InStreamWrapper(Stream baseStream, bool disposeStream)
        {
            _baseStream = baseStream;
            _disposeStream = disposeStream;
        }

        /// <summary>
        /// Reads up to count bytes of the wrapped stream into data.
        /// </summary>
        /// <returns>How many bytes were read; 0 at the end of the stream.</returns>
        public int Read(byte[] data, int count)
        {
            return _baseStream.Read(data, 0, count);
        }

        /// <summary>
        /// Disposes the wrapped stream only when the wrapper was made to own it.
        /// </summary>
        public void Dispose()
        {
            if (_disposeStream)
            {
                _baseStream.Dispose();
            }
        }
    }
}
