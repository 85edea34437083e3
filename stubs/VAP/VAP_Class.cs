// Stand-in for the maker's VAP library, which drives the Wi-Fi hosted network (a device).
// It lists this machine's real network interfaces and keeps the hotspot settings in the
// HOTSPOT registry key, but starts no hosted network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace VAP
{
    public class WlanManager
    {
        // This stand-in drives no device, so no hosted network is ever started.
        public bool IsHostedNetworkStarted
        {
            get { return false; }
        }
    }

    public class VAP_Class
    {
        const string Reg_Path = @"SOFTWARE\NORRANO\AppCenter\ApInfo\CloudStation_Server\HOTSPOT";

        public string SSID = "";
        public string PWD = "";
        public string Pub_NIC_Name = "";
        public string Pri_NIC_Name = "";
        public WlanManager wlanmanager = new WlanManager();

        public bool Ini_Control()
        {
            RegistryKey RegKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(Reg_Path);
            if (RegKey != null)
            {
                SSID = (string)RegKey.GetValue("SSID", "");
                PWD = (string)RegKey.GetValue("PWD", "");
                Pub_NIC_Name = (string)RegKey.GetValue("Pub_NIC_Name", "");
                Pri_NIC_Name = (string)RegKey.GetValue("Pri_NIC_Name", "");
            }
            return true;
        }

        public List<string> Get_Public_NIs_Name()
        {
            List<string> Names = new List<string>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    Names.Add(ni.Name);
                }
            }
            return Names;
        }

        public List<string> Get_Pri_NIs_Name_For_Sel()
        {
            List<string> Names = new List<string>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    Names.Add(ni.Name);
                }
            }
            return Names;
        }

        public void Set_SWAP_Info()
        {
            RegistryKey RegKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(Reg_Path);
            RegKey.SetValue("SSID", SSID);
            RegKey.SetValue("PWD", PWD);
            RegKey.SetValue("Pub_NIC_Name", Pub_NIC_Name);
            RegKey.SetValue("Pri_NIC_Name", Pri_NIC_Name);
        }

        public void Write_to_Log(string Msg)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "VAP.log"), DateTime.Now + " " + Msg + Environment.NewLine);
        }
    }
}
