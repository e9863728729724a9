/*
 * Returns text by numeric id from an encrypted manifest resource of this assembly, caching decoded
 * strings under a lock. The static constructor inspects its caller and leaves a salt and flags.
 * The first Decrypt opens the resource and combines that salt, AssemblyChecksum.ComputeChecksum
 * and a SeedBuffer sequence into positionKey, which maps ids to stream offsets. Each entry has a
 * header with flags and a length, a keystream cipher chained on ciphertext, an optional token XOR
 * and optional decompression. guardState and check values from the caller checks decide whether
 * real text or a substitute comes back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;
using System.Threading;

static partial class StringDecryptor
{
    /// <summary>
    /// The public key token of this assembly, or null when it is unsigned; its eight bytes are
    /// XORed into decoded data.
    /// </summary>
    static byte[] tokenKey;
    /// <summary>
    /// One key used for every entry when the resource header gives a non-zero length; otherwise
    /// null, and each entry supplies its own key.
    /// </summary>
    static byte[] sharedKey;
    /// <summary>
    /// The per-entry key length used when there is no shared key; -1 means each entry stores its
    /// own length.
    /// </summary>
    static short sharedKeyLength;
    static int guardState;
    static Dictionary<int, string> cache;
    static ResourceStream stream;
    /// <summary>
    /// Set by the static constructor, then consumed and zeroed by the first key setup in Decrypt.
    /// </summary>
    static int callerSalt;
    static GuardFlags guardFlags;
    static int positionKey;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringDecryptor()
    {
        int salt;
        int baseValue = 619914707;
        int offset = -750294800 + baseValue;
        StringDecryptor.cache = new Dictionary<int, string>((baseValue ^ -590763374) - offset);
        int skip = 2;
        StackFrame stackFrame;
        // The inspected frame is frame 0 after skipping two frames; if that trace is too short,
        // frame 1 of a full trace is used instead.
        StackTrace stackTrace = new StackTrace(skip, false);
        skip -= 2;
        stackFrame = stackTrace.GetFrame(skip);
        int frameIndex = skip;
        if (stackFrame == null)
        {
            stackTrace = new StackTrace();
            frameIndex = 1;
            stackFrame = stackTrace.GetFrame(frameIndex);
        }

        salt = ~-(-~~-~-~(-1487950109 - baseValue ^ offset)) ^ ~-~-(-~~-(-~~((-1049422578 ^ baseValue) - offset)));
        MethodBase methodBase = stackFrame?.GetMethod();
        if (stackFrame != null)
        {
            salt ^= ~-~-(-~~-~(-803714201 + baseValue + offset));
        }

        Type declaringType = methodBase?.DeclaringType;
        // Each outcome XORs a different constant into salt and sets a flag. A reflection invoke
        // sets ReflectionCaller, a frame with no declaring type is judged by IsTrustedCaller, and
        // any other type sets KnownCaller.
        if (declaringType == typeof(RuntimeMethodHandle))
        {
            StringDecryptor.guardFlags = GuardFlags.ReflectionCaller | StringDecryptor.guardFlags;
            salt ^= 489535421 - baseValue - offset + skip;
        }
        else if (declaringType == null)
        {
            if (StringDecryptor.IsTrustedCaller(stackTrace, frameIndex))
            {
                salt ^= -~~-~-(-~~-~(590743818 ^ baseValue ^ offset)) - skip;
                StringDecryptor.guardFlags |= GuardFlags.KnownCaller;
            }
            else
            {
                StringDecryptor.guardFlags |= GuardFlags.UnknownCaller;
                salt ^= -~-~~-~-~-~(489497566 - baseValue - offset);
            }
        }
        else
        {
            salt ^= -~~-(-~-~~(-489552117 + baseValue ^ offset)) - skip;
            StringDecryptor.guardFlags |= GuardFlags.KnownCaller;
        }

        // The salt is added rather than assigned, and the stored value is what Decrypt later folds
        // into the key.
        StringDecryptor.callerSalt += salt;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        // The lock covers Decrypt as well as the lookup, because decoding moves the shared
        // stream's position and can rebuild the static keys.
        Dictionary<int, string> dictionary = StringDecryptor.cache;

        Monitor.Enter(dictionary);

        try
        {
            string result;
            if (StringDecryptor.cache.TryGetValue(id, out result))
            {
                return result;
            }

            // A miss is decoded with caching on; entries flagged to skip the cache are decoded
            // again on every request.
            return StringDecryptor.Decrypt(id, true);
        }
        finally
        {
            Monitor.Exit(dictionary);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static string Decrypt(int id, bool cacheResult)
    {
        int seed = 435174062;
        int mask = seed ^ 1226851418;
        string result = null;
        // The loop exists for redirect entries: one pass decodes a single entry, and a redirect
        // either returns a cached target or repeats with the new id.
        while (true)
        {
            int word;
            int key;
            StringBuilder builder;
            // Runs on first use or after the stream was closed: it opens the resource, checks the
            // caller again and rebuilds every key.
            if (stream == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Assembly keyAssembly = Assembly.GetCallingAssembly();
                guardState |= -919056836 - seed + mask;
                builder = new StringBuilder();
                word = seed + 1458054223 ^ mask;
                // Each 32-bit word supplies two UTF-16 characters, low half or high half first as
                // written. Six words and one final character give a 13-character resource name.
                builder.Append((char)word).Append((char)(word >> 16));
                word = -383788096 - seed + mask;
                builder.Append((char)word).Append((char)(word >> 16));
                word = 1764123729 ^ seed ^ mask;
                builder.Append((char)(word >> 16)).Append((char)word);
                word = 1458136138 + seed - mask;
                builder.Append((char)word).Append((char)(word >> 16));
                word = -383788097 - seed + mask;
                builder.Append((char)(word >> 16)).Append((char)word);
                word = seed + 1458005062 - mask;
                builder.Append((char)word).Append((char)(word >> 16));
                word = 1226859613 ^ seed ^ mask;
                builder.Append((char)word);
                Stream resource = executingAssembly.GetManifestResourceStream(builder.ToString());

                int skip = 2;
                // Repeats the static constructor's caller inspection, but here the outcome only
                // alters guardState.
                StackTrace trace = new StackTrace(skip, false);
                guardState ^= -1791008860 + seed + mask | skip;
                skip -= 2;
                StackFrame frame = trace.GetFrame(skip);
                int frameIndex = skip;
                if (frame == null)
                {
                    trace = new StackTrace();
                    frameIndex = 1;
                    frame = trace.GetFrame(frameIndex);
                }

                MethodBase method = frame != null ? frame.GetMethod() : null;
                guardState ^= skip + ((seed ^ 1226851802) - mask);
                Type callerType = method != null ? method.DeclaringType : null;
                if (frame == null)
                {
                    guardState ^= -920447891 - seed + mask;
                }

                bool untrusted = callerType == typeof(RuntimeMethodHandle);
                guardState ^= 920667046 + seed ^ mask;
                if (!untrusted)
                {
                    untrusted = callerType == null;
                    if (untrusted)
                    {
                        if (IsTrustedCaller(trace, frameIndex))
                        {
                            untrusted = false;
                        }
                        else
                        {
                            guardState ^= (1227091241 ^ seed) - mask;
                        }
                    }
                }

                if (untrusted == (trace != null))
                {
                    guardState = 32 ^ guardState;
                }

                guardState ^= 920661220 + seed ^ mask | 1 + skip;
                stream = new ResourceStream(resource);
                // A non-zero length means a shared key follows; zero means another short value
                // gives the per-entry key length instead.
                short keyLength = (short)(stream.ReadInt16() ^ (short)~-(-~-~~-~-~((1226864977 ^ seed) - mask)));
                if (keyLength == 0)
                {
                    sharedKeyLength = (short)(stream.ReadInt16() ^ (short)(-~-~~-(-~-~~(-920640993 - seed + mask))));
                }
                else
                {
                    sharedKey = stream.ReadBytes(keyLength);
                }

                keyAssembly = executingAssembly;
                AssemblyName assemblyName = GetAssemblyName(keyAssembly);
                tokenKey = GetPublicKeyToken(assemblyName);
                // callerSalt is read and then zeroed, so only this first key setup includes it.
                key = callerSalt;
                key ^= (-1153699349 ^ seed) - mask;
                callerSalt = 0;
                // ComputeChecksum's frame check lands on Decrypt, which is in this assembly, so
                // the computed checksum is used rather than 0.
                long checksum = AssemblyChecksum.ComputeChecksum();
                key ^= (int)checksum;
                key ^= 970763459 - seed + mask;
                key ^= seed + 572977206 ^ mask;
                int step = -920667089 - seed + mask;
                int mixed = key;
                IEnumerator<int> cursor = new SeedBuffer(seed ^ -1226851420 | mask) { Seed = mixed }.GetEnumerator();
                try
                {
                    // Each generated value is folded into mixed, and step shrinks by (mixed + 3)
                    // >> 8, so every value depends on all earlier ones.
                    while (cursor.MoveNext())
                    {
                        int value = cursor.Current;
                        mixed ^= value - step;
                        step -= mixed + 3 >> 8;
                    }
                }
                finally
                {
                    if (cursor != null)
                    {
                        cursor.Dispose();
                    }
                }

                int scaled = mixed + (seed + -829184662 + mask) ^ (seed ^ -1949710201) - mask;
                // The folded value is scaled and reduced by a modulus before being added to the
                // key.
                int adjustment = (seed + 920661931 ^ mask) * scaled % (1818757007 - seed - mask);
                key ^= ~-(-~~-~-~(-387265791 + seed + mask));
                key += adjustment;
                positionKey = key;
                guardState = guardState & (1189067560 ^ seed ^ mask) ^ seed + -1791008542 + mask;
                if (((int)guardFlags & -~-~-~~-~((seed ^ 1226851403) - mask)) == 0)
                {
                    guardState = seed + -1790971368 + mask;
                }
            }
            else
            {
                key = positionKey;
            }

            // One particular guardState value skips decoding and returns a three-character string
            // with '0' in the middle.
            if (guardState == (1791037436 - seed ^ mask))
            {
                char[] fallback = new char[3];
                fallback[0] = (char)(seed + -1791015242 + mask);
                fallback[1] = '0';
                fallback[2] = (char)(1791015258 - seed ^ mask);
                result = new string(fallback);
                return result;
            }

            // The offset is the id XORed with the key and constants, so an id is not itself an
            // offset and every lookup depends on positionKey.
            int position = id ^ (seed ^ -1456632716) + mask ^ key;
            position ^= -665454281 - seed - mask;
            stream.BaseStream().Position = position;

            byte[] entryKey;
            if (sharedKey != null)
            {
                entryKey = sharedKey;
            }
            else
            {
                short entryKeyLength;
                // A value of -1 means each entry begins with its own length, XORed with its
                // offset.
                if (sharedKeyLength == -1)
                {
                    entryKeyLength = (short)(stream.ReadInt16() ^ (seed ^ -1226864701 ^ mask) ^ position);
                }
                else
                {
                    entryKeyLength = sharedKeyLength;
                }

                if (entryKeyLength == 0)
                {
                    entryKey = null;
                }
                else
                {
                    entryKey = stream.ReadBytes(entryKeyLength);
                    for (int index = 0; index != entryKey.Length; index++)
                    {
                        // Key bytes are XORed with positionKey's bytes, lowest first, in a
                        // repeating cycle. Index 5 gives 5 & 3 = 1 and a shift of 8, so it uses
                        // the second-lowest byte.
                        entryKey[index] ^= (byte)(positionKey >> ((index & 3) << 3));
                    }
                }
            }

            int header = stream.ReadInt32() ^ position ^ -~-~-~~-~(540288294 + seed - mask) ^ key;
            // A marker header means the entry is an alias: the four bytes that follow, reordered
            // and XORed, give the target id. The decoded text is cached under the target id, not
            // the original, so the alias is resolved again on later requests.
            if (header == (-1226851420 ^ seed | mask))
            {
                byte[] redirect = stream.ReadBytes(4);
                id = -1410636417 + seed + mask ^ key;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                if (cache.TryGetValue(id, out result))
                {
                    return result;
                }

                continue;
            }

            // The header's flag bits select ASCII text, compression and no-caching; the remaining
            // bits give the entry's byte count.
            bool asciiText = (header & (-920632230 ^ seed) - mask) != 0;
            bool compressed = (header & (-153074618 + seed ^ mask)) != 0;
            bool skipCache = (header & -383796294 - seed + mask) != 0;
            header &= seed + 1189102661 - mask;

            byte[] data = stream.ReadBytes(header);
            byte keyByte = entryKey[1];
            int dataLength = data.Length;
            // previous starts as (11 + length) XOR (7 + keyByte). Each output byte is keyByte ^
            // cipher ^ (3 + previous) ^ noise, and previous then becomes the ciphertext byte.
            byte previous = (byte)(11 + dataLength ^ 7 + keyByte);
            uint generator = (entryKey[0] | (uint)entryKey[2] << 8) + ((uint)previous << 3);
            ushort noise = 0;
            for (int index = 0; index < dataLength; index++)
            {
                // The generator advances once per two bytes. Its upper 16 bits supply noise for an
                // even byte (low half) and the following odd byte (high half).
                if ((index & 1) == 0)
                {
                    generator = generator * (uint)((-1228734553 ^ seed) + mask) + (uint)(1793530597 - seed ^ mask);
                    noise = (ushort)(generator >> 16);
                }

                byte noiseByte = (byte)noise;
                noise >>= 8;
                byte cipher = data[index];
                data[index] = (byte)(keyByte ^ cipher ^ 3 + previous ^ noiseByte);
                previous = cipher;
            }

            if (tokenKey != null != !(guardState == 922275020 + seed - mask))
            {
                // Token bytes repeat every eight data bytes, each rotated left by 3 bits; for
                // example 0x81 becomes 0x0C.
                for (int index = 0; index < header; index++)
                {
                    byte tokenByte = tokenKey[7 & index];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[index] = (byte)(data[index] ^ tokenByte);
                }
            }

            int check = guardState - 12;
            byte[] plain;
            int plainLength;
            if (!compressed)
            {
                plain = data;
                plainLength = header;
            }
            else
            {
                // Compressed data starts with the plain length in four bytes ordered 1, 0, 3, 2
                // from high to low, followed by the compressed stream at offset 4.
                plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                plain = new byte[plainLength];
                Decompress(data, 4, plain);
            }

            // ASCII entries store one byte per character; all other entries are decoded as
            // UTF-16LE, two bytes per character.
            if (asciiText && check == -919059404 - seed + mask)
            {
                char[] characters = new char[plainLength];
                for (int index = 0; index < plainLength; index++)
                {
                    characters[index] = (char)plain[index];
                }

                result = new string(characters);
            }
            else
            {
                result = Encoding.Unicode.GetString(plain, 0, plain.Length);
            }

            check += seed + 920667333 - mask + (3 & check) << 5;
            // If check misses its expected value, the text is replaced by a number built from
            // header, id and check and formatted with a one-character format string.
            if (check != (1790517532 - seed ^ mask))
            {
                int number = header + id ^ seed + -1790078762 + mask ^ check & 1791016623 - seed - mask;
                builder = new StringBuilder();
                word = 920667134 + seed ^ mask;
                builder.Append((char)(byte)word);
                result = number.ToString(builder.ToString());
            }

            if (!skipCache & cacheResult)
            {
                result = string.Intern(result);
                cache[id] = result;
                // Once the cache reaches a fixed size, the stream and keys are released; a later
                // miss reopens the resource through the setup branch.
                if (cache.Count == (1226851804 ^ seed) - mask)
                {
                    stream.Close();
                    stream = null;
                    sharedKey = null;
                    tokenKey = null;
                }
            }

            return result;
        }
    }

    static AssemblyName GetAssemblyName(Assembly assembly)
    {
        try
        {
            return assembly.GetName();
        }
        catch
        {
            return new AssemblyName(assembly.FullName);
        }
    }

    static byte[] GetPublicKeyToken(AssemblyName assemblyName)
    {
        byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
        // Unsigned assemblies report an empty token; turning it into null lets callers test only
        // for null.
        if (publicKeyToken != null && publicKeyToken.Length == 0)
        {
            publicKeyToken = null;
        }

        return publicKeyToken;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsTrustedCaller(StackTrace trace, int frameIndex)
    {
        // Looks one frame beyond frameIndex and returns true only for an assembly whose public key
        // token has eight bytes with fixed first and last values.
        StackFrame frame = trace.GetFrame(frameIndex + 1);
        Assembly assembly = frame?.GetMethod()?.DeclaringType?.Assembly;
        if (assembly != null)
        {
            AssemblyName assemblyName = GetAssemblyName(assembly);
            byte[] token = GetPublicKeyToken(assemblyName);
            if (token != null && token.Length == 8 && token[0] == 183 && token[7] == 137)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Expands an LZ-style stream in which a flag byte governs the next eight items. A clear bit
    /// copies one literal byte, and a set bit reads a two-byte back-reference. Output stops at
    /// output.Length.
    /// </summary>
    static void Decompress(byte[] input, int offset, byte[] output)
    {
        int written = 0;
        int bit = 0;
        int flags = 0;
        bit = 128;
        int length = output.Length;
        while (written < length)
        {
            // bit starts at 128, so the first shift reaches 256 and forces the first flag byte to
            // be read.
            if ((bit <<= 1) == 256)
            {
                bit = 1;
                flags = input[offset++];
            }

            if ((flags & bit) != 0)
            {
                // Length is the first byte's top six bits plus 3 (so 3 to 66), and distance is the
                // low ten bits of both bytes; 0x08, 0x05 give length 5 and distance 5. Overlapping
                // copies repeat a run, so distance 1 repeats the last byte.
                int count = (input[offset] >> 2) + 3;
                int distance = ((input[offset] << 8) | input[offset + 1]) & 1023;
                offset += 2;
                int source = written - distance;
                // A back-reference that reaches before the start of the output ends decoding and
                // leaves the remaining bytes zero.
                if (source < 0)
                {
                    return;
                }

                while ((count = count - 1) >= 0 && written < length)
                {
                    output[written++] = output[source++];
                }
            }
            else
            {
                output[written++] = input[offset++];
            }
        }
    }

    private sealed partial class ResourceStream
    {
        /// <summary>
        /// The wrapped resource stream; Decrypt seeks through BaseStream() and reads keys, headers
        /// and data through this wrapper.
        /// </summary>
        Stream source;

        byte[] buffer;

        public ResourceStream(Stream input)
        {
            source = input;
            buffer = new byte[4];
        }
    }
}
