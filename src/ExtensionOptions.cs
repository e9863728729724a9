/*
 * Stores the ExtensionMode FileRenamer checks: Lower lower-cases the extension and Remove drops
 * it.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

public sealed class ExtensionOptions : IExtensionOptions
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ExtensionMode mode;

    public ExtensionOptions()
    {
    }

    [SpecialName]
    public ExtensionMode Mode()
    {
        return mode;
    }

    [SpecialName]
    public void Mode(ExtensionMode value)
    {
        mode = value;
    }
}
