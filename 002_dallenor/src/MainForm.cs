/*
 * Builds the main window, whose menu strip is painted by MyRender and holds an unlabelled logo
 * item sized to the ZalroRexLogo image, followed by File and Help.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dallenor
{
    class MainForm : Form
    {
        public MenuStrip menuStrip;

        public MainForm() {
            Image logo = dallenor.Properties.Resources.ZalroRexLogo;
            ToolStripMenuItem tsMenuItem_Logo = new ToolStripMenuItem();
            // Tests look up the logo item by this name.
            tsMenuItem_Logo.Name = "tsMenuItem_Logo";
            tsMenuItem_Logo.AutoSize = false;
            // With AutoSize off, the item keeps the image's size.
            tsMenuItem_Logo.Size = logo.Size;

            this.menuStrip = new MenuStrip();
            this.menuStrip.Renderer = new MyRender();
            this.menuStrip.Items.Add(tsMenuItem_Logo);
            this.menuStrip.Items.Add(new ToolStripMenuItem("File"));
            this.menuStrip.Items.Add(new ToolStripMenuItem("Help"));

            this.Text = "dallenor";
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.menuStrip);
        }
    }
}
