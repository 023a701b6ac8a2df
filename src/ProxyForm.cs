/*
 * A dialog for editing HTTP proxy settings. Its public controls are read by the caller, since Save
 * only closes the form. Two check boxes decide which fields are enabled. The check button builds a
 * proxy from the address and port and requests a fixed site through it. It shows the result in
 * labelProxy.
 */
using System;
using System.Windows.Forms;

namespace ScreenShooter
{
	public class ProxyForm : Form
	{
		#region Автоматически созданные элементы
		private System.ComponentModel.Container components = null;
		private Label label1;
		private Label label2;
		public TextBox textBoxProxyPass;
		public CheckBox checkBoxProxy;
		public TextBox textBoxProxyLogin;
		private Label label3;
		private Label label4;
		public TextBox textBoxProxyUri;
		private Label labelProxy;
		public MaskedTextBox maskedTextBoxPort;
		private Button buttonProxyCheck;
		private GroupBox groupBox1;
		public CheckBox checkBoxLogin;
		private Button buttonOk;
		#endregion
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.textBoxProxyPass = new System.Windows.Forms.TextBox();
			this.checkBoxProxy = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxProxyLogin = new System.Windows.Forms.TextBox();
			this.textBoxProxyUri = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.labelProxy = new System.Windows.Forms.Label();
			this.maskedTextBoxPort = new System.Windows.Forms.MaskedTextBox();
			this.buttonProxyCheck = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxLogin = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxProxyPass
			// 
			this.textBoxProxyPass.Location = new System.Drawing.Point(105, 164);
			this.textBoxProxyPass.Name = "textBoxProxyPass";
			this.textBoxProxyPass.PasswordChar = '*';
			this.textBoxProxyPass.Size = new System.Drawing.Size(155, 20);
			this.textBoxProxyPass.TabIndex = 40;
			// 
			// checkBoxProxy
			// 
			this.checkBoxProxy.AutoSize = true;
			this.checkBoxProxy.Location = new System.Drawing.Point(15, 27);
			this.checkBoxProxy.Name = "checkBoxProxy";
			this.checkBoxProxy.Size = new System.Drawing.Size(171, 17);
			this.checkBoxProxy.TabIndex = 30;
			this.checkBoxProxy.Text = "Использовать HTTP прокси";
			this.checkBoxProxy.UseVisualStyleBackColor = true;
			this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.checkBoxProxy_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 167);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 13);
			this.label1.TabIndex = 39;
			this.label1.Text = "Прокси-пароль:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 13);
			this.label2.TabIndex = 31;
			this.label2.Text = "Адрес:";
			// 
			// textBoxProxyLogin
			// 
			this.textBoxProxyLogin.Location = new System.Drawing.Point(105, 134);
			this.textBoxProxyLogin.Name = "textBoxProxyLogin";
			this.textBoxProxyLogin.Size = new System.Drawing.Size(155, 20);
			this.textBoxProxyLogin.TabIndex = 38;
			// 
			// textBoxProxyUri
			// 
			this.textBoxProxyUri.Location = new System.Drawing.Point(59, 50);
			this.textBoxProxyUri.Name = "textBoxProxyUri";
			this.textBoxProxyUri.Size = new System.Drawing.Size(138, 20);
			this.textBoxProxyUri.TabIndex = 32;
			this.textBoxProxyUri.Text = "http://";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 137);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 13);
			this.label3.TabIndex = 37;
			this.label3.Text = "Прокси-логин:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(214, 53);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 33;
			this.label4.Text = "Порт:";
			// 
			// labelProxy
			// 
			this.labelProxy.AutoSize = true;
			this.labelProxy.Location = new System.Drawing.Point(159, 208);
			this.labelProxy.Name = "labelProxy";
			this.labelProxy.Size = new System.Drawing.Size(16, 13);
			this.labelProxy.TabIndex = 36;
			this.labelProxy.Text = "...";
			// 
			// maskedTextBoxPort
			// 
			this.maskedTextBoxPort.Location = new System.Drawing.Point(255, 50);
			this.maskedTextBoxPort.Mask = "00000";
			this.maskedTextBoxPort.Name = "maskedTextBoxPort";
			this.maskedTextBoxPort.Size = new System.Drawing.Size(39, 20);
			this.maskedTextBoxPort.TabIndex = 34;
			this.maskedTextBoxPort.Text = "8080";
			this.maskedTextBoxPort.ValidatingType = typeof(int);
			// 
			// buttonProxyCheck
			// 
			this.buttonProxyCheck.Location = new System.Drawing.Point(15, 203);
			this.buttonProxyCheck.Name = "buttonProxyCheck";
			this.buttonProxyCheck.Size = new System.Drawing.Size(116, 23);
			this.buttonProxyCheck.TabIndex = 35;
			this.buttonProxyCheck.Text = "Проверить прокси";
			this.buttonProxyCheck.UseVisualStyleBackColor = true;
			this.buttonProxyCheck.Click += new System.EventHandler(this.buttonProxyCheck_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxLogin);
			this.groupBox1.Controls.Add(this.textBoxProxyPass);
			this.groupBox1.Controls.Add(this.checkBoxProxy);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBoxProxyLogin);
			this.groupBox1.Controls.Add(this.textBoxProxyUri);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.labelProxy);
			this.groupBox1.Controls.Add(this.maskedTextBoxPort);
			this.groupBox1.Controls.Add(this.buttonProxyCheck);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(311, 242);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Прокси";
			// 
			// checkBoxLogin
			// 
			this.checkBoxLogin.AutoSize = true;
			this.checkBoxLogin.Location = new System.Drawing.Point(15, 111);
			this.checkBoxLogin.Name = "checkBoxLogin";
			this.checkBoxLogin.Size = new System.Drawing.Size(162, 17);
			this.checkBoxLogin.TabIndex = 41;
			this.checkBoxLogin.Text = "Требуются логин и пароль";
			this.checkBoxLogin.UseVisualStyleBackColor = true;
			this.checkBoxLogin.CheckedChanged += new System.EventHandler(this.checkBoxLogin_CheckedChanged);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(231, 270);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(92, 23);
			this.buttonOk.TabIndex = 19;
			this.buttonOk.Text = "Сохранить";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// ProxyForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(339, 304);
			this.ControlBox = false;
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyForm";
			this.ShowInTaskbar = false;
			this.ShowIcon = false;
			this.Text = "Настройки Прокси";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#region Самодельные методы и конструктор
		#region Конструктор
		public ProxyForm()
		{
			InitializeComponent();
		}
		#endregion
		
		private void checkBoxProxy_CheckedChanged(object sender, EventArgs e)
		{
			// Every proxy field follows checkBoxProxy. The login boxes change only when the proxy
			// is turned off or login is required, so turning the proxy on with login unchecked
			// leaves them disabled.
			checkBoxLogin.Enabled = textBoxProxyUri.Enabled = maskedTextBoxPort.Enabled = buttonProxyCheck.Enabled = checkBoxProxy.Checked;
			if (!checkBoxProxy.Checked || checkBoxLogin.Checked) textBoxProxyLogin.Enabled = textBoxProxyPass.Enabled = checkBoxProxy.Checked;
		}
		
		private void buttonOk_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		private void buttonProxyCheck_Click(object sender, EventArgs e)
		{
			// The request runs on the UI thread, so the form freezes for up to the 6000 ms
			// timeout.
			buttonProxyCheck.Enabled = false;
			try
			{
				System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.ipicture.ru/");
				webRequest.Timeout = 6000;
				webRequest.Proxy = CreateProxy();
				// Any failure, including a timeout or an error status, goes to the catch.
				webRequest.GetResponse().Close();
				webRequest.Abort();
				buttonProxyCheck.Enabled = true;
				labelProxy.Text = "прокси работает";
			}
			catch (Exception ex)
			{
				// An error status still carries a response, which holds its connection until closed.
				(ex as System.Net.WebException)?.Response?.Close();
				buttonProxyCheck.Enabled = true;
				labelProxy.Text = "прокси не работает";
			}
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// CheckedChanged fires only on a change, so the initial state is synced here.
			textBoxProxyPass.Enabled = textBoxProxyLogin.Enabled = checkBoxLogin.Checked;
		}
		
		private System.Net.IWebProxy CreateProxy()
		{
			string proxyString = textBoxProxyUri.Text + ":" + maskedTextBoxPort.Text;
			System.Net.WebProxy proxy = new System.Net.WebProxy(proxyString);
			// Credentials are attached only when checkBoxLogin is checked; filled boxes are
			// otherwise ignored.
			if (checkBoxLogin.Checked) proxy.Credentials = new System.Net.NetworkCredential(textBoxProxyLogin.Text, textBoxProxyPass.Text);
			return proxy;
		}
		
		private void checkBoxLogin_CheckedChanged(object sender, EventArgs e)
		{
			textBoxProxyLogin.Enabled = textBoxProxyPass.Enabled = checkBoxLogin.Checked;
		}
		#endregion
	}
}
