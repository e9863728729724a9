using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ErrorMessages
{
    static ResourceManager resourceManager;

    static CultureInfo culture;

    internal ErrorMessages()
    {
    }

    internal static ResourceManager ResourceManager()
    {
        bool missing = resourceManager == null;
        ResourceManager result;
        if (missing)
        {
            result = (resourceManager = new ResourceManager(StringDecryptor.GetString(1198734367), typeof(ErrorMessages).Assembly));
        }
        else
        {
            result = resourceManager;
        }

        return result;
    }

    internal static CultureInfo Culture()
    {
        CultureInfo result = culture;
        return result;
    }

    internal static void Culture(CultureInfo value)
    {
        culture = value;
    }

    internal static string Message()
    {
        string message = ErrorMessages.ResourceManager().GetString(StringDecryptor.GetString(1198734442), ErrorMessages.culture);
        return message;
    }
}
