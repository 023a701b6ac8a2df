/*
 * Builds a window holding one HistoryElement made from the command-line arguments, plus a button
 * that opens ProxyForm as a modal dialog and then prints the proxy settings left in its fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenShooter
{
   /// <summary>
   /// Hosts one HistoryElement and opens ProxyForm.
   /// Arguments: image address, page address, thumbnail address, multy, thumbnail image file.
   /// </summary>
   public static class Program
   {
      [STAThread]
      public static void Main(string[] args)
      {
         Form window = new Form { Text = "ScreenShooter", AutoSize = true };
         // The arguments are used out of order: the image file for the thumbnail is args[4], multy
         // is args[3] and the thumbnail address is args[2]. Fewer than five arguments throws here.
         HistoryElement element = new HistoryElement(args[0], args[1], Image.FromFile(args[4]), args[3], args[2]);
         window.Controls.Add(element);
         Button proxy = new Button { Text = "Прокси...", Top = element.Bottom + 6, Width = 100 };
         proxy.Click += (sender, e) =>
         {
            ProxyForm form = new ProxyForm();
            form.ShowDialog(window);
            Console.WriteLine("proxy {0}, address {1}, port {2}, login {3}, user {4}", form.checkBoxProxy.Checked,
               form.textBoxProxyUri.Text, form.maskedTextBoxPort.Text, form.checkBoxLogin.Checked, form.textBoxProxyLogin.Text);
         };
         window.Controls.Add(proxy);
         Application.Run(window);
      }
   }
}
