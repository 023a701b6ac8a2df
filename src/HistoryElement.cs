/*
 * A user control that shows one uploaded image: its thumbnail, its image address, its page
 * address, and a row of links. The top two links open the addresses with the shell. The row of
 * links along the bottom copies text to the clipboard. Four of them pass the addresses to the
 * Links helpers, and one copies the stored multy string unchanged. The constructor fills every
 * field and text box once, and the handlers then read the read-only text boxes.
 */
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace ScreenShooter
{
   public class HistoryElement : UserControl
   {
      #region Автоматически созданные элементы
      private System.ComponentModel.IContainer components;
      private TextBox textBoxImage;
      private TextBox textBoxLink;
      private LinkLabel linkLabelImg;
      private LinkLabel linkLabelLink;
      #endregion
      #region Самодельные внутренние элементы
      public PictureBox pictureBoxImage;
      private LinkLabel linkLabelBb;
      private LinkLabel linkLabelImgSrc;
      private LinkLabel linkLabelImgBb;
      private LinkLabel linkLabelHtml;
      private ToolTip toolTipHelp;
      private LinkLabel linkLabelMulty;
      /// <summary>
      /// Set once in the constructor; thumbAddr feeds both preview builders, and multy is copied as
      /// given.
      /// </summary>
      public string multy;
      public string thumbAddr;
      public string page;
      public string image;
      public CheckBox checkBoxSelect;
      #endregion

      protected override void Dispose(bool disposing)
      {
         // The components container owns toolTipHelp, so disposing it releases the tooltip.
         if (disposing && components != null) components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.textBoxImage = new System.Windows.Forms.TextBox();
         this.textBoxLink = new System.Windows.Forms.TextBox();
         this.linkLabelImg = new System.Windows.Forms.LinkLabel();
         this.linkLabelLink = new System.Windows.Forms.LinkLabel();
         this.pictureBoxImage = new System.Windows.Forms.PictureBox();
         this.linkLabelBb = new System.Windows.Forms.LinkLabel();
         this.linkLabelImgSrc = new System.Windows.Forms.LinkLabel();
         this.linkLabelImgBb = new System.Windows.Forms.LinkLabel();
         this.linkLabelHtml = new System.Windows.Forms.LinkLabel();
         this.toolTipHelp = new System.Windows.Forms.ToolTip(this.components);
         this.linkLabelMulty = new System.Windows.Forms.LinkLabel();
         this.checkBoxSelect = new System.Windows.Forms.CheckBox();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
         this.SuspendLayout();
         // 
         // textBoxImage
         // 
         this.textBoxImage.Location = new System.Drawing.Point(156, 19);
         this.textBoxImage.Name = "textBoxImage";
         this.textBoxImage.ReadOnly = true;
         this.textBoxImage.Size = new System.Drawing.Size(161, 20);
         this.textBoxImage.TabIndex = 1;
         this.textBoxImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TextBoxImageMouseClick);
         // 
         // textBoxLink
         // 
         this.textBoxLink.Location = new System.Drawing.Point(156, 58);
         this.textBoxLink.Name = "textBoxLink";
         this.textBoxLink.ReadOnly = true;
         this.textBoxLink.Size = new System.Drawing.Size(161, 20);
         this.textBoxLink.TabIndex = 4;
         this.textBoxLink.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TextBoxLinkMouseClick);
         // 
         // linkLabelImg
         // 
         this.linkLabelImg.AutoSize = true;
         this.linkLabelImg.Location = new System.Drawing.Point(153, 3);
         this.linkLabelImg.Name = "linkLabelImg";
         this.linkLabelImg.Size = new System.Drawing.Size(58, 13);
         this.linkLabelImg.TabIndex = 10;
         this.linkLabelImg.TabStop = true;
         this.linkLabelImg.Text = "Картинка:";
         this.toolTipHelp.SetToolTip(this.linkLabelImg, "Перейти на картинку");
         this.linkLabelImg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelImgLinkClicked);
         // 
         // linkLabelLink
         // 
         this.linkLabelLink.AutoSize = true;
         this.linkLabelLink.Location = new System.Drawing.Point(153, 42);
         this.linkLabelLink.Name = "linkLabelLink";
         this.linkLabelLink.Size = new System.Drawing.Size(49, 13);
         this.linkLabelLink.TabIndex = 11;
         this.linkLabelLink.TabStop = true;
         this.linkLabelLink.Text = "Ссылка:";
         this.toolTipHelp.SetToolTip(this.linkLabelLink, "Перейти на страницу картинки");
         this.linkLabelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelLinkLinkClicked);
         // 
         // pictureBoxImage
         // 
         this.pictureBoxImage.Location = new System.Drawing.Point(3, 3);
         this.pictureBoxImage.Name = "pictureBoxImage";
         this.pictureBoxImage.Size = new System.Drawing.Size(144, 108);
         this.pictureBoxImage.TabIndex = 0;
         this.pictureBoxImage.TabStop = false;
         // 
         // linkLabelBb
         // 
         this.linkLabelBb.AutoSize = true;
         this.linkLabelBb.Location = new System.Drawing.Point(260, 88);
         this.linkLabelBb.Name = "linkLabelBb";
         this.linkLabelBb.Size = new System.Drawing.Size(21, 13);
         this.linkLabelBb.TabIndex = 12;
         this.linkLabelBb.TabStop = true;
         this.linkLabelBb.Text = "BB";
         this.toolTipHelp.SetToolTip(this.linkLabelBb, "Скопировать в буфер обмена код BB превью");
         this.linkLabelBb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelBbLinkClicked);
         // 
         // linkLabelImgSrc
         // 
         this.linkLabelImgSrc.AutoSize = true;
         this.linkLabelImgSrc.Location = new System.Drawing.Point(154, 88);
         this.linkLabelImgSrc.Name = "linkLabelImgSrc";
         this.linkLabelImgSrc.Size = new System.Drawing.Size(35, 13);
         this.linkLabelImgSrc.TabIndex = 13;
         this.linkLabelImgSrc.TabStop = true;
         this.linkLabelImgSrc.Text = "<img>";
         this.toolTipHelp.SetToolTip(this.linkLabelImgSrc, "Скопировать в буфер обмена картинку с тегом <img>");
         this.linkLabelImgSrc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelImgSrcLinkClicked);
         // 
         // linkLabelImgBb
         // 
         this.linkLabelImgBb.AutoSize = true;
         this.linkLabelImgBb.Location = new System.Drawing.Point(189, 88);
         this.linkLabelImgBb.Name = "linkLabelImgBb";
         this.linkLabelImgBb.Size = new System.Drawing.Size(29, 13);
         this.linkLabelImgBb.TabIndex = 14;
         this.linkLabelImgBb.TabStop = true;
         this.linkLabelImgBb.Text = "[img]";
         this.toolTipHelp.SetToolTip(this.linkLabelImgBb, "Скопировать в буфер обмена картинку с тегом [IMG]");
         this.linkLabelImgBb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelImgBbLinkClicked);
         // 
         // linkLabelHtml
         // 
         this.linkLabelHtml.AutoSize = true;
         this.linkLabelHtml.Location = new System.Drawing.Point(221, 88);
         this.linkLabelHtml.Name = "linkLabelHtml";
         this.linkLabelHtml.Size = new System.Drawing.Size(37, 13);
         this.linkLabelHtml.TabIndex = 15;
         this.linkLabelHtml.TabStop = true;
         this.linkLabelHtml.Text = "HTML";
         this.toolTipHelp.SetToolTip(this.linkLabelHtml, "Скопировать в буфер обмена код HTML превью");
         this.linkLabelHtml.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelHtmlLinkClicked);
         // 
         // linkLabelMulty
         // 
         this.linkLabelMulty.AutoSize = true;
         this.linkLabelMulty.Location = new System.Drawing.Point(287, 88);
         this.linkLabelMulty.Name = "linkLabelMulty";
         this.linkLabelMulty.Size = new System.Drawing.Size(32, 13);
         this.linkLabelMulty.TabIndex = 16;
         this.linkLabelMulty.TabStop = true;
         this.linkLabelMulty.Text = "Multy";
         this.linkLabelMulty.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelMultyLinkClicked);
         // 
         // checkBoxSelect
         // 
         this.checkBoxSelect.AutoSize = true;
         this.checkBoxSelect.Location = new System.Drawing.Point(303, 3);
         this.checkBoxSelect.Name = "checkBoxSelect";
         this.checkBoxSelect.Size = new System.Drawing.Size(16, 15);
         this.checkBoxSelect.TabIndex = 17;
         this.checkBoxSelect.UseVisualStyleBackColor = true;
         // 
         // HistoryElement
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.SystemColors.ControlDark;
         this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.Controls.Add(this.checkBoxSelect);
         this.Controls.Add(this.linkLabelMulty);
         this.Controls.Add(this.linkLabelHtml);
         this.Controls.Add(this.linkLabelImgBb);
         this.Controls.Add(this.linkLabelImgSrc);
         this.Controls.Add(this.linkLabelBb);
         this.Controls.Add(this.linkLabelLink);
         this.Controls.Add(this.linkLabelImg);
         this.Controls.Add(this.textBoxLink);
         this.Controls.Add(this.textBoxImage);
         this.Controls.Add(this.pictureBoxImage);
         this.Name = "HistoryElement";
         this.Size = new System.Drawing.Size(328, 116);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #region Самодельные методы и конструктор
      #region Конструктор
      public HistoryElement(string imageAddress, string pageAddress, Image thumbnail, string multy, string thumbAddr)
      {
         // InitializeComponent must run first, because the lines below assign to text boxes it
         // creates.
         InitializeComponent();
         this.multy = multy;
         this.thumbAddr = thumbAddr;
         // The public image and page fields get the same strings as the text boxes, so the two
         // copies agree.
         this.image = this.textBoxImage.Text = imageAddress;
         this.page = this.textBoxLink.Text = pageAddress;
         pictureBoxImage.Image = thumbnail;
      }
      #endregion
      #region EventHandlers
      private void LinkLabelImgLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // Process.Start hands the text to the shell's default handler, which for a URL is usually
         // the browser.
         Process.Start(textBoxImage.Text);
      }

      private void LinkLabelLinkLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         Process.Start(textBoxLink.Text);
      }

      private void TextBoxLinkMouseClick(object sender, MouseEventArgs e)
      {
         // A click selects the whole read-only address so it can be copied in one step.
         textBoxLink.SelectAll();
      }

      private void TextBoxImageMouseClick(object sender, MouseEventArgs e)
      {
         textBoxImage.SelectAll();
      }

      private void LinkLabelImgSrcLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // An empty catch swallows clipboard failures, such as the clipboard being held by another
         // process; the user sees no message.
         try
         {
            Clipboard.SetText(Links.HtmlImage(textBoxImage.Text));
         }
         catch { }
      }

      private void LinkLabelImgBbLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            Clipboard.SetText(Links.BbImage(textBoxImage.Text));
         }
         catch { }
      }

      private void LinkLabelHtmlLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            // The preview needs the image, the page and the thumbnail address, in that order.
            Clipboard.SetText(Links.HtmlPreview(textBoxImage.Text, textBoxLink.Text, thumbAddr));
         }
         catch { }
      }

      private void LinkLabelBbLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            Clipboard.SetText(Links.BbPreview(textBoxImage.Text, textBoxLink.Text, thumbAddr));
         }
         catch { }
      }

      private void LinkLabelMultyLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            // If multy is null, SetText throws and the catch swallows it, so nothing is copied.
            Clipboard.SetText(multy);
         }
         catch { }
      }
      #endregion
      #endregion
   }
}
