/*
 * Field-backed holder for a template, tool path, output pattern, an IPatternSource of affixes and
 * an underscore flag. Every value starts null or false and is returned exactly as last set, with
 * no checks.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Offers getters for Template, Affixes and ReplaceUnderscores that IRenameOptions lacks, so code
/// holding only the interface can set these values but not read them.
/// </summary>
public sealed class RenameOptions : IRenameOptions
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string template;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string toolPath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string outputPattern;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IPatternSource affixes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool replaceUnderscores;

    public RenameOptions()
    {
    }

    [SpecialName]
    public string Template()
    {
        return template;
    }

    [SpecialName]
    public void Template(string value)
    {
        template = value;
    }

    [SpecialName]
    public string ToolPath()
    {
        // ExternalToolRunner.Run reads this as format argument 0; a null value is formatted as
        // empty text.
        return toolPath;
    }

    [SpecialName]
    public void ToolPath(string value)
    {
        toolPath = value;
    }

    [SpecialName]
    public string OutputPattern()
    {
        return outputPattern;
    }

    [SpecialName]
    public void OutputPattern(string value)
    {
        outputPattern = value;
    }

    [SpecialName]
    public IPatternSource Affixes()
    {
        return affixes;
    }

    [SpecialName]
    public void Affixes(IPatternSource value)
    {
        affixes = value;
    }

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
}
