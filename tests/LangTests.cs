/*
 * Tests a static language loader. Each test writes config.json into a temp folder served by a stub
 * config server, calls setLang, then checks LangID, the string label fields or the error box it
 * shows. The constructor maps every label in the EN block to its own name plus "!", so loaded
 * values are recognisable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace lang_cs.Tests
{
    public class LangTests
    {
        /// <summary>
        /// Public string fields of lang_cs, read as statics through GetValue(null); these are the
        /// labels setLang fills.
        /// </summary>
        static readonly FieldInfo[] Labels = typeof(lang_cs).GetFields().Where(f => f.FieldType == typeof(String)).ToArray();
        readonly String folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lang_cs_tests")).FullName;

        public LangTests()
        {
            stubs.ConfigServer.Start(folder);
            WriteConfig("{\"Lang\":{\"EN\":{" + String.Join(",", Labels.Select(f => "\"" + f.Name + "\":\"" + f.Name + "!\"")) + "}}}");
        }

        void WriteConfig(String json)
        {
            File.WriteAllText(Path.Combine(folder, "config.json"), json);
        }

        [Fact]
        public void LangIdFollowsExactCultureNames()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            foreach (var pair in new[] { Tuple.Create("de-DE", 1), Tuple.Create("fr-FR", 2), Tuple.Create("de-AT", 0) })
            {
                // Reset before each case so a value left by an earlier culture cannot pass; de-AT
                // expecting 0 shows only exact culture names match.
                lang_cs.LangID = 0;
                CultureInfo.CurrentCulture = new CultureInfo(pair.Item1);
                lang_cs.setLang();
                // Restored before the assert, so a failure leaves the culture unchanged.
                CultureInfo.CurrentCulture = before;
                Assert.Equal(pair.Item2, lang_cs.LangID);
            }
        }

        [Fact]
        public void LabelsComeFromTheEnBlock()
        {
            lang_cs.setLang();
            Assert.Equal(19, Labels.Length);
            Assert.All(Labels, f => Assert.Equal(f.Name + "!", f.GetValue(null)));
        }

        [Fact]
        public void FailedLoadShowsTheErrorBox()
        {
            // With no Lang block, loading fails and setLang opens its error box.
            WriteConfig("{}");
            File.Delete("debug");
            Assert.DoesNotContain("lang_cs.setLang", ShownBoxText());
            // The box names setLang only while a file called debug exists in the working
            // directory.
            File.WriteAllText("debug", "");
            String text = ShownBoxText();
            File.Delete("debug");
            Assert.Contains("lang_cs.setLang", text);
        }

        // Calls setLang and closes the box it opens; Mono's box keeps its text in msgbox_text.
        static String ShownBoxText()
        {
            Form box = null;
            Timer timer = new Timer { Interval = 100 };
            // The modal box runs a message loop, so this tick fires while it is open and closing
            // it lets setLang return; if no form opened, box stays null.
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count > 0)
                {
                    box = Application.OpenForms[0];
                    box.Close();
                }
            };
            timer.Start();
            lang_cs.setLang();
            timer.Dispose();
            Assert.Equal("VPN Client by Contoso Labs - lang_cs", box.Text);
            return (String)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }
    }
}
