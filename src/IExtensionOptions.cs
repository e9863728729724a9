/// <summary>
/// A single ExtensionMode that selects whether FileRenamer lower-cases or drops extensions.
/// </summary>
public interface IExtensionOptions
{
    ExtensionMode Mode();
    void Mode(ExtensionMode value);
}
