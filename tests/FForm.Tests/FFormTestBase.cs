// Test data and helpers shared by the FForm tests: the clinic's users, hospital and patients, the
// program started as Program.Main starts it, and a driver that answers the modal dialogs a job opens.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FForm;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

public abstract class FFormTestBase
{
    protected const string Doctor = "doc1", DoctorPassword = "1234";

    [OneTimeSetUp]
    public void LoadClinic()
    {
        Program.Prepare();
        TestDatabase.Sql(@"
DELETE FROM USERINFO WHERE USERID IN ('doc1','nurse1','old1','new1','gone1');
INSERT INTO USERINFO (USERID, PASSWORD, UNAME, YOYANGNUM, DOCTOR, ACCESSDENY, PWDINVALID, PWDSETDATE, LICENSE) VALUES
 ('doc1','1234','김의사','12345678',1,0,false,to_char(now(),'YYYYMMDD'),'11111'),
 ('nurse1','abcd','이간호','12345678',0,0,false,to_char(now() - interval '6 months' + interval '10 days','YYYYMMDD'),''),
 ('old1','abcd','박만료','12345678',0,0,false,to_char(now() - interval '7 months','YYYYMMDD'),''),
 ('new1','abcd','최신규','12345678',0,0,true,to_char(now(),'YYYYMMDD'),''),
 ('gone1','abcd','정퇴사','12345678',0,1,false,to_char(now(),'YYYYMMDD'),'');
DELETE FROM HOSINFO WHERE YOYANGNUM = '12345678';
INSERT INTO HOSINFO (YOYANGNUM, HNAME, ADDRESS, TELNO) VALUES ('12345678','노를라의원','서울시 중구 세종대로 1','02-123-4567');
DELETE FROM PATIENT WHERE CNO IN ('100','101'); DELETE FROM PATIENT1 WHERE CNO IN ('100','101');
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, ADDRESS, TEL, INTCNO, LASTVISIT) VALUES
 ('100','홍길동','M','1980-05-01','800501-1234567','서울시 종로구','010-1111-2222',100,current_date),
 ('101','성춘향','F','1992-03-15','920315-2234567','전북 남원시','010-3333-4444',101,current_date);
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('100','010-1111-2222'), ('101','010-3333-4444');");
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
