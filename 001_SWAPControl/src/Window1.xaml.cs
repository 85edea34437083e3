/*
 * Shows a modal message box that UserControl1 uses for alerts. The constructor puts the text into
 * the window, and Loaded applies the same registry-driven colours the user control uses. Dragging
 * with the left button moves the window, and the button closes it with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace SWAP_Control
{
    /// <summary>
    /// Window1.xaml 的互動邏輯
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1(string Msg)
        {
            this.InitializeComponent();
            Msg_Text.Text = Msg;

        }
        /// <summary>
        /// Uses the same mapping as UserControl1.Set_Color: BG 0 picks D_BG and any other value
        /// picks H_BG, while Color 0 to 3 pick highlight brushes 0, 3, 2 and 1. A registry error
        /// sets only the foreground, to brush 0. Unlike that version, this one loads no language
        /// dictionary afterwards.
        /// </summary>
        public void Set_Color()
        {
            try
            {
                RegistryKey RegKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                RegKey = RegKey.OpenSubKey(@"SOFTWARE\NORRANO\AppCenter");
                int Col_Value = (int)RegKey.GetValue("Color", 0);
                int BG_Value = (int)RegKey.GetValue("BG", 0);
                RegKey.Close();

                if (BG_Value == 0)
                {
                    SolidColorBrush Skin_Color = this.Resources["D_BG"] as SolidColorBrush;
                    Col_Sel.Background = Skin_Color;
                }
                else
                {
                    SolidColorBrush Skin_Color = this.Resources["H_BG"] as SolidColorBrush;
                    Col_Sel.Background = Skin_Color;
                }

                switch (Col_Value)
                {
                    case 0:
                        SolidColorBrush Text_Color = this.Resources["ComboBoxItemHighlightBrush0"] as SolidColorBrush;
                        Col_Sel.Foreground = Text_Color;
                        break;
                    case 1:
                        Text_Color = this.Resources["ComboBoxItemHighlightBrush3"] as SolidColorBrush;
                        Col_Sel.Foreground = Text_Color;
                        break;
                    case 2:
                        Text_Color = this.Resources["ComboBoxItemHighlightBrush2"] as SolidColorBrush;
                        Col_Sel.Foreground = Text_Color;
                        break;
                    case 3:
                        Text_Color = this.Resources["ComboBoxItemHighlightBrush1"] as SolidColorBrush;
                        Col_Sel.Foreground = Text_Color;
                        break;
                }
            }
            catch (Exception)
            {
                SolidColorBrush Text_Color = this.Resources["ComboBoxItemHighlightBrush0"] as SolidColorBrush;
                Col_Sel.Foreground = Text_Color;
            }
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be held down, which this handler's event
            // ensures.
            DragMove();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Set_Color();
        }
    }
}
