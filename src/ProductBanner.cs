/*
 * User control that shows one logo picture at its top-left corner, 123 by 65 pixels, centred
 * vertically. Callers can only set the image, never read it back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Ctg.Wte.Kernel.Config;
using Infragistics.Win;

namespace TurboTax
{
    public class ProductBanner : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox logoImage;

        /// <summary> Constructor
        /// </summary>
        public ProductBanner()
        {
            InitializeComponent();
        }

        /// <summary> Logo (property)
        /// </summary>
        public Image Logo
        {
            set
            {
                // Null is ignored, so the previously shown logo stays in place.
                if (value != null)
                {
                    logoImage.Image = value;
                }
            }
        }

        /// <summary> Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; the base class then
            // releases the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance(); 
            this.logoImage = new Infragistics.Win.UltraWinEditors.UltraPictureBox(); 
            this.SuspendLayout();
            // 
            // logoImage
            // 
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            logoImage.Appearance = appearance1;
            this.logoImage.BackColor = System.Drawing.Color.Transparent;
            this.logoImage.BorderShadowColor = System.Drawing.Color.Empty;
            this.logoImage.Location = new System.Drawing.Point(0, 0);
            this.logoImage.Name = "logoImage";
            this.logoImage.Size = new System.Drawing.Size(123, 65);
            this.logoImage.TabIndex = 0;
            // 
            // ProductBanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.logoImage);
            this.Name = "ProductBanner";
            this.Size = new System.Drawing.Size(123, 65);
            this.ResumeLayout(false);

        }
    }
}
