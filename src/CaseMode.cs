/// <summary>
/// Case that FileRenamer gives the base name.
/// </summary>
public enum CaseMode
{
    Title,
    Upper,
    Lower
}
