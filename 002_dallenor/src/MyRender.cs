/*
 * Paints tool strip menu item backgrounds: the item named "tsMenuItem_Logo" is always filled with
 * a tiled image texture, other selected items get a beige fill with a black outline, and other
 * unselected items fall back to the default professional rendering.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dallenor
{
    class MyRender : ToolStripProfessionalRenderer
    {
        private Image bgImg;
        private TextureBrush txBrush;

        public MyRender() {
            this.bgImg = dallenor.Properties.Resources.ZalroRexLogo;
            // Built once here and reused on every paint.
            this.txBrush = new TextureBrush(bgImg);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) {
            if (e.Item.Selected) {
                if(e.Item.Name == "tsMenuItem_Logo") {
                    Rectangle bgRect = new Rectangle(Point.Empty, e.Item.Size);
                    e.Graphics.FillRectangle(txBrush, bgRect);
                }
                else {
                    Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
                    e.Graphics.FillRectangle(Brushes.Beige, rect);
                    // The outline is inset so its pen stays inside the item; for a 100x20 item it
                    // spans x 1 to 99 and y 0 to 19.
                    e.Graphics.DrawRectangle(Pens.Black, 1, 0, rect.Width - 2, rect.Height - 1);
                }   
            }
			else {
                if(e.Item.Name == "tsMenuItem_Logo") {
                    Rectangle bgRect = new Rectangle(Point.Empty, e.Item.Size);
                    e.Graphics.FillRectangle(txBrush, bgRect);
                }
				else{
                    // Unselected ordinary items keep the stock look.
                    base.OnRenderMenuItemBackground(e);
				}
			}   
        }
    }
}
