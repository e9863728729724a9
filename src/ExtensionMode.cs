/// <summary>
/// What FileRenamer does with the extension.
/// </summary>
public enum ExtensionMode
{
    Lower,
    Remove
}
