/*
 * Holds one affix string and an AffixMode. FileRenamer reads them to keep text from the affix,
 * keep text up to it, or remove it.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

public sealed class AffixOptions : IAffixOptions
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string affix;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    AffixMode affixMode;

    public AffixOptions()
    {
    }

    [SpecialName]
    public string Affix()
    {
        return affix;
    }

    [SpecialName]
    public void Affix(string value)
    {
        affix = value;
    }

    [SpecialName]
    public AffixMode AffixMode()
    {
        return affixMode;
    }

    [SpecialName]
    public void AffixMode(AffixMode value)
    {
        affixMode = value;
    }
}
