/// <summary>
/// Cleanup hook, called once when the caller is done with the object.
/// </summary>
interface IReleasable
{
    void Release();
}
