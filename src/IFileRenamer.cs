using System.IO;

/// <summary>
/// Renames or moves one file according to the given settings.
/// </summary>
public interface IFileRenamer
{
    void Rename(FileInfo file, IRenameSettings settings);
}
