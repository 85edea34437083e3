using System;
using System.Windows;
using SWAP_Control;

namespace SWAP_Example
{
    // Example host: a window holding the hotspot control, which sets itself up once shown.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            UserControl1 Hotspot = new UserControl1();
            Window Main_Window = new Window { Title = "Hotspot", Content = Hotspot, SizeToContent = SizeToContent.WidthAndHeight };
            Main_Window.Loaded += (sender, e) => Hotspot.Ini_UI();
            new Application().Run(Main_Window);
        }
    }
}
