/*
 * Computes a 64-bit value from this assembly's public key token, its simple name and the metadata
 * tokens of its own nested types, and caches the value in a ChecksumState under a lock.
 * StringDecryptor folds this value into the key that locates its strings. A change to the token,
 * the name or those types' metadata tokens therefore moves where every string is read. A call from
 * another assembly, or through reflection, gets 0 instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;
using System.Threading;

static partial class AssemblyChecksum
{
    /// <summary>
    /// Serves as both the cache and the lock object. Its constructor stores 0, which
    /// ComputeChecksum reads as not yet computed, so a computed result of 0 would be recomputed on
    /// every call.
    /// </summary>
    static ChecksumState state = new ChecksumState();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeChecksum()
    {
        if (Assembly.GetCallingAssembly() != typeof(AssemblyChecksum).Assembly || !AssemblyChecksum.IsCallAllowed())
        {
            return 0L;
        }

        ChecksumState gate;

        Monitor.Enter(gate = state);

        try
        {
            long checksum = state.Value();
            if (checksum == 0L)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                List<byte> bytes = new List<byte>();
                AssemblyName assemblyName;
                try
                {
                    assemblyName = executingAssembly.GetName();
                }
                catch
                {
                    assemblyName = new AssemblyName(executingAssembly.FullName);
                }

                byte[] tokenBytes = assemblyName.GetPublicKeyToken();
                // An unsigned assembly reports an empty token; treating it like null leaves only
                // the name and the token bytes in the input.
                if (tokenBytes != null && tokenBytes.Length == 0)
                {
                    tokenBytes = null;
                }

                if (tokenBytes != null)
                {
                    bytes.AddRange(tokenBytes);
                }

                bytes.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
                int typeToken = AssemblyChecksum.GetMetadataToken(typeof(AssemblyChecksum));
                int probeToken = MarkerOne.ComputeToken();
                // The two tokens' bytes are interleaved in a fixed order (type bits 16, probe 24,
                // type 8, probe 16, type 0, probe 0, type 24, probe 8), so reordering these lines
                // changes the result.
                bytes.Add((byte)(typeToken >> 16));
                bytes.Add((byte)(probeToken >> 24));
                bytes.Add((byte)(typeToken >> 8));
                bytes.Add((byte)(probeToken >> 16));
                bytes.Add((byte)typeToken);
                bytes.Add((byte)probeToken);
                bytes.Add((byte)(typeToken >> 24));
                bytes.Add((byte)(probeToken >> 8));
                int count = bytes.Count;
                ulong hash = 0uL;
                for (int index = 0; index != count; index++)
                {
                    // Each byte is added, then mixed by a shift-add and a shift-xor. For a first
                    // byte of 1 the hash goes 1, then 1 + 2^20 = 1048577, then 1048577 ^ 256 =
                    // 1048833. Each input byte is zeroed once it has been consumed.
                    hash += bytes[index];
                    hash += hash << 20;
                    hash ^= hash >> 12;
                    bytes[index] = 0;
                }

                // A final shift-add/shift-xor pass spreads the influence of the last bytes across
                // all 64 bits before the constant is XORed in.
                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;
                checksum = (long)hash;
                checksum ^= -1599279794887134156L;
                state.Value(checksum);
            }

            return checksum;
        }
        finally
        {
            Monitor.Exit(gate);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsCallAllowed()
    {
        if (!AssemblyChecksum.IsCalledFromOwnAssembly())
        {
            return false;
        }
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsCalledFromOwnAssembly()
    {
        StackTrace stackTrace = new StackTrace();
        // Frame 0 is this method, frame 1 is IsCallAllowed and frame 2 is ComputeChecksum, so
        // frame 3 is the caller of ComputeChecksum. The NoInlining attributes keep that count
        // fixed.
        StackFrame frame = stackTrace.GetFrame(3);
        MethodBase methodBase = ((frame == null) ? null : frame.GetMethod());
        Type type = ((methodBase == null) ? null : methodBase.DeclaringType);
        // A declaring type of RuntimeMethodHandle marks a reflection invoke, which is refused in
        // the same way as a missing frame or a foreign assembly.
        if (type == typeof(RuntimeMethodHandle))
        {
            return false;
        }
        if (type == null)
        {
            return false;
        }
        if (type.Assembly != typeof(AssemblyChecksum).Assembly)
        {
            return false;
        }
        return true;
    }

    static int GetMetadataToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed partial class ChecksumState
    {
        int lowPart;

        int highPart;

        internal ChecksumState()
        {
            Value(0L);
        }
    }

    private sealed class TokenFinder
    {
        public TokenFinder()
        {
        }

        /// <summary>
        /// Combines the metadata tokens of TokenFinder, MarkerFive, MarkerOne and MarkerThree with
        /// MarkerFive.Token() through TokenMath, so the result shifts whenever those tokens change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeProbeToken()
        {
            return TokenMath.Combine(
                AssemblyChecksum.GetMetadataToken(typeof(TokenFinder)),
                TokenMath.Blend(
                    TokenMath.Merge(AssemblyChecksum.GetMetadataToken(typeof(MarkerFive)), AssemblyChecksum.GetMetadataToken(typeof(MarkerOne))),
                    TokenMath.Blend(AssemblyChecksum.GetMetadataToken(typeof(MarkerThree)) ^ unchecked(-~~-~-~-~-771202896), MarkerFive.Token())));
        }
    }

    private sealed partial class MarkerOne
    {
        public MarkerOne()
        {
        }
    }

    private sealed class MarkerTwo
    {
        public MarkerTwo()
        {
        }
    }

    private sealed class MarkerThree
    {
        public MarkerThree()
        {
        }
    }

    private sealed class MarkerFour
    {
        public MarkerFour()
        {
        }
    }

    private sealed partial class MarkerFive
    {
        public MarkerFive()
        {
        }
    }
}
