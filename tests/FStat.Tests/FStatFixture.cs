// Test set-up of FStat: loads the test data (FStatSample.sql) and answers the dialogs the program opens
// (login, message boxes, its own dialog forms) the way a user would, from Application.Idle inside their modal loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: Apartment(System.Threading.ApartmentState.STA)]

namespace NorlaDor.YSR.FStat
{
    [SetUpFixture]
    public class FStatFixture
    {
        [OneTimeSetUp]
        public void LoadData()
        {
            LoadSample();
            // FStat is a Korean program: dates are shown and handed to the SQL in the Korean short format (yyyy-MM-dd).
            System.Globalization.CultureInfo ko = new System.Globalization.CultureInfo("ko-KR");
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ko;
            System.Threading.Thread.CurrentThread.CurrentCulture = ko;
            Application.Idle += Answer;
        }

        [OneTimeTearDown]
        public void Stop()
        {
            Application.Idle -= Answer;
        }

        public static void LoadSample()
        {
            TestDatabase.Sql(File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "tests", "FStat.Tests", "FStatSample.sql")));
        }

        /// <summary>What to do with the next dialog: gets the open dialog form, returns true when it handled it.</summary>
        public static readonly Queue<Func<Form, bool>> Answers = new Queue<Func<Form, bool>>();
        /// <summary>The texts of the message boxes seen (newest last).</summary>
        public static readonly List<string> Messages = new List<string>();

        static bool m_Busy;

        static void Answer(object sender, EventArgs e)
        {
            Form[] open = Application.OpenForms.Cast<Form>().ToArray();
            for (int i = open.Length - 1; i >= 0; i--)
            {
                Form f = open[i];
                if (!f.Modal || !f.Visible) continue;
                if (m_Busy)
                {
                    // a message box opened by the answer being given: note it and press its first button
                    if (f.GetType().Name == "MessageBoxForm") { Messages.Add(MessageText(f)); Press(f, null); }
                    return;
                }
                if (f.Name == "LoginForm" && Answers.Count == 0)
                {
                    Find<TextBox>(f, "tbUserId").Text = "doctor";
                    Find<TextBox>(f, "tbPassword").Text = "doctor";
                    Find<Button>(f, "btnOk").PerformClick();
                    return;
                }
                if (Answers.Count > 0)
                {
                    m_Busy = true;
                    try { if (Answers.Peek()(f)) { Answers.Dequeue(); return; } }
                    finally { m_Busy = false; }
                }
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // a message box nobody asked to answer: note it and press its first button
                    Messages.Add(MessageText(f));
                    Press(f, null);
                    return;
                }
            }
        }

        /// <summary>A message box answer: presses the button with this text (null: the first one) and notes the text.</summary>
        public static Func<Form, bool> MessageBox(string button)
        {
            return f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return false;
                Messages.Add(MessageText(f));
                Press(f, button);
                return true;
            };
        }

        static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi != null ? Convert.ToString(fi.GetValue(f)) : f.Text;
        }

        static void Press(Form f, string text)
        {
            foreach (Control c in f.Controls)
            {
                Button b = c as Button;
                if (b != null && (text == null || b.Text.Replace("&", "") == text)) { b.PerformClick(); return; }
            }
            f.Close();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
