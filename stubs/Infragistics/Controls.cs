// Stand-in for the Infragistics WinForms controls (not the real library): plain WinForms controls underneath.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
    /// <summary>A flat image button: shows Appearance, HotTrackAppearance while hovered, PressedAppearance while pressed.</summary>
    public class UltraButton : Button
    {
        private Infragistics.Win.Appearance myAppearance;
        private Infragistics.Win.Appearance myShown;
        private bool myHovered;
        private bool myPressed;

        public UltraButton()
        {
            TextImageRelation = TextImageRelation.Overlay;
            BackgroundImageLayout = ImageLayout.Tile;
        }

        public Infragistics.Win.Appearance Appearance
        {
            set
            {
                myAppearance = value;
                ShowAppearance();
            }
        }

        public Infragistics.Win.Appearance HotTrackAppearance { get; set; }

        public Infragistics.Win.Appearance PressedAppearance { get; set; }

        public UIElementButtonStyle ButtonStyle
        {
            set
            {
                if (value == UIElementButtonStyle.FlatBorderless)
                {
                    FlatStyle = FlatStyle.Flat;
                    FlatAppearance.BorderSize = 0;
                }
            }
        }

        public Size ImageSize { get; set; }

        /// <summary>Horizontal and vertical padding around the content.</summary>
        public new Size Padding
        {
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public bool ShowFocusRect { get; set; }

        public bool ShowOutline { get; set; }

        /// <summary>
        /// Stored but never read in this stub, so app styling changes nothing here, unlike
        /// Infragistics.
        /// </summary>
        public bool UseAppStyling { get; set; }

        public DefaultableBoolean UseFlatMode { get; set; }

        public DefaultableBoolean UseOsThemes { get; set; }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRect && base.ShowFocusCues; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            myHovered = true;
            ShowAppearance();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            myHovered = false;
            ShowAppearance();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            myPressed = true;
            ShowAppearance();
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            myPressed = false;
            ShowAppearance();
            base.OnMouseUp(mevent);
        }

        private void ShowAppearance()
        {
            Infragistics.Win.Appearance state = (myPressed ? PressedAppearance : null) ?? (myHovered ? HotTrackAppearance : null);
            if (myAppearance == null || state == myShown && myShown != null)
            {
                return;
            }
            myShown = state;
            Image = (state != null ? state.Image : null) ?? myAppearance.Image;
            BackgroundImage = myAppearance.ImageBackground;
            if (myAppearance.Cursor != null)
            {
                Cursor = myAppearance.Cursor;
            }
            if (!myAppearance.ForeColor.IsEmpty)
            {
                ForeColor = myAppearance.ForeColor;
            }
            bool right = myAppearance.ImageHAlign == HAlign.Right;
            ImageAlign = right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            TextAlign = myAppearance.TextVAlignAsString == "Bottom" ? ContentAlignment.BottomCenter
                : myAppearance.TextVAlignAsString == "Top" ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
        }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// A two-state toggle button. Checked is set by the program (a click does not toggle it);
    /// AfterCheckStateChanged is raised whenever Checked changes. The style set's name is shown as text.
    /// </summary>
    public class UltraCheckEditor : CheckBox
    {
        public UltraCheckEditor()
        {
            base.Appearance = System.Windows.Forms.Appearance.Button;
            // In this stub a click never toggles Checked, because AutoCheck is off; Infragistics'
            // check editor toggles on click.
            AutoCheck = false;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public event CheckEditor.AfterCheckStateChangedHandler AfterCheckStateChanged;

        public new Infragistics.Win.Appearance Appearance { get; set; }

        public string StyleSetName
        {
            set
            {
                // In this stub a style set name only becomes the button text, with "Select"
                // removed; in Infragistics it picks a style set from the loaded style library and
                // sets no text.
                Text = (value ?? string.Empty).Replace("Select", string.Empty);
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            AfterCheckStateChanged?.Invoke(this, e);
        }
    }

    /// <summary>Shows an image (the product logo) scaled into the box.</summary>
    public class UltraPictureBox : PictureBox
    {
        public UltraPictureBox()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        /// <summary>The image shown; a value that is not an Image shows nothing.</summary>
        public new object Image
        {
            set { base.Image = value as System.Drawing.Image; }
        }

        public Infragistics.Win.Appearance Appearance { get; set; }

        public Color BorderShadowColor { get; set; }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>Tool-tip text for one control.</summary>
    public class UltraToolTipInfo
    {
        /// <summary>
        /// The image, title and enabled arguments are dropped in this stub and only the text is
        /// kept; Infragistics' info also keeps the title and the enabled setting.
        /// </summary>
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
        }

        public string ToolTipText { get; set; }
    }

    /// <summary>Attaches tool-tips to controls through a WinForms ToolTip.</summary>
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip myToolTip = new ToolTip();

        public UltraToolTipManager(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public Control ContainingControl { get; set; }

        public ToolTipDisplayStyle DisplayStyle { get; set; }

        /// <summary>Shows the info's text as the control's tool-tip.</summary>
        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            myToolTip.SetToolTip(control, info == null ? null : info.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                myToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
