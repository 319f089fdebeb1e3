/*
 * Sets a language number from the user's culture, then downloads a JSON config and fills the
 * static UI label strings from it. The caller must run setLang before reading the label fields,
 * because they stay null until it succeeds. Any failure is caught and shown in a message box
 * instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Net;
using System.IO;
namespace lang_cs
{
    public class lang_cs
    {
        public static String Login;
        public static String Register;
        public static String Connect;
        public static String Disconnect;
        public static String Banned;
        public static String Succesful;
        public static String Reload;
        public static String Manage_Account;
        public static String Settings;
        public static String Create_VPN;
        public static String Download_VPN;
        public static String Bann_User;
        public static String Promote_User;
        public static String Unpromote_User;
        public static String Get_User;
        public static String Change_Name;
        public static String Change_Password;
        public static String See_Session;
        public static String Generate_VPN_Profile;

        /// <summary>
        /// Stays 0 unless setLang matches one of the cultures it checks: 1 for de-DE and 2 for
        /// fr-FR.
        /// </summary>
        public static int LangID = 0;

        public static void setLang()
        {
            try
            {
                CultureInfo ci = CultureInfo.InstalledUICulture;
                // Only the CurrentCulture name is compared, and the match must be exact, so a
                // culture such as de-AT or fr-CA leaves LangID at 0.
                ci = CultureInfo.CurrentCulture;
                if (ci.Name == "de-DE")
                {
                    LangID = 1;
                }
                if (ci.Name == "fr-FR")
                {
                    LangID = 2;
                }
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create("https://assets.vpn-provider.example/config.json");
                string rjson;
                using (HttpWebResponse resp = (HttpWebResponse)myReq.GetResponse())
                {
                    // The whole response body is read into one string before it is parsed.
                    rjson = new StreamReader(resp.GetResponseStream()).ReadToEnd();
                }
                // Parsing into a dynamic object means the member paths below are checked only at
                // runtime, so a wrong key fails only when its line runs.
                dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(rjson);

                // Every label is read from the Lang.EN section, whatever LangID holds. If any line
                // throws, the remaining assignments are skipped and those fields keep their
                // earlier values.
                lang_cs.Login = json.Lang.EN.Login;
                lang_cs.Register = json.Lang.EN.Register;
                lang_cs.Connect = json.Lang.EN.Connect;
                lang_cs.Disconnect = json.Lang.EN.Disconnect;
                lang_cs.Banned = json.Lang.EN.Banned;
                lang_cs.Succesful = json.Lang.EN.Succesful;
                lang_cs.Reload = json.Lang.EN.Reload;
                lang_cs.Manage_Account = json.Lang.EN.Manage_Account;
                lang_cs.Settings = json.Lang.EN.Settings;
                lang_cs.Create_VPN = json.Lang.EN.Create_VPN;
                lang_cs.Download_VPN = json.Lang.EN.Download_VPN;
                lang_cs.Bann_User = json.Lang.EN.Bann_User;
                lang_cs.Promote_User = json.Lang.EN.Promote_User;
                lang_cs.Unpromote_User = json.Lang.EN.Unpromote_User;
                lang_cs.Get_User = json.Lang.EN.Get_User;
                lang_cs.Change_Name = json.Lang.EN.Change_Name;
                lang_cs.Change_Password = json.Lang.EN.Change_Password;
                lang_cs.See_Session = json.Lang.EN.See_Session;
                lang_cs.Generate_VPN_Profile = json.Lang.EN.Generate_VPN_Profile;
            }
            catch (Exception e)
            {
                // With a file named debug in the working directory, the full exception text and
                // stack trace are shown. Otherwise only the exception message appears.
                if (File.Exists("debug"))
                {
                    MessageBox.Show("ERROR: " + e, "VPN Client by Contoso Labs - lang_cs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("ERROR: " + e.Message, "VPN Client by Contoso Labs - lang_cs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }
    }
}
