/*
 * Checks MyRender by painting menu items into bitmaps and comparing pixels. In the real MainForm,
 * the logo item must show the logo resource pixel for pixel, and it must look the same whether
 * selected or not. Other items must get a beige fill, with a black outline only when selected.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace dallenor.Tests
{
    public class MyRenderTests
    {
        static Bitmap Draw(ToolStripItem item, bool selected) {
            // The item goes onto a strip before it is selected and painted, so it has an owner.
            MenuStrip strip = new MenuStrip();
            strip.Items.Add(item);
            if (selected) {
                item.Select();
            }
            Bitmap bmp = new Bitmap(item.Width, item.Height);
            using (Graphics g = Graphics.FromImage(bmp)) {
                new MyRender().DrawMenuItemBackground(new ToolStripItemRenderEventArgs(g, item));
            }
            return bmp;
        }

        static ToolStripMenuItem Item(string name, int width, int height) {
            // AutoSize is off so the item keeps the given size and pixel positions stay
            // predictable.
            return new ToolStripMenuItem { Name = name, AutoSize = false, Size = new Size(width, height) };
        }

        [Fact]
        public void MainFormMenuBarShowsTheLogo() {
            using (MainForm form = new MainForm()) {
                form.Show();
                ToolStripItem logo = form.menuStrip.Items["tsMenuItem_Logo"];
                Bitmap bmp = new Bitmap(form.menuStrip.Width, form.menuStrip.Height);
                form.menuStrip.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                Bitmap img = Properties.Resources.ZalroRexLogo;
                Assert.Equal(img.Size, logo.Size);
                // Each logo pixel is compared with the strip bitmap, offset by the item's Bounds
                // within the strip.
                for (int x = 0; x < logo.Width; x++) {
                    for (int y = 0; y < logo.Height; y++) {
                        Assert.Equal(img.GetPixel(x, y).ToArgb(), bmp.GetPixel(logo.Bounds.X + x, logo.Bounds.Y + y).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void LogoLooksTheSameSelectedOrNot() {
            Bitmap plain = Draw(Item("tsMenuItem_Logo", 80, 20), false);
            Bitmap hovered = Draw(Item("tsMenuItem_Logo", 80, 20), true);
            for (int x = 0; x < 80; x++) {
                for (int y = 0; y < 20; y++) {
                    Assert.Equal(plain.GetPixel(x, y), hovered.GetPixel(x, y));
                }
            }
        }

        [Fact]
        public void OrdinaryItemIsBeigeWithOutlineOnlyWhenSelected() {
            int beige = Color.Beige.ToArgb(), black = Color.Black.ToArgb();
            Bitmap bmp = Draw(Item("File", 100, 22), true);
            Assert.Equal(beige, bmp.GetPixel(50, 10).ToArgb());
            // For a 100×22 item, x=0 stays beige while x=1 and x=99 are black, as are y=0 and
            // y=21. So the outline is inset by one pixel on the left only.
            Assert.Equal(beige, bmp.GetPixel(0, 10).ToArgb());
            Assert.Equal(black, bmp.GetPixel(1, 10).ToArgb());
            Assert.Equal(black, bmp.GetPixel(99, 10).ToArgb());
            Assert.Equal(black, bmp.GetPixel(50, 0).ToArgb());
            Assert.Equal(black, bmp.GetPixel(50, 21).ToArgb());

            // An unselected item's centre must not be beige.
            Assert.NotEqual(beige, Draw(Item("File", 100, 22), false).GetPixel(50, 10).ToArgb());
        }
    }
}
