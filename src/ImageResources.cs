using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources
{
    static ResourceManager resourceManager;

    static CultureInfo culture;

    internal ImageResources()
    {
    }

    internal static ResourceManager ResourceManager()
    {
        bool missing = resourceManager == null;
        if (missing)
        {
            resourceManager = new ResourceManager(StringDecryptor.GetString(1198731312), typeof(ImageResources).Assembly);
        }

        return resourceManager;
    }

    internal static CultureInfo Culture()
    {
        return culture;
    }

    internal static void Culture(CultureInfo value)
    {
        culture = value;
    }

    internal static Bitmap GetBitmapOne()
    {
        return (Bitmap)ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731275), ImageResources.culture);
    }

    internal static Bitmap GetBitmapTwo()
    {
        return (Bitmap)ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731366), ImageResources.culture);
    }

    internal static Bitmap GetBitmapThree()
    {
        return (Bitmap)ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731344), ImageResources.culture);
    }

    internal static Bitmap GetBitmapFour()
    {
        return (Bitmap)ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731402), ImageResources.culture);
    }
}
