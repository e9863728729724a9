using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

static partial class StringDecryptor
{
    /// <summary>
    /// What the static constructor learned about the frame that triggered type initialization.
    /// </summary>
    [Flags]
    enum GuardFlags
    {
        ReflectionCaller = 1,
        KnownCaller = 2,
        UnknownCaller = 4
    }

    private sealed partial class ResourceStream
    {
        /// <summary>
        /// Reads two bytes, lowest first.
        /// </summary>
        public short ReadInt16()
        {
            source.Read(buffer, 0, 2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        /// <summary>
        /// Reads four bytes, lowest first.
        /// </summary>
        public int ReadInt32()
        {
            source.Read(buffer, 0, 4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        public byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            source.Read(bytes, 0, count);
            return bytes;
        }

        [SpecialName]
        public Stream BaseStream()
        {
            return source;
        }

        public void Close()
        {
            source.Close();
        }
    }

    /// <summary>
    /// Yields Seed once. It is its own enumerator, so GetEnumerator hands out this object.
    /// </summary>
    private sealed class SeedBuffer : IEnumerable<int>, IEnumerator<int>
    {
        internal int Seed;

        int state;

        public SeedBuffer(int state)
        {
            this.state = state;
        }

        public IEnumerator<int> GetEnumerator()
        {
            state = 0;
            return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool MoveNext()
        {
            bool first = state == 0;
            state = -1;
            return first;
        }

        public int Current
        {
            get { return Seed; }
        }

        object IEnumerator.Current
        {
            get { return Seed; }
        }

        public void Reset()
        {
            state = 0;
        }

        public void Dispose()
        {
            state = -1;
        }
    }
}
