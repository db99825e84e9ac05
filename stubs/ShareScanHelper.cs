/*
 * Stand-in for the ShareScanHelper library: file, XML and image helpers done with the framework
 * (System.Drawing for images), a glossary read from the plain text file Data\Glossary.txt
 * (lines "id=text") beside the install folder, and the Bates format type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ShareScanHelper
{
    /// <summary>Bates endorsement format; the project only passes it on.</summary>
    public class BatesFormats { }

    public static class XElementExtensions
    {
        /// <summary>Value of the attribute, or null when the element lacks it.</summary>
        public static string GetAttributeValue(this XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }
    }

    public static class aldeNexHelper
    {
        private static readonly string[] _deviceFormats = { ".bmp", ".png", ".jpg", ".jpeg", ".gif" };

        public static long GetFileSize(string fileName)
        {
            return File.Exists(fileName) ? new FileInfo(fileName).Length : 0;
        }

        public static string CreateXmlDecl(XElement element)
        {
            return new XDeclaration("1.0", "utf-8", null) + element.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The folder the libraries are installed in.</summary>
        public static string GetShareScanServerInstallLocation()
        {
            return Path.GetDirectoryName(typeof(aldeNexHelper).Assembly.Location);
        }

        /// <summary>True when the device cannot show the file's format, so it is sent as BMP.</summary>
        public static bool CheckConvertToBMP(int vendorCode, string fileName)
        {
            return !_deviceFormats.Contains(Path.GetExtension(fileName).ToLowerInvariant());
        }

        public static string ConvertToBMP(string fileName)
        {
            string bmpFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileName) + "_" + Guid.NewGuid().ToString("N") + ".bmp");
            using (Image image = LoadImage(fileName))
                image.Save(bmpFile, ImageFormat.Bmp);
            return bmpFile;
        }

        public static string GetBase64Image(int vendorCode, ref string fileName)
        {
            if (CheckConvertToBMP(vendorCode, fileName))
                fileName = ConvertToBMP(fileName);
            return Convert.ToBase64String(File.ReadAllBytes(fileName));
        }

        /// <summary>Loads the image into memory, leaving the file unlocked.</summary>
        public static Image LoadImage(string fileName)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        public static Image LoadImage32(string fileName) { return ResizeImage(fileName, new Size(32, 32)); }

        public static Image LoadImage24(string fileName) { return ResizeImage(fileName, new Size(24, 24)); }

        public static Image ResizeImage(string fileName, Size size)
        {
            using (Image image = LoadImage(fileName))
                return new Bitmap(image, size);
        }
    }

    public static class aldeNexGlossary
    {
        private static Dictionary<string, string> _strings;

        public static string LoadString(string key, string stringId)
        {
            if (_strings == null)
            {
                string file = Path.Combine(Path.Combine(aldeNexHelper.GetShareScanServerInstallLocation(), "Data"), "Glossary.txt");
                _strings = File.Exists(file)
                    ? File.ReadAllLines(file).Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                    : new Dictionary<string, string>();
            }
            string text;
            return _strings.TryGetValue(stringId, out text) ? text : stringId;
        }

        public static string FormatString(string key, string stringId, object[] formattingData)
        {
            return string.Format(LoadString(key, stringId), formattingData);
        }
    }
}
