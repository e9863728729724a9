/// <summary>
/// A sequence whose cursor follows the ISequenceCursor protocol.
/// </summary>
interface SeedEnumerable<T>
{
    SeedCursor<T> GetEnumerator();
}
