using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AldeNix.Tests
{
    /// <summary>
    /// Drives the program's forms in the test: closes every message box that opens (keeping its
    /// text) so no test waits for a click, and keeps app.xml as it was.
    /// </summary>
    static class Screens
    {
        static readonly FieldInfo boxText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static readonly string AppXml = Path.Combine(Path.GetDirectoryName(typeof(Screens).Assembly.Location), "app.xml");

        /// <summary>
        /// Runs the action, closing the message boxes that it shows; their texts, in order.
        /// </summary>
        public static List<string> Run(Action action)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)boxText.GetValue(f));
                        f.Close();
                    }
            };
            timer.Start();
            try
            {
                action();
                Pump(100);
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string name)
        {
            MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            onClick.Invoke(Get<Control>(form, name), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Sets app.xml's keys for the duration; Dispose puts the file back.
        /// </summary>
        public static IDisposable Settings(params string[] keyValues)
        {
            string saved = File.ReadAllText(AppXml);
            SmartInterFace_BLL.Base_WR.App_WR app = new SmartInterFace_BLL.Base_WR.App_WR();
            for (int i = 0; i < keyValues.Length; i += 2)
                app.UpdataXml(keyValues[i], keyValues[i + 1]);
            return new Restore(saved);
        }

        class Restore : IDisposable
        {
            readonly string saved;
            public Restore(string saved) { this.saved = saved; }
            public void Dispose() { File.WriteAllText(AppXml, saved); }
        }
    }
}
