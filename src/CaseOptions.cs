/*
 * Stores the CaseMode FileRenamer uses to title-case, upper-case or lower-case a base name; any
 * other value leaves the name as it is.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

public sealed class CaseOptions : ICaseOptions
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    CaseMode mode;

    public CaseOptions()
    {
    }

    [SpecialName]
    public CaseMode Mode()
    {
        return mode;
    }

    [SpecialName]
    public void Mode(CaseMode value)
    {
        mode = value;
    }
}
