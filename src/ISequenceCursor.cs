/// <summary>
/// Standard cursor protocol: MoveNext must return true before Current is read.
/// </summary>
interface ISequenceCursor
{
    bool MoveNext();
    object Current();
    void Reset();
}
