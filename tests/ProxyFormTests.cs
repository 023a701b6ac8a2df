/*
 * Tests ProxyForm's enabling rules, its check button and its OK button against local servers that
 * the Proxies fixture starts once for the whole class. Proxies waits until each server's port
 * accepts connections before any test runs, and Dispose kills them afterwards. The check tests
 * fill in the form's fields, fire the button's click through Raise and read the report label.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ScreenShooter.Tests.HistoryElementTests;

namespace ScreenShooter.Tests
{
   // tinyproxy with and without a login (stubs/tinyproxy*.conf) and the stand-in for the check site,
   // stopped by process id when the tests are done.
   public class Proxies : IDisposable
   {
      /// <summary>
      /// Resolved four levels above the test output directory, so moving that directory breaks the
      /// path to the stubs.
      /// </summary>
      static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
      readonly Process[] processes;

      public Proxies()
      {
         // Port 18081 serves the check site, 18080 is the proxy without a login and 18082 the one
         // with a login. Nothing is started on 18083.
         processes = new[] { Start("python3", Path.Combine(Stubs, "check_site.py") + " 18081", 18081),
            Start("tinyproxy", "-d -c " + Path.Combine(Stubs, "tinyproxy.conf"), 18080),
            Start("tinyproxy", "-d -c " + Path.Combine(Stubs, "tinyproxy-login.conf"), 18082) };
      }

      static Process Start(string program, string arguments, int port)
      {
         Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
         // Tries to connect every 100 ms for about ten seconds. The first accepted connection
         // means the server is ready, and that probe is closed at once.
         for (int i = 0; i < 100; i++)
         {
            try { new TcpClient("127.0.0.1", port).Close(); return process; }
            catch (SocketException) { Thread.Sleep(100); }
         }
         // A server that never listens makes the fixture fail, so none of the class's tests run.
         throw new Exception(program + " does not listen on " + port);
      }

      public void Dispose()
      {
         foreach (Process process in processes) process.Kill();
      }
   }

   /// <summary>
   /// The fixture is created before the first test and shared. The tests never take it as a
   /// parameter; they only need the servers running.
   /// </summary>
   public class ProxyFormTests : IClassFixture<Proxies>
   {
      [Fact]
      public void ProxySwitchEnablesItsControls()
      {
         ProxyForm form = new ProxyForm();
         Control[] switched = { form.textBoxProxyUri, form.maskedTextBoxPort, form.checkBoxLogin, Find<Button>(form, "buttonProxyCheck") };
         form.checkBoxProxy.Checked = true;
         Assert.All(switched, control => Assert.True(control.Enabled));
         form.checkBoxProxy.Checked = false;
         Assert.All(switched, control => Assert.False(control.Enabled));
         // Turning the proxy off disables the credential fields, even though they are enabled
         // before the form loads.
         Assert.False(form.textBoxProxyLogin.Enabled || form.textBoxProxyPass.Enabled);
         // With the login box ticked the credential fields follow the switch too.
         form.checkBoxLogin.Checked = true;
         form.checkBoxProxy.Checked = true;
         form.checkBoxProxy.Checked = false;
         Assert.False(form.textBoxProxyLogin.Enabled || form.textBoxProxyPass.Enabled);
         form.checkBoxProxy.Checked = true;
         Assert.True(form.textBoxProxyLogin.Enabled && form.textBoxProxyPass.Enabled);
         // Without it they keep their state while the proxy is on.
         form.checkBoxLogin.Checked = false;
         form.checkBoxProxy.Checked = false;
         form.checkBoxProxy.Checked = true;
         Assert.False(form.textBoxProxyLogin.Enabled || form.textBoxProxyPass.Enabled);
      }

      [Fact]
      public void LoginBoxEnablesLoginAndPasswordAndLoadFollowsIt()
      {
         ProxyForm form = new ProxyForm();
         // Before Show the fields are enabled. Show raises Load, after which they are disabled to
         // match the unticked login box.
         Assert.True(form.textBoxProxyLogin.Enabled && form.textBoxProxyPass.Enabled);
         form.Show();
         Assert.False(form.textBoxProxyLogin.Enabled || form.textBoxProxyPass.Enabled);
         form.checkBoxLogin.Checked = true;
         Assert.True(form.textBoxProxyLogin.Enabled && form.textBoxProxyPass.Enabled);
         form.checkBoxLogin.Checked = false;
         Assert.False(form.textBoxProxyLogin.Enabled || form.textBoxProxyPass.Enabled);
         form.Close();
      }

      /// <summary>
      /// A wrong password on 18082 and the empty port 18083 must both report failure.
      /// </summary>
      [Theory]
      [InlineData("18080", false, "", "прокси работает")]
      [InlineData("18082", true, "secret", "прокси работает")]
      [InlineData("18082", true, "wrong", "прокси не работает")]
      [InlineData("18083", false, "", "прокси не работает")]
      public void CheckReportsWhetherTheProxyWorks(string port, bool login, string password, string report)
      {
         ProxyForm form = new ProxyForm();
         form.checkBoxProxy.Checked = true;
         form.textBoxProxyUri.Text = "http://127.0.0.1";
         form.maskedTextBoxPort.Text = port;
         form.checkBoxLogin.Checked = login;
         form.textBoxProxyLogin.Text = "user";
         form.textBoxProxyPass.Text = password;
         Button check = Find<Button>(form, "buttonProxyCheck");
         // The report is read as soon as OnClick returns, so the check must finish inside the
         // click handler.
         Raise(check, "OnClick", EventArgs.Empty);
         Assert.Equal(report, Find<Label>(form, "labelProxy").Text);
         // The button must be usable again after the check, whatever the outcome.
         Assert.True(check.Enabled);
      }

      [Fact]
      public void SaveClosesTheDialog()
      {
         ProxyForm form = new ProxyForm();
         form.Show();
         // PerformClick only clicks a visible, enabled button, which is why the form is shown
         // first.
         Find<Button>(form, "buttonOk").PerformClick();
         Assert.False(form.Visible);
      }
   }
}
