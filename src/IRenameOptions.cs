/// <summary>
/// Options for ExternalToolRunner; only ToolPath and OutputPattern have getters, and Run reads
/// ToolPath.
/// </summary>
public interface IRenameOptions
{
    void Template(string value);
    string ToolPath();
    void ToolPath(string value);
    string OutputPattern();
    void OutputPattern(string value);
    void Affixes(IPatternSource value);
    void ReplaceUnderscores(bool value);
}
