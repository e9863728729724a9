/*
 * Stores the rename choices for one run behind paired setter and getter methods, each getter
 * returning the field as last set.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Plain holder with no validation, read by FileRenamer. SetReplaceUnderscores and
/// ReplaceUnderscores(bool) set the same value.
/// </summary>
public sealed class RenameSettings : IRenameSettings
{
    /// <summary>
    /// DebuggerBrowsable Never hides these fields from the debugger's variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string affix;

    /// <summary>
    /// Stays null when a step is not chosen, as MainForm leaves it for the first item of each list;
    /// until set, the getters return null and ReplaceUnderscores returns false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IAffixOptions affixOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IExtensionOptions extensionOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ICaseOptions caseOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IPatternSource patternSource;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool replaceUnderscores;

    public RenameSettings()
    {
    }

    public void SetAffix(string value)
    {
        affix = value;
    }

    public void SetAffixOptions(IAffixOptions value)
    {
        affixOptions = value;
    }

    public void SetExtensionOptions(IExtensionOptions value)
    {
        extensionOptions = value;
    }

    public void SetCaseOptions(ICaseOptions value)
    {
        caseOptions = value;
    }

    public void SetPatternSource(IPatternSource value)
    {
        patternSource = value;
    }

    public void SetReplaceUnderscores(bool value)
    {
        replaceUnderscores = value;
    }

    /// <summary>
    /// SpecialName sets the metadata special-name flag on these accessor-like methods; callers
    /// still call them as ordinary methods.
    /// </summary>
    [SpecialName]
    public bool ReplaceUnderscores()
    {
        return replaceUnderscores;
    }

    [SpecialName]
    public void ReplaceUnderscores(bool value)
    {
        replaceUnderscores = value;
    }

    [SpecialName]
    public string Affix()
    {
        return affix;
    }

    [SpecialName]
    public IAffixOptions AffixOptions()
    {
        return affixOptions;
    }

    [SpecialName]
    public IExtensionOptions ExtensionOptions()
    {
        return extensionOptions;
    }

    [SpecialName]
    public ICaseOptions CaseOptions()
    {
        return caseOptions;
    }
}
