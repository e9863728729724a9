/*
 * Nested helpers of AssemblyChecksum: a state object that keeps a 64-bit value as two 32-bit
 * halves, two marker types that return metadata-based tokens, and three ways to fold two ints into
 * one.
 */
using System.Runtime.CompilerServices;

static partial class AssemblyChecksum
{
    private sealed partial class ChecksumState
    {
        [SpecialName]
        internal long Value()
        {
            // The uint cast stops a negative lowPart from sign-extending into the upper half:
            // highPart 1 and lowPart -1 give 0x1FFFFFFFF, and the setter below splits that back
            // into the same halves.
            return (long)highPart << 32 | (uint)lowPart;
        }

        [SpecialName]
        internal void Value(long value)
        {
            lowPart = (int)value;
            highPart = (int)(value >> 32);
        }
    }

    private sealed partial class MarkerOne
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeToken()
        {
            return TokenFinder.ComputeProbeToken();
        }
    }

    private sealed partial class MarkerFive
    {
        internal static int Token()
        {
            return AssemblyChecksum.GetMetadataToken(typeof(MarkerFive));
        }
    }

    /// <summary>
    /// Folds two metadata tokens into one value.
    /// </summary>
    private static class TokenMath
    {
        internal static int Combine(int left, int right)
        {
            return left ^ right;
        }

        internal static int Blend(int left, int right)
        {
            return left + right;
        }

        internal static int Merge(int left, int right)
        {
            return left | right;
        }
    }
}
