/*
 * Checks HistoryElement by building it with fixed addresses, firing link and mouse events through
 * reflection, and then reading the clipboard, a text box's selection or a marker file to see what
 * the handler did. ProxyFormTests imports Find and Raise statically, which is why they are
 * internal.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono is not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScreenShooter.Tests
{
   public class HistoryElementTests
   {
      /// <summary>
      /// The constructor takes the image address, page address, thumbnail image, multy and
      /// thumbnail address in that order, so Thumb always goes last.
      /// </summary>
      const string Image = "http://127.0.0.1/i/1.png", Page = "http://127.0.0.1/p/1", Thumb = "http://127.0.0.1/t/1.png";

      internal static T Find<T>(Control owner, string name) where T : Control
      {
         // Searches nested controls too. With no match, indexing the empty array throws, which
         // fails the test.
         return (T)owner.Controls.Find(name, true)[0];
      }

      // Raises an event the way a click does, through the control's protected On... method.
      internal static void Raise(Control control, string method, EventArgs e)
      {
         control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
      }

      static void ClickLink(HistoryElement element, string name)
      {
         LinkLabel link = Find<LinkLabel>(element, name);
         // The event carries the label's first link, and Links[0] throws if the label has none.
         Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
      }

      /// <summary>
      /// Each row pairs a link label with its expected clipboard text. The HTML and BB codes wrap
      /// the thumbnail in a link to the image, then add a link to the page after one space.
      /// </summary>
      [Theory]
      [InlineData("linkLabelImgSrc", "<img src=\"" + Image + "\" />")]
      [InlineData("linkLabelImgBb", "[img]" + Image + "[/img]")]
      [InlineData("linkLabelHtml", "<a href=\"" + Image + "\"><img src=\"" + Thumb + "\" /></a> <a href=\"" + Page + "\">" + Page + "</a>")]
      [InlineData("linkLabelBb", "[url=" + Image + "][img]" + Thumb + "[/img][/url] [url]" + Page + "[/url]")]
      public void CopyLinkPutsItsCodeOnTheClipboard(string link, string code)
      {
         // Seeding the clipboard means a handler that copies nothing leaves "before" rather than
         // text from an earlier test.
         Clipboard.SetText("before");
         // A null thumbnail is enough here, since only the copied text is checked.
         ClickLink(new HistoryElement(Image, Page, null, "", Thumb), link);
         Assert.Equal(code, Clipboard.GetText());
      }

      [Fact]
      public void MultyCopiesMultyAndDoesNothingWhenEmpty()
      {
         Clipboard.SetText("before");
         ClickLink(new HistoryElement(Image, Page, null, "", Thumb), "linkLabelMulty");
         // An empty multy must leave the clipboard untouched, so "before" survives the click.
         Assert.Equal("before", Clipboard.GetText());
         ClickLink(new HistoryElement(Image, Page, null, "[url]multy[/url]", Thumb), "linkLabelMulty");
         Assert.Equal("[url]multy[/url]", Clipboard.GetText());
      }

      [Fact]
      public void EntryShowsItsAddressesAndAClickSelectsAllOfABox()
      {
         Bitmap thumbnail = new Bitmap(4, 3);
         HistoryElement element = new HistoryElement(Image, Page, thumbnail, "", Thumb);
         // Assert.Same requires the very Bitmap passed in, not a copy.
         Assert.Same(thumbnail, Find<PictureBox>(element, "pictureBoxImage").Image);
         foreach (string[] box in new[] { new[] { "textBoxImage", Image }, new[] { "textBoxLink", Page } })
         {
            TextBox textBox = Find<TextBox>(element, box[0]);
            Assert.True(textBox.ReadOnly);
            Assert.Equal(box[1], textBox.Text);
            Assert.Equal(0, textBox.SelectionLength);
            // A left click must select the whole box, so SelectionLength goes from 0 to the
            // address length, for example 24 for Image.
            Raise(textBox, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(box[1].Length, textBox.SelectionLength);
         }
      }

      [Fact]
      public void AddressLinksOpenTheirOwnAddress()
      {
         // A fresh folder named by a GUID keeps marker files from earlier runs from satisfying the
         // checks.
         string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
         Directory.CreateDirectory(folder);
         string image = Path.Combine(folder, "image.sh"), page = Path.Combine(folder, "page.sh");
         foreach (string script in new[] { image, page })
         {
            // Each address is a shell script that touches a marker named after itself plus ".ran",
            // so the marker shows which address was opened.
            File.WriteAllText(script, "#!/bin/sh\ntouch \"$0.ran\"\n");
            // The scripts must be executable before a link opens them, and WaitForExit makes sure
            // chmod has finished first.
            Process.Start("chmod", "+x " + script).WaitForExit();
         }
         HistoryElement element = new HistoryElement(image, page, null, "", Thumb);
         ClickLink(element, "linkLabelImg");
         Assert.True(Ran(image));
         // Checked right after the image run, this shows that the image link did not also open the
         // page.
         Assert.False(File.Exists(page + ".ran"));
         ClickLink(element, "linkLabelLink");
         Assert.True(Ran(page));
         Directory.Delete(folder, true);
      }

      static bool Ran(string script)
      {
         // Polls up to 100 times at 100 ms, about ten seconds, because the opened script runs in
         // its own process and may not have written its marker yet.
         for (int i = 0; i < 100 && !File.Exists(script + ".ran"); i++) Thread.Sleep(100);
         return File.Exists(script + ".ran");
      }
   }
}
