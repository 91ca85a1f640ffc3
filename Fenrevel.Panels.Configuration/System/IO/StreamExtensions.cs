/*
 * Extends Stream with reading and writing of flash structures and lists of them. The list readers
 * read a header, then read items until structLength bytes from the start are covered. If the last
 * item runs past that length, they drop it and seek back. The writers emit only the items. Ushort
 * values go through BitConverter in the machine's byte order on both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel;
using Fenrevel.Panels.Configuration.PanelFlash;

namespace System.IO
{
    public static class StreamExtensions
    {
        #region Read

        /// <summary>
        /// Creates the instance through Activator, so T needs a public parameterless constructor.
        /// If Deserialize throws, the exception is caught and the partly filled instance is
        /// returned, with the stream left where reading stopped.
        /// </summary>
        public static T ReadStruct<T>(this Stream stream)
            where T : class, IFlashSerializable
        {
            var result = Activator.CreateInstance<T>();
            try
            {
                result.Deserialize(stream);
            }
            catch
            {
                // ignored
            }

            return result;
        }

        public static IEnumerable<TItem> ReadValueList<THeader, TItem>(this Stream stream, int structLength)
            where THeader : class, IFlashSerializable
            where TItem : struct
        {
            // The unboxing casts further down only work for ushort, so any other item type is
            // rejected before anything is read.
            if (typeof(TItem) != typeof(ushort))
                throw new ArgumentException("ReadValueList only supports ushort as the array element type");

            var start = stream.Position;
            stream.ReadStruct<THeader>();
            var array = new List<TItem>();
            while ((stream.Position - start) < structLength)
            {
                var itemRawValue = new byte[2];
                // Values are decoded with BitConverter, so they use the byte order of the machine
                // running the code. A stream that ends before the record does is an error.
                if (stream.Read(itemRawValue, 0, itemRawValue.Length) == 0)
                    throw new EndOfStreamException();
                array.Add((TItem)(object)BitConverter.ToUInt16(itemRawValue, 0));
            }
            // The remainder is negative when the last value ran past the end. For example, with
            // structLength 11 and a 4-byte header, values are read at offsets 4, 6, 8 and 10,
            // reading stops at 12, the value read at 10 is dropped, and the stream seeks back one
            // byte. structLength must not be smaller than the header, or the list is empty when an
            // item must be dropped.
            structLength -= (int)(stream.Position - start);
            if (structLength != 0)
            {
                array.RemoveAt(array.Count - 1);
                stream.Seek(structLength, SeekOrigin.Current);
            }
            return array.ToArray();
        }

        public static IEnumerable<TItem> ReadStructList<THeader, TItem>(this Stream stream, int structLength)
            where THeader : class, IFlashSerializable
            where TItem : class, IFlashSerializable
        {
            var start = stream.Position;
            stream.ReadStruct<THeader>();
            var array = new List<TItem>();
            // A zero-length item would loop forever here, so every item type must read at least
            // one byte; a stream that ends first is an error.
            while ((stream.Position - start) < structLength)
            {
                // This check and the Seek below need a stream that supports Length and seeking.
                if (stream.Position >= stream.Length)
                    throw new EndOfStreamException();
                array.Add(stream.ReadStruct<TItem>());
            }
            // Same trim as ReadValueList: an item that crossed the end is dropped, and the stream
            // is moved back to exactly start plus structLength.
            structLength -= (int)(stream.Position - start);
            if (structLength != 0)
            {
                array.RemoveAt(array.Count - 1);
                stream.Seek(structLength, SeekOrigin.Current);
            }
            return array.ToArray();
        }

        #endregion


        #region Write

        public static void WriteStruct<T>(this Stream stream, T structure)
            where T : class, IFlashSerializable
        {
            structure.Serialize(stream);
        }

        /// <summary>
        /// Writes each value's two BitConverter bytes back to back, with no header, mirroring the
        /// items ReadValueList decodes.
        /// </summary>
        public static void WriteValueList<T>(this Stream stream, IEnumerable<T> structures)
            where T : struct
        {
            if (typeof(T) != typeof(ushort))
                throw new ArgumentException("WriteValueList only supports ushort as the array element type");

            structures
                .ForEach(s =>
                {
                    stream.WriteBytes(BitConverter.GetBytes((ushort)(object)s));
                });
        }

        /// <summary>
        /// Writes each structure in turn through its own Serialize, with no header or length.
        /// </summary>
        public static void WriteStructList<T>(this Stream stream, IEnumerable<T> structures)
            where T : class, IFlashSerializable
        {
            structures
                .ForEach(s =>
                {
                    stream.WriteStruct(s);
                });
        }

        private static void WriteBytes(this Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        #endregion
    }
}
