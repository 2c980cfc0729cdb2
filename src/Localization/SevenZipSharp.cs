/*
 * Builds a lookup from message codes to text fetched by number from StringStore, and provides a
 * range encoder that writes an arithmetic-coded byte stream, along with two interfaces for writing
 * and setting coder properties. The encoder works in a fixed order: SetStream, then Init, then any
 * encoding calls, then FlushData and FlushStream, and finally ReleaseStream. Low, Range, cache and
 * cacheSize are shared by every encoding method and carry state from one call to the next.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using SevenZip;

using SevenZip.Sdk;

namespace Localization {
	internal static class MessageTable 
	{
		/// <summary>
		/// Each value is fetched from StringStore once, when the class is first initialised, so
		/// later lookups do not call StringStore again. Codes with no entry are absent from the
		/// table.
		/// </summary>
		public static readonly Dictionary<MessageCodes.MessageCode, string> Messages = new Dictionary<MessageCodes.MessageCode, string>(46)
		{
			{(MessageCodes.MessageCode)3, EncodedStrings.StringStore.Get(11546)},
			{(MessageCodes.MessageCode)4, EncodedStrings.StringStore.Get(11558)},
			{(MessageCodes.MessageCode)6, EncodedStrings.StringStore.Get(11570)},
			{(MessageCodes.MessageCode)7, EncodedStrings.StringStore.Get(11586)},
			{(MessageCodes.MessageCode)8, EncodedStrings.StringStore.Get(11598)},
			{(MessageCodes.MessageCode)9, EncodedStrings.StringStore.Get(11624)},
			{(MessageCodes.MessageCode)10, EncodedStrings.StringStore.Get(11648)},
			{(MessageCodes.MessageCode)11, EncodedStrings.StringStore.Get(11666)},
			{(MessageCodes.MessageCode)12, EncodedStrings.StringStore.Get(11686)},
			{(MessageCodes.MessageCode)13, EncodedStrings.StringStore.Get(11706)},
			{(MessageCodes.MessageCode)14, EncodedStrings.StringStore.Get(11720)},
			{(MessageCodes.MessageCode)15, EncodedStrings.StringStore.Get(11742)},
			{(MessageCodes.MessageCode)16, EncodedStrings.StringStore.Get(11764)},
			{(MessageCodes.MessageCode)17, EncodedStrings.StringStore.Get(11792)},
			{(MessageCodes.MessageCode)18, EncodedStrings.StringStore.Get(11818)},
			{(MessageCodes.MessageCode)19, EncodedStrings.StringStore.Get(11852)},
			{(MessageCodes.MessageCode)20, EncodedStrings.StringStore.Get(11862)},
			{(MessageCodes.MessageCode)21, EncodedStrings.StringStore.Get(11874)},
			{(MessageCodes.MessageCode)22, EncodedStrings.StringStore.Get(11886)},
			{(MessageCodes.MessageCode)23, EncodedStrings.StringStore.Get(11902)},
			{(MessageCodes.MessageCode)24, EncodedStrings.StringStore.Get(11920)},
			{(MessageCodes.MessageCode)25, EncodedStrings.StringStore.Get(11946)},
			{(MessageCodes.MessageCode)26, EncodedStrings.StringStore.Get(11958)},
			{(MessageCodes.MessageCode)27, EncodedStrings.StringStore.Get(11972)},
			{(MessageCodes.MessageCode)28, EncodedStrings.StringStore.Get(11986)},
			{(MessageCodes.MessageCode)29, EncodedStrings.StringStore.Get(12004)},
			{(MessageCodes.MessageCode)30, EncodedStrings.StringStore.Get(12024)},
			{(MessageCodes.MessageCode)31, EncodedStrings.StringStore.Get(12040)},
			{(MessageCodes.MessageCode)32, EncodedStrings.StringStore.Get(12092)},
			{(MessageCodes.MessageCode)33, EncodedStrings.StringStore.Get(12132)},
			{(MessageCodes.MessageCode)34, EncodedStrings.StringStore.Get(12168)},
			{(MessageCodes.MessageCode)35, EncodedStrings.StringStore.Get(12184)},
			{(MessageCodes.MessageCode)36, EncodedStrings.StringStore.Get(12204)},
			{(MessageCodes.MessageCode)37, EncodedStrings.StringStore.Get(12220)},
			{(MessageCodes.MessageCode)38, EncodedStrings.StringStore.Get(12234)},
			{(MessageCodes.MessageCode)39, EncodedStrings.StringStore.Get(12270)},
			{(MessageCodes.MessageCode)40, EncodedStrings.StringStore.Get(12308)},
			{(MessageCodes.MessageCode)41, EncodedStrings.StringStore.Get(12330)},
			{(MessageCodes.MessageCode)42, EncodedStrings.StringStore.Get(12346)},
			{(MessageCodes.MessageCode)43, EncodedStrings.StringStore.Get(12370)},
			{(MessageCodes.MessageCode)44, EncodedStrings.StringStore.Get(12380)},
			{(MessageCodes.MessageCode)45, EncodedStrings.StringStore.Get(12410)},
			{(MessageCodes.MessageCode)46, EncodedStrings.StringStore.Get(12438)},
			{(MessageCodes.MessageCode)4353, EncodedStrings.StringStore.Get(12458)},
			{(MessageCodes.MessageCode)4354, EncodedStrings.StringStore.Get(12482)}
		};
	}
}

namespace RangeCoding 
{
	internal class RangeEncoder 
	{
		/// <summary>
		/// This byte is held back from the stream because a later carry out of Low may still
		/// increment it.
		/// </summary>
		private byte cache;
		/// <summary>
		/// Counts the pending bytes: the cached byte plus any 0xFF bytes queued behind it that the
		/// same carry could also change.
		/// </summary>
		private uint cacheSize;
		public ulong Low;
		public uint Range;
		private long startPosition;
		private Stream stream;
	
	    public void SetStream(Stream outStream)
	    {
	        stream = outStream;
	    }

	    public void ReleaseStream()
	    {
	        stream = null;
	    }

	    public void Init()
	    {
	        // GetProcessedSize measures output from this position, so Init must be called after
	        // SetStream.
	        startPosition = stream.Position;
	        Low = 0uL;
	        Range = uint.MaxValue;
	        // With cacheSize 1 and cache 0, the first byte written is 0 plus any carry.
	        cacheSize = 1u;
	        cache = 0;
	    }

	    public void FlushData()
	    {
	        // Five shifts push out the four bytes still held in Low and release the pending cached
	        // bytes.
	        for (int i = 0; i < 5; i++)
	        {
	            ShiftLow();
	        }
	    }

	    public void FlushStream()
	    {
	        stream.Flush();
	    }

	    public void ShiftLow()
	    {
	        // Bytes are written when the top byte of the low 32 bits is below 0xFF, so no carry
	        // can reach it, or when bit 32 already holds a carry. In any other case the top byte
	        // is 0xFF and stays pending. For example, with Low = 0x1_00001234, the code writes
	        // cache+1 and then 0xFF+1, which wraps to 0x00, for each queued byte.
	        if ((uint)Low < 4278190080u || (Low >> 32) == 1)
	        {
	            byte b = cache;
	            do
	            {
	                stream.WriteByte((byte)(b + (Low >> 32)));
	                b = byte.MaxValue;
	            }
	            while (--cacheSize != 0);
	            cache = (byte)(Low >> 24);
	        }
	        cacheSize++;
	        // Casting to uint first drops the carry bit, and the uint shift then discards the old
	        // top byte.
	        Low = (uint)Low << 8;
	    }

	    public void EncodeDirectBits(uint value, int bitCount)
	    {
	        // Bits go out most significant first, and a bitCount of zero or less writes nothing.
	        for (int bit = bitCount - 1; bit >= 0; bit--)
	        {
	            Range >>= 1;
	            if (((value >> bit) & 1u) == 1)
	            {
	                Low += Range;
	            }
	            // Renormalising whenever Range falls below 2^24 keeps at least 24 bits of
	            // precision before the next bit is encoded.
	            if (Range < 16777216)
	            {
	                Range <<= 8;
	                ShiftLow();
	            }
	        }
	    }

	    public long GetProcessedSize()
	    {
	        // Adds the bytes already written, the pending bytes and the 4 bytes still inside Low.
	        // Right after Init this gives 5, which matches the bytes FlushData would write.
	        return cacheSize + stream.Position - startPosition + 4;
	    }
	}
}

namespace CoderContracts 
{
	internal interface ICoderPropertiesWriter 
	{
        void WriteCoderProperties(Stream output);
    }
}

namespace StreamLayout 
{
	internal struct StreamCursor 
	{
		private uint position;
		private IntPtr buffer;
	}
}

namespace CoderSettings 
{
	internal interface ICoderPropertiesSetter 
	{
        /// <summary>
        /// Property ids and their values are passed as two separate arrays.
        /// </summary>
        void SetCoderProperties(CoderPropId[] propIDs, object[] properties);
    }
}
