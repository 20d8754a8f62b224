// Test data and helpers shared by the FForm tests: the clinic's users, hospital and patients, the
// program started as Program.Main starts it, and a driver that answers the modal dialogs a job opens.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

public abstract class FFormTestBase
{
    protected const string Doctor = "doc1", DoctorPassword = "1234";

    [OneTimeSetUp]
    public void LoadClinic()
    {
        Program.Prepare();
        TestDatabase.Sql(File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "tests", "FForm.Tests", "FFormClinic.sql")));
        foreach (string name in RunTimeFiles)
        {
            string path = Path.Combine(NorlaDor.Ysr.UBYsrFolder.GetFolder(), "exe", name);
            savedFiles[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }

    // The run-time files the program writes in ysr2000/exe: the tests leave them as they found them.
    static readonly string[] RunTimeFiles = { "FForm.Config", "FFormUser.Config", "RecentFForm.xml", "listFavorite.xml", "FFormSignature.Lib", "FFormSignature.Dat" };
    readonly Dictionary<string, byte[]> savedFiles = new Dictionary<string, byte[]>();

    [OneTimeTearDown]
    public void RestoreRunTimeFiles()
    {
        foreach (KeyValuePair<string, byte[]> f in savedFiles)
            if (f.Value != null) File.WriteAllBytes(f.Key, f.Value);
            else if (File.Exists(f.Key)) File.Delete(f.Key);
    }

    static Exception dialogError;

    [TearDown]
    public void CloseWindows()
    {
        Exception e = dialogError;
        dialogError = null;
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        Application.DoEvents();
        if (e != null) throw new AssertionException("in a dialog: " + e);
    }

    /// <summary>Runs the answer; a failure closes the dialog (so the job returns) and fails the test.</summary>
    static void Answer<T>(T f, Action<T> answer) where T : Form
    {
        try { answer(f); }
        catch (Exception e) { dialogError = dialogError ?? e; f.Close(); }
    }

    /// <summary>The model and, logged in as the doctor, the main window shown as Program.Main shows it.</summary>
    protected static Main StartMain(params string[] args)
    {
        UBParamParser param = new UBParamParser();
        param.Parse(args.Length > 0 ? args : new[] { Doctor, DoctorPassword });
        FormModel model = new FormModel();
        Assert.That(Program.Login(model, param), Is.True, "login");
        Main main = new Main(model) { Param = args.Length > 0 ? param : null };
        main.Show();
        Application.DoEvents();
        return main;
    }

    /// <summary>Answers the next modal dialog of type T (polled while the job runs its dialog loop).</summary>
    protected static void OnDialog<T>(Action<T> answer) where T : Form
    {
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
            if (f == null) return;
            t.Stop();
            t.Dispose();
            Answer(f, answer);
        };
        t.Start();
    }

    /// <summary>Answers the next modal dialog whose Name is given.</summary>
    protected static void OnDialog(string name, Action<Form> answer)
    {
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Name == name);
            if (f == null) return;
            t.Stop();
            t.Dispose();
            Answer(f, answer);
        };
        t.Start();
    }

    /// <summary>Runs the message loop until the condition holds (10 s at most), as a user waits for a list.</summary>
    protected static void Pump(Func<bool> until)
    {
        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
        while (!until() && sw.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>A panel of the work view's slider (the toolbar opens it there).</summary>
    protected static T Slider<T>(Main main, string view)
    {
        return Field<T>(Field<object>(Field<object>(main, "workView"), "slider"), view);
    }

    /// <summary>Where a drawn control sits in its window: its bounds plus those of the controls it is in.</summary>
    protected static PointF InWindow(UBControl c)
    {
        PointF p = PointF.Empty;
        for (; c != null; c = c.Parent) p = new PointF(p.X + c.Bounds.X, p.Y + c.Bounds.Y);
        return p;
    }

    protected static PointF Center(UBControl c)
    {
        PointF p = InWindow(c);
        return new PointF(p.X + c.Bounds.Width / 2, p.Y + c.Bounds.Height / 2);
    }

    protected static void Mouse(Form f, string handler, MouseButtons button, PointF p)
    {
        Call(f, handler, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, (int)p.X, (int)p.Y, 0));
    }

    protected static void Click(Form f, PointF p, MouseButtons button = MouseButtons.Left)
    {
        Mouse(f, "OnMouseMove", MouseButtons.None, p);
        Mouse(f, "OnMouseDown", button, p);
        Mouse(f, "OnMouseUp", button, p);
    }

    /// <summary>
    /// The mouse moved down the list until over() holds; while it does not, the wheel scrolls the list on
    /// (the clinic may have more hospitals or documents than the list shows at once).
    /// </summary>
    protected static PointF RowAt(Form f, UBControl list, Func<bool> over)
    {
        PointF p = InWindow(list);
        for (int page = 0; page < 20; page++)
        {
            for (float y = p.Y; y < p.Y + list.Bounds.Height; y += 2)
            {
                Mouse(f, "OnMouseMove", MouseButtons.None, new PointF(p.X + 60, y));
                if (over()) return new PointF(p.X + 60, y);
            }
            Call(f, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, (int)p.X + 60, (int)(p.Y + list.Bounds.Height / 2), -120));
        }
        throw new AssertionException("the row is not in the list");
    }

    protected static PointF RowAt(Form f, UBCtrlReport list, UBCtrlReportItem row)
    {
        return RowAt(f, list, () => list.OverItem == row);
    }

    protected static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    protected static object Call(object o, string method, params object[] args)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (m != null) return m.Invoke(o, args);
        }
        throw new MissingMethodException(o.GetType().Name, method);
    }

    protected static string FieldValue(Main main, int fieldID)
    {
        int i = main.Editor.GetFieldIndexWithID(fieldID, 0);
        return i < 0 ? null : main.Editor.GetFieldData(i);
    }
}
