using System;
using System.Reflection;
namespace example
{
    class Program
    {
        // Run from the project's root: stubs/config.json is what setLang loads.
        static void Main()
        {
            stubs.ConfigServer.Start("stubs");
            lang_cs.lang_cs.setLang();
            foreach (FieldInfo field in typeof(lang_cs.lang_cs).GetFields())
            {
                Console.WriteLine(field.Name + ": " + field.GetValue(null));
            }
        }
    }
}
