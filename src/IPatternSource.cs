/// <summary>
/// Get/set pair for one pattern string; RenameOptions keeps one as Affixes.
/// </summary>
public interface IPatternSource
{
    string Pattern();
    void Pattern(string value);
}
