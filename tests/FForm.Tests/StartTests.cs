// Launch, login, lock screen, form management, as Program.Main builds the program.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Tests startup and login as Program.Main runs them: a command-line start, the login dialog,
/// refused logins, password expiry and change, and the lock screen. Login dialogs and message boxes
/// are answered by OnDialog answers registered before the call that shows them. Database rows a
/// test adds are removed in finally.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class StartTests : FFormTestBase
{
    /// <summary>
    /// The LoginDlg controls are found by name, and the login is sent as a press and release at
    /// (120, 190) through the dialog's handlers.
    /// </summary>
    static void LogIn(LoginDlg dlg, string user, string password)
    {
        dlg.Controls["txtLoginID"].Text = user;
        dlg.Controls["txtPassword"].Text = password;
        Call(dlg, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
        Call(dlg, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 120, 190, 0));
    }

    [Test]
    public void Launch_WithEmrCommandLine_LogsInAndOpensTheFormForThePatient()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");

        Assert.That(main.IsDocumentOpen, Is.True);
        Assert.That(main.Model.Doc.Documents.Current.Title, Is.EqualTo("일반진단서"));
        Assert.That(main.Model.LoginUser.userid, Is.EqualTo(Doctor));
        Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
        // Field 201010 holds the last command-line argument, "100".
        Assert.That(FieldValue(main, 201010), Is.EqualTo("100"));
    }

    [Test]
    public void Launch_WithoutCommandLine_ShowsTheLoginDialogAndRemembersTheUser()
    {
        FormModel model = new FormModel();
        // Program.Login shows the login dialog when it has no parameters, so the answer must be
        // waiting before that call.
        OnDialog<LoginDlg>(dlg => LogIn(dlg, Doctor, DoctorPassword));

        Assert.That(Program.Login(model, new UBParamParser()), Is.True);
        Assert.That(model.LoginUser.uname, Is.EqualTo("김의사"));
        // A new FormModel reads the last user back from FForm.Config, so the login must have
        // written it there.
        Assert.That(new FormModel().LastLoginUser, Is.EqualTo(Doctor), "read back from exe/FForm.Config");
    }

    [Test]
    public void Login_Refuses_WrongPasswordUnknownUserAndBlockedUser()
    {
        FormModel model = new FormModel();
        // These three refusals cover a wrong password, an unknown user and the user gone1.
        // Afterwards no user may be logged in.
        Assert.That(model.Login(Doctor, "wrong", true), Is.False);
        Assert.That(model.Login("nobody", "x", true), Is.False);
        Assert.That(model.Login("gone1", "abcd", true), Is.False);
        Assert.That(model.Users.LoginUser, Is.Null);
    }

    // A user whose STAMPIMG is NULL (a user the EMR added without a stamp) in the clinic.
    [Test]
    public void Login_WithAUserWithoutAStamp_LogsTheDoctorIn()
    {
        // The DELETE makes the insert repeatable. The finally block removes the row again.
        TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'nostamp'; INSERT INTO USERINFO (USERID, UNAME, DOCTOR, STAMPIMG) VALUES ('nostamp', '도장없음', 0, NULL);");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            Assert.That(main.Model.Users.LoginUser.userid, Is.EqualTo(Doctor));
        }
        finally
        {
            TestDatabase.Sql("DELETE FROM USERINFO WHERE USERID = 'nostamp';");
        }
    }

    [Test]
    public void Login_PasswordExpiringWithin15Days_WarnsAndStillLogsInWhenTheChangeIsDeclined()
    {
        FormModel model = new FormModel();
        string warning = null;
        // Answering No to the warning declines the password change, and the login must still
        // succeed.
        OnDialog<UBMsgBox>(box => { warning = box.Msg; box.DialogResult = DialogResult.No; });

        Assert.That(model.Login("nurse1", "abcd", false), Is.True);
        StringAssert.Contains("비밀번호 만료일", warning);
    }

    [Test]
    public void Login_PasswordOlderThanSixMonths_MustBeChangedAndTheNewOneIsStored()
    {
        FormModel model = new FormModel();
        // The password dialog's answer is registered inside the message box's answer, before the
        // box is answered. It is then already waiting when Login opens the dialog, which is found
        // by its Name.
        OnDialog<UBMsgBox>(box =>
        {
            StringAssert.Contains("만료", box.Msg);
            OnDialog("UBInterfacePassword", dlg =>
            {
                dlg.Controls["NewPassword"].Text = dlg.Controls["ConfirmPassword"].Text = "new-pw";
                dlg.DialogResult = DialogResult.OK;
            });
            box.DialogResult = DialogResult.OK;
        });

        Assert.That(model.Login("old1", "abcd", false), Is.True);
        // The password and the date it was set are checked together: for example "new-pw "
        // followed by today's date as yyyyMMdd.
        Assert.That(TestDatabase.Sql("SELECT PASSWORD || ' ' || PWDSETDATE FROM USERINFO WHERE USERID = 'old1'"),
            Is.EqualTo("new-pw " + DateTime.Today.ToString("yyyyMMdd")));
    }

    [Test]
    public void Login_PasswordMarkedInvalid_GoesStraightToTheChangeAndFailsWhenItIsCancelled()
    {
        FormModel model = new FormModel();
        // No message box is answered here, because the password change dialog comes first and
        // cancelling it makes Login return false.
        OnDialog("UBInterfacePassword", dlg => dlg.DialogResult = DialogResult.Cancel);

        Assert.That(model.Login("new1", "abcd", true), Is.False);
    }

    [Test]
    public void LockScreen_LogoutMenu_DimsTheDocumentUntilTheUserLogsInAgain()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        MainCaptionBar caption = Field<MainCaptionBar>(main, "captionBar");
        bool dimmedWhileLocked = false;
        OnDialog<LoginDlg>(dlg => { dimmedWhileLocked = UBForm.DarkScreen; LogIn(dlg, Doctor, DoctorPassword); });

        // Command 1500 on the caption bar locks the screen. The login dialog answered above
        // unlocks it.
        caption.Command(1500, 0, Field<UBCursor>(main, "cursor"));

        Assert.That(dimmedWhileLocked, Is.True);
        Assert.That(UBForm.DarkScreen, Is.False);
        Assert.That(main.Visible, Is.True);
    }

    [Test]
    public void LockScreen_CancelledLogin_ClosesTheMainWindow()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        MainCaptionBar caption = Field<MainCaptionBar>(main, "captionBar");
        OnDialog<LoginDlg>(dlg => dlg.DialogResult = DialogResult.Cancel);

        caption.Command(1500, 0, Field<UBCursor>(main, "cursor"));

        // Either outcome passes: the main window disposed or hidden.
        Assert.That(main.IsDisposed || !main.Visible, Is.True);
    }
}
