/// <summary>
/// Typed cursor over a SeedEnumerable. Release is called once when the caller is done.
/// </summary>
interface SeedCursor<T> : ISequenceCursor, IReleasable
{
    new T Current();
}
