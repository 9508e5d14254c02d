// Stand-in for the Infragistics appearance object and enums (not the real library).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum Alpha
    {
        UseAlphaLevel
    }

    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum HAlign
    {
        Default,
        Right
    }

    public enum VAlign
    {
        Middle
    }

    public enum ToolTipDisplayStyle
    {
        Default
    }

    public enum ToolTipImage
    {
        Default
    }

    public enum UIElementButtonStyle
    {
        Default,
        FlatBorderless
    }

    /// <summary>Holder of the check editor's event delegate.</summary>
    public static class CheckEditor
    {
        public delegate void AfterCheckStateChangedHandler(object sender, EventArgs e);
    }

    /// <summary>Visual settings applied to an Ultra control.</summary>
    public class Appearance
    {
        public Alpha BorderAlpha { get; set; }

        public Cursor Cursor { get; set; }

        public Color ForeColor { get; set; }

        public Image Image { get; set; }

        public Image ImageBackground { get; set; }

        public HAlign ImageHAlign { get; set; }

        public VAlign ImageVAlign { get; set; }

        /// <summary>Vertical text alignment by name ("Top", "Middle", "Bottom").</summary>
        public string TextVAlignAsString { get; set; }
    }
}

namespace Infragistics.Win.AppStyling
{
    using System.IO;
    using System.Xml;

    /// <summary>Application style sheet (.isl, an XML file).</summary>
    public static class StyleManager
    {
        /// <summary>Reads the style sheet.</summary>
        /// <exception cref="FileNotFoundException">The file does not exist.</exception>
        /// <exception cref="XmlException">The file is not well-formed XML.</exception>
        public static void Load(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Style sheet not found.", path);
            }
            new XmlDocument().Load(path);
        }
    }
}
