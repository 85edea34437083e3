/*
 * Hosts a WPF user control that sets up and toggles a hotspot run by a separate service process,
 * plus a static helper that runs calls on the UI thread. Ini_UI drives setup: Set_Color applies
 * colours chosen in the registry and then merges the language dictionaries, after which a
 * VAP_Class fills the adapter lists, SSID and password. button1_Click checks the input, saves it
 * through VAP_Class and restarts the service process, or writes a stopped status to the registry.
 * Once the control has loaded, a background thread checks for the process every second and sets
 * the Start/Stop caption through Adapter, which must already hold the UI context.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;

namespace SWAP_Control
{
    /// <summary>
    /// Stores the SynchronizationContext of the first thread that calls Initialize, so worker
    /// threads can run delegates on it. Invoke and BeginInvoke throw NullReferenceException until
    /// Initialize has run on a thread that has a context.
    /// </summary>
    public static class Adapter
    {
        public static SynchronizationContext Dispacher { get; private set; }

        //這個一定要在 仿LOAD事件裡面 執行初始化才可以 
        public static void Initialize()
        {
            if (Dispacher == null)
            {
                Dispacher = System.Threading.SynchronizationContext.Current;
            }
        }

        public static void Invoke(SendOrPostCallback d, object state)
        {
            // Send blocks the caller until the delegate has run on the stored context; Post below
            // queues it and returns at once.
            Dispacher.Send(d, state);
        }

        public static void BeginInvoke(SendOrPostCallback d, object state)
        {
            Dispacher.Post(d, state);
        }
    }

    /// <summary>
    /// UserControl1.xaml 的互動邏輯
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// Button captions. button1_Click compares the current caption with But_Str_Stop to decide
        /// between stop and start, so these fields must hold the same strings that were put on the
        /// button.
        /// </summary>
        string But_Str_Start = "Start";
        string But_Str_Stop = "Stop";
        /// <summary>
        /// Ini_UI sets this to true only when at least one private adapter is offered for
        /// selection, and returns it to the host.
        /// </summary>
        public bool IsSupport = false;

        /// <summary>
        /// Alert texts for Window1 dialogs. These English defaults stay in use until Change_Lang
        /// replaces them with W1 to W5 from the language dictionary.
        /// </summary>
        string W1 = "Stop connection for Hotspot Successful!";
        string W2 = "SSID must be filled";
        string W3 = "Password must be filled";
        string W4 = "Start connection for Hotspot Successful!";
        string W5 = "Please Select connection for Hotspot.";

        VAP.VAP_Class VAP_Obj;
        System.Windows.Window parentWindow;
        Window1 Alert_dlg;
        /// <summary>
        /// Runs Check_Process for the life of the control. It is a background thread, so it does
        /// not keep the process alive.
        /// </summary>
        Thread check_thread;

	    public UserControl1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// When the language dictionary is null, nothing changes. Otherwise the merged list is
        /// replaced by the style dictionary followed by the language one. On a duplicate key, the
        /// later merged dictionary wins.
        /// </summary>
        public void LoadLanguage()
        {
            ResourceDictionary Lang_Str_Obj = null;
            ResourceDictionary UI_Str_Obj = null;

            UI_Str_Obj = Lang.Get_UI_Resource();

            Lang_Str_Obj = Lang.Get_Lang_Resource();

            if (Lang_Str_Obj != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }

                this.Resources.MergedDictionaries.Add(UI_Str_Obj);
                this.Resources.MergedDictionaries.Add(Lang_Str_Obj);
                Change_Lang();
            }

        }

        public void Change_Lang()
        {
           
            try
            {
                string Lang_Name = "";
                // FindResource throws when a key is absent, so one missing key skips every
                // assignment after it and goes to the catch.
                label1.Text = this.FindResource("L1") as string;
                label2.Text = this.FindResource("L2") as string;
                label3.Text = this.FindResource("L3") as string;
                label4.Text = this.FindResource("L4") as string;

                But_Str_Start = this.FindResource("B1") as string;
                But_Str_Stop = this.FindResource("B2") as string;
                
                W1 = this.FindResource("W1") as string;
                W2 = this.FindResource("W2") as string;
                W3 = this.FindResource("W3") as string;
                W4 = this.FindResource("W4") as string;
                W5 = this.FindResource("W5") as string;

                Lang_Name = Lang.Get_lang_File_name_by_reg();
                // Right-to-left layout is set only for names containing ara or per; nothing here
                // sets it back to left-to-right.
                if ((Lang_Name.IndexOf("ara")!=-1)||(Lang_Name.IndexOf("per")!=-1))
                {
                    hotcontrol.FlowDirection = FlowDirection.RightToLeft;   
                }

            }
            catch (Exception e)
            {
                // On the first load VAP_Obj is still null, because Ini_UI calls Set_Color, and
                // through it this method, before it creates VAP_Obj. An error at that point is
                // therefore not logged.
                if (VAP_Obj != null)
                {
                    VAP_Obj.Write_to_Log(e.Message);
                }

                // Only the captions are reset; labels and alert texts keep whatever was assigned
                // before the exception.
                But_Str_Start = "Start";
                But_Str_Stop = "Stop";
                
            }

        }

        /// <summary>
        /// Touches controls, so it must run on the UI thread. Any exception, including one from
        /// VAP_Class, disables the control and returns false.
        /// </summary>
        public bool Ini_UI()
        {
            try
            {
                
                Set_Color();
                VAP_Obj = new VAP.VAP_Class();
                if (VAP_Obj.Ini_Control())
                {
                    List<string> Pub = VAP_Obj.Get_Public_NIs_Name();
                    List<string> Pri = VAP_Obj.Get_Pri_NIs_Name_For_Sel();

                    foreach (string nic in Pub)
                    {
                        Public_NIC_sel.Items.Add(nic);
                    }

                    foreach (string nic in Pri)
                    {
                        Pri_NIC_Sel.Items.Add(nic);
                    }

                    // Runs after both lists are filled, because it searches their items for the
                    // saved adapter names.
                    Set_Comb_Index();

                    SSID.Text = VAP_Obj.SSID;
                    PWD.Text = VAP_Obj.PWD;
                    if (Pri_NIC_Sel.Items.Count > 0)
                    {
                        IsSupport = true;

                    }
                    else
                    {
                        IsSupport = false;
                    }
                    // A running service process whose hosted network has not started is killed and
                    // started again from the registry path.
                    if (Check_Service())
                    {
                        button1.Content = But_Str_Stop;
                        if (!VAP_Obj.wlanmanager.IsHostedNetworkStarted)
                        {
                            Kill_Service(true); //修復服務
                        }
                        
                    }
                    else
                    {
                        button1.Content = But_Str_Start;
                    }
                    this.IsEnabled = true;
                }
                else
                {
                    this.IsEnabled = false;
                    IsSupport = false;
                }

            }
            catch (Exception)
            {
                this.IsEnabled = false;
                IsSupport = false;
            }

            return IsSupport;
            
        }

        /// <summary>
        /// Returns true when at least one process with that exact name exists, whichever program
        /// started it.
        /// </summary>
        private bool Check_Service()
        {
            bool Ret = false;
            string pro_name = "HotSpot";

            Process[] process = Process.GetProcessesByName(pro_name);

            if (process!=null && process.Length>0)
            {
                Ret = true;
            }

            return Ret;
        }

        /// <summary>
        /// Reads Color and BG from the 32-bit HKLM view. BG 0 picks D_BG for the background and any
        /// other value picks H_BG. Color 0 to 3 select highlight brushes 0, 3, 2 and 1, so Color 1
        /// gives ComboBoxItemHighlightBrush3; any other value leaves the foreground unchanged. On a
        /// registry error, only the foreground is set, to brush 0.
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
           
            // Runs even after a registry failure, so Ini_UI has translated captions before it sets
            // button1's content.
            LoadLanguage();
        }

        /// <summary>
        /// Selects the first item whose text compares equal to the saved name. If none matches, the
        /// list keeps its previous selection.
        /// </summary>
        private void Set_Comb_Index()
        {

            if (Public_NIC_sel.Items.Count > 0)
            {
                foreach (var item in Public_NIC_sel.Items)
                {
                    if (VAP_Obj.Pub_NIC_Name.CompareTo(item.ToString()) == 0)
                    {
                        Public_NIC_sel.SelectedItem = item;
                        break;
                    }
                }

            }

            if (Pri_NIC_Sel.Items.Count > 0)
            {
                foreach (var item in Pri_NIC_Sel.Items)
                {
                    if (VAP_Obj.Pri_NIC_Name.CompareTo(item.ToString()) == 0)
                    {
                        Pri_NIC_Sel.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void Prulic_NIC_sel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void Pri_NIC_Sel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Kills every process with the service name that has not exited. Then, if Run is true, it
        /// starts the executable configured in the registry; if no path is configured, nothing
        /// starts.
        /// </summary>
        private void Kill_Service(bool Run)
        {
            string pro_name = "HotSpot";



            Process[] process = Process.GetProcessesByName(pro_name);

            if (process != null && process.Length > 0)
            {
                foreach (var pro in process)
                {
                    if (!pro.HasExited)
                    {
                        pro.Kill();
                    }
                    pro.Dispose();
                }
            }
        
            if (Run)
            {
                ProcessStartInfo Service_Info = Get_Run_Service_Path();
                if (Service_Info != null)
                {
                    Process Service_App = new Process();
                    Service_App.StartInfo = Service_Info;
                    Service_App.Start();
                    Service_App.Dispose();
                }
            }   
 
        }

        /// <summary>
        /// Builds start info from the registry values Pro_name and Pro_Arg, and returns null when
        /// Pro_name is empty. The working directory is the text before the last backslash, so
        /// C:\Apps\hs.exe runs in C:\Apps. A bare file name gets an empty working directory.
        /// </summary>
        private ProcessStartInfo Get_Run_Service_Path() 
        {
            int i;
            ProcessStartInfo Start_pro_Info = null;
            string Path_name = "";

            string reg_path = "";
            string Pro_Path = "";
            string para_app_str = "";

            reg_path = @"SOFTWARE\NORRANO\AppCenter\ApInfo\CloudStation_Server\HOTSPOT";
            Pro_Path = Get_Reg_String(reg_path, "Pro_name", "");
            para_app_str = Get_Reg_String(reg_path, "Pro_Arg", "");


            if (Pro_Path.Length != 0)
            {
                i = Pro_Path.LastIndexOf(@"\");
                if (i != -1)
                {
                    Path_name = Pro_Path.Substring(0, i);
                }
                Start_pro_Info = new ProcessStartInfo(Pro_Path, para_app_str);
                Start_pro_Info.WorkingDirectory = Path_name;
                Start_pro_Info.UseShellExecute = false;
            }
            return Start_pro_Info;

        }

        /// <summary>
        /// Opens the key with CreateSubKey, so a read also creates a missing key and writes
        /// Def_value into a missing value. A value that is not a string makes the cast throw, and
        /// the default is returned, as it is on any other error.
        /// </summary>
        private string Get_Reg_String(string Reg_Key_name, string Key_name, string Def_value)
        {
            String Ret_val = Def_value;
            try
            {
                RegistryKey RegKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                RegistryKey SubKey = RegKey.CreateSubKey(Reg_Key_name, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (SubKey != null)
                {
                    Ret_val = (string)SubKey.GetValue(Key_name);
                    if (Ret_val == null)
                    {
                        SubKey.SetValue(Key_name, Def_value);
                        Ret_val = Def_value;
                    }
                    SubKey.Close();
                }
            }
            catch (Exception)
            {

            }

            return Ret_val;
        }

        /// <summary>
        /// Creates the key if needed and stores Value as a DWORD. There is no catch here, so errors
        /// reach button1_Click's handler.
        /// </summary>
        private void Set_Reg_int(string Reg_Key_name, string Key_name, int Value)
        {
            RegistryKey RegKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey SubKey = RegKey.CreateSubKey(Reg_Key_name, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (SubKey != null)
            {
                SubKey.SetValue(Key_name, Value);
                SubKey.Close();
            }
        }





        /// <summary>
        /// If the caption equals But_Str_Stop, the click only writes Status 0 and flips the
        /// caption. Otherwise the inputs are checked in order, and only the first failing check is
        /// reported.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // Matches, case-sensitively, SSIDs that start with P2P- followed by a letter or
                // digit. P2P-Home is rejected, while p2p-Home and a bare P2P- pass.
                string P2P_Iface = @"^P2P-[A-Za-z0-9]";


                if (button1.Content.ToString().CompareTo(But_Str_Stop) == 0)
                {
                    Set_Reg_int(@"SOFTWARE\NORRANO\AppCenter\ApInfo\CloudStation_Server\HOTSPOT", "Status", 0);
                    button1.Content = But_Str_Start;
                    parentWindow = Window.GetWindow(this);
                    
                    Alert_dlg = new Window1(W1);
                    Alert_dlg.Owner = parentWindow;
                    Alert_dlg.ShowDialog();
                }
                else
                {
                    if (SSID.Text.Length == 0)
                    {
                    parentWindow = Window.GetWindow(this);
                    Alert_dlg = new Window1(W2);
                    Alert_dlg.Owner = parentWindow;
                    Alert_dlg.ShowDialog();
                    SSID.Text = VAP_Obj.SSID;

                    }else if (Regex.IsMatch(SSID.Text, P2P_Iface))
                    {
                    parentWindow = Window.GetWindow(this);
                    Alert_dlg = new Window1("Please change your SSID Name!");
                    Alert_dlg.Owner = parentWindow;
                    Alert_dlg.ShowDialog();
                    }else if (PWD.Text.Length < 8)
                    {
                        // A password under 8 characters, e.g. one of 7, shows W3, and the field is
                        // restored to the saved password.
                        parentWindow = Window.GetWindow(this);
                        Alert_dlg = new Window1(W3);
                        Alert_dlg.Owner = parentWindow;
                        Alert_dlg.ShowDialog();
                        PWD.Text = VAP_Obj.PWD;
                    }
                    else
                    {


                        if (Public_NIC_sel.SelectedItem != null && Pri_NIC_Sel.SelectedItem != null)
                        {

                            VAP_Obj.SSID = SSID.Text;
                            VAP_Obj.PWD = PWD.Text;
                            VAP_Obj.Pub_NIC_Name = Public_NIC_sel.SelectedItem.ToString();
                            VAP_Obj.Pri_NIC_Name = Pri_NIC_Sel.SelectedItem.ToString();

                            // Saving comes before the dialog and the restart, so an exception here
                            // skips both and shows its message instead.
                            VAP_Obj.Set_SWAP_Info();

                            parentWindow = Window.GetWindow(this);
                            Alert_dlg = new Window1(W4);
                            Alert_dlg.Owner = parentWindow;
                            Alert_dlg.ShowDialog();

                            button1.Content = But_Str_Stop;
                            Kill_Service(true);     //修復服務
                        }
                        else
                        {
                            parentWindow = Window.GetWindow(this);
                            Alert_dlg = new Window1(W5);
                            Alert_dlg.Owner = parentWindow;
                            Alert_dlg.ShowDialog();
                        }
                        
                    }

                }
            }
            catch (Exception ex)
            {
                // Shows the exception's raw message. Window.GetWindow returns null when no window
                // hosts the control, and the dialog then has no owner.
                Alert_dlg = new Window1(ex.Message);
                Alert_dlg.Owner = Window.GetWindow(this);
                Alert_dlg.ShowDialog();
            }

        }
        

        private void PWD_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }
        
        /// <summary>
        /// Never returns. Each second it runs a check on the UI thread that sets the caption from
        /// whether the service process exists, so the caption follows the process state rather than
        /// the last click.
        /// </summary>
        private void Check_Process()
        {
            while(true)
            {
                System.Threading.SendOrPostCallback async_show = new System.Threading.SendOrPostCallback(obj =>
                {
                    if (Check_Service())
                    {
                        button1.Content = But_Str_Stop;
                    }
                    else
                    {
                        button1.Content = But_Str_Start;
                    }
                });
                // Send makes this thread wait until the UI thread has updated the caption, so
                // checks do not pile up while the UI is busy.
                Adapter.Invoke(async_show, null);
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Initialize runs here, on the UI thread, before the thread starts, so Adapter has a
        /// context when Check_Process first calls Invoke.
        /// </summary>
        private void hotcontrol_Loaded(object sender, RoutedEventArgs e)
        {
            Adapter.Initialize();
            check_thread = new Thread(Check_Process);
            check_thread.IsBackground = true;
            check_thread.Start();
        }

        private void hotcontrol_GotFocus(object sender, RoutedEventArgs e)
        {
           
        }

        private void hotcontrol_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
