/*
 * Loads the WPF resource dictionaries that style and translate the control: one fixed style
 * dictionary, and one language dictionary picked by a short name. The name comes from a registry
 * value read in the 32-bit view of HKLM. If that read throws, the name comes from the current
 * culture's LCID instead. A language file that fails to load is replaced by the eng dictionary, so
 * an unknown name still gives English text.
 */
using System;
using System.Windows;

using Microsoft.Win32;
using System.Globalization;


namespace SWAP_Control
{
    class Lang
    {
        public static ResourceDictionary Get_UI_Resource()
        {
            ResourceDictionary UI_Str_Obj = null;

            Uri ui_Str_uri; 
            string uiFile = @"/SWAP_Control;component/UIStyle.xaml";
            ui_Str_uri = new Uri(uiFile, System.UriKind.Relative);

            try
            {
                UI_Str_Obj = Application.LoadComponent(ui_Str_uri) as ResourceDictionary;
            }
            catch
            {
                UI_Str_Obj = Application.LoadComponent(new Uri(@"/SWAP_Control;component/UIStyle.xaml", System.UriKind.Relative)) as ResourceDictionary;
            }

            return UI_Str_Obj;
        }

        public static ResourceDictionary Get_Lang_Resource()
        {
            ResourceDictionary Lang_Str_Obj = null;

            Uri Lang_Str_uri; 
            string Lang_File = @"/SWAP_Control;component/Lang/";
            // The name becomes the file stem, so "chs" gives
            // /SWAP_Control;component/Lang/chs.xaml.
            Lang_File += Get_lang_File_name_by_reg();
            Lang_File += ".xaml";
            Lang_Str_uri = new Uri(Lang_File, System.UriKind.Relative);

            try
            {
                Lang_Str_Obj = Application.LoadComponent(Lang_Str_uri) as ResourceDictionary;
            }
            catch
            {
                Lang_Str_Obj = Application.LoadComponent(new Uri(@"/SWAP_Control;component/Lang/eng.xaml", System.UriKind.Relative)) as ResourceDictionary;
            }

            return Lang_Str_Obj;
        }

        public static string Get_lang_File_name_by_reg()
        {
            try 
            {
                RegistryKey RegKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                RegKey = RegKey.OpenSubKey(@"SOFTWARE\NORRANO\AppCenter");
		        // A missing key makes OpenSubKey return null, so GetValue throws and the catch
		        // falls back to the culture; an existing key without the value gives eng.
		        // UserControl1.Change_Lang also reads this name to choose the text direction.
		        string Lang_Name = (string)RegKey.GetValue("Lang", "eng");
                RegKey.Close();
                return Lang_Name;
            } 
            catch (Exception) 
            {

                return Get_lang_File_name();
            } 
        }

        private static string Get_lang_File_name()
        {
            // Several LCIDs map to one name, e.g. 2052 and 4 both give chs; any LCID not listed
            // gives eng.
            switch (CultureInfo.CurrentCulture.LCID)
            {
                case 1028:
                case 4100:
                case 31748:
                    return "cht";
                case 4:
                case 2052:
                    return "chs";
                case 7:
                case 1031:
                case 2055:
                case 3079:
                case 4103:
                case 5127:
                    return "ger";
                case 10:
                case 2058:
                case 3082:
                    return "spa";
                case 18:
                case 1042:
                    return "kor";
                case 25:
                case 1049:
                    return "rus";
                default:
                    return "eng";
            }
        }

    }
}
