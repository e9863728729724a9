/*
 * Builds a new name for one file and moves the file there. The base name may be cut at an affix,
 * case-converted and have underscores turned into spaces, and the extension may be lower-cased or
 * dropped. The pieces are then joined by a format string with settings.Affix() as argument 0. Each
 * option group is applied only when its object is non-null.
 */
using System;
using System.Globalization;
using System.IO;

public sealed class FileRenamer : IFileRenamer
{
    /// <summary>
    /// TextInfo of the culture named by a stored string, created with user overrides off, so
    /// base-name casing does not follow the machine's own culture settings.
    /// </summary>
    TextInfo textInfo;

    public FileRenamer()
    {
        textInfo = new CultureInfo(StringDecryptor.GetString(1198734380), false).TextInfo;
    }

    public void Rename(FileInfo file, IRenameSettings settings)
    {
        string baseName;
        int affixIndex;
        int matchIndex;
        int affixLength;
        bool fileMissing = file == null;
        if (fileMissing)
        {
            throw new ArgumentNullException(StringDecryptor.GetString(1198734392));
        }

        bool settingsMissing = settings == null;
        if (settingsMissing)
        {
            throw new ArgumentNullException(StringDecryptor.GetString(1198734387));
        }

        baseName = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
        bool hasAffixOptions = settings.AffixOptions() != null;
        if (hasAffixOptions)
        {
            bool keepFrom = settings.AffixOptions().AffixMode() == AffixMode.KeepFrom;
            if (keepFrom)
            {
                // Matching is case-insensitive in the current culture. KeepFrom keeps the match
                // and everything after it, so "Show_S01E02" with affix "s01" becomes "S01E02". No
                // match leaves the name unchanged, and a null affix makes IndexOf throw.
                affixIndex = baseName.IndexOf(settings.AffixOptions().Affix(), 0, StringComparison.CurrentCultureIgnoreCase);
                bool affixFound = affixIndex >= 0;
                if (affixFound)
                {
                    baseName = baseName.Substring(affixIndex);
                }
            }
            else
            {
                bool keepUntil = settings.AffixOptions().AffixMode() == AffixMode.KeepUntil;
                if (keepUntil)
                {
                    affixLength = settings.AffixOptions().Affix().Length;
                    matchIndex = baseName.IndexOf(settings.AffixOptions().Affix(), 0, StringComparison.CurrentCultureIgnoreCase);
                    bool affixFound = matchIndex >= 0;
                    if (affixFound)
                    {
                        // Cuts after the end of the match: "Show_S01E02" with "S01" gives 5 + 3 =
                        // 8, so the name becomes "Show_S01". An empty affix matches at 0 and
                        // leaves an empty name.
                        int cutIndex = matchIndex + affixLength;
                        baseName = baseName.Substring(0, cutIndex);
                    }
                }
                else
                {
                    bool removeAffix = settings.AffixOptions().AffixMode() == AffixMode.Remove;
                    if (removeAffix)
                    {
                        matchIndex = baseName.IndexOf(settings.AffixOptions().Affix(), 0, StringComparison.CurrentCultureIgnoreCase);
                        bool affixFound = matchIndex >= 0;
                        if (affixFound)
                        {
                            // Only the first match is removed, so "Show_S01E02" becomes
                            // "Show_E02".
                            baseName = baseName.Remove(matchIndex, settings.AffixOptions().Affix().Length);
                        }
                    }
                }
            }
        }

        // The extension keeps its leading dot. If ExtensionOptions is set to a mode other than
        // Lower or Remove, the extension stays null, which string.Format writes as empty text.
        string extension = null;
        bool hasExtensionOptions = settings.ExtensionOptions() != null;
        if (hasExtensionOptions)
        {
            bool lowerExtension = settings.ExtensionOptions().Mode() == ExtensionMode.Lower;
            if (lowerExtension)
            {
                extension = file.Extension.ToLower(CultureInfo.CurrentCulture);
            }
            else
            {
                bool removeExtension = settings.ExtensionOptions().Mode() == ExtensionMode.Remove;
                if (removeExtension)
                {
                    extension = string.Empty;
                }
            }
        }
        else
        {
            extension = file.Extension;
        }

        bool hasCaseOptions = settings.CaseOptions() != null;
        if (hasCaseOptions)
        {
            bool titleCase = settings.CaseOptions().Mode() == CaseMode.Title;
            if (titleCase)
            {
                baseName = textInfo.ToTitleCase(baseName);
            }
            else
            {
                bool upperCase = settings.CaseOptions().Mode() == CaseMode.Upper;
                if (upperCase)
                {
                    baseName = textInfo.ToUpper(baseName);
                }
                else
                {
                    bool lowerCase = settings.CaseOptions().Mode() == CaseMode.Lower;
                    if (lowerCase)
                    {
                        baseName = textInfo.ToLower(baseName);
                    }
                }
            }
        }

        // Runs after casing, so the case conversion sees underscores rather than spaces.
        bool replaceUnderscores = settings.ReplaceUnderscores();
        if (replaceUnderscores)
        {
            baseName = baseName.Replace('_', ' ');
        }

        // The target path is the format applied to the affix, base name and extension; MoveTo
        // throws if a file already exists there.
        file.MoveTo(string.Format(StringDecryptor.GetString(1198734350), settings.Affix(), baseName, extension));
    }
}
