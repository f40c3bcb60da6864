using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Brarevia.NetResize.Dialogs;

namespace Brarevia.NetResize
{
	public partial class NetResize : Component, ISupportInitialize, IExtenderProvider
	{
		#region DELEGATE
		public delegate void BeforeControlResizeEventHandler(object sender, BeforeControlResizeEventArgs e);
		public delegate void AfterControlResizeEventHandler(object sender, AfterControlResizeEventArgs e);
		public delegate void BeforeFormResizeEventHandler(object sender, EventArgs e);
		public delegate void AfterFormResizeEventHandler(object sender, EventArgs e);
		public delegate void BeforeFormResizingEventHandler(object sender, EventArgs e);
		public delegate void AfterFormResizingEventHandler(object sender, EventArgs e);
		public delegate void ControlChangeFocusEventHandler(object sender, ControlChangedFocusEventArgs e);
		#endregion

		#region ENUM
		[Description("Enumeration constants of resizing method used by the component")]
		public enum ResizeModeEnum
		{
			[Description("The component use a standard resizing method")]
			rmStandard,
			[Description("The component uses an advanced resizing method more faster than Standard method")]
			rmAdvanced,
			[Description("The component uses an extended resizing method more faster than Advanced method")]
			rmExtended
		}

		[Description("Enumeration constants of excluded control resize")]
		public enum ExcludedResizeEnum
		{
			[Description("The control and its children is not included in the resize process")]
			erAll,
			[Description("The control's children are not included in the resize process")]
			erChildren,
			[Description("The control and its children are included in the resize process")]
			btInclude
		}
		#endregion

		#region STRUCTURE
		private struct ResizeState
		{
			public object Payload;
			public string FontName;
			public int Order;
		}
		#endregion

		#region METHOD PUBLIC
		//METHOD REMOVE LOCAL VALUES AND DEALLOCATE RESOURCES AFTER FORM HANDLE DESTRUCTION
		/// <summary>
		/// Form handle destroyed event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void OnFormHandleDestroyed(object sender, EventArgs e)
		{
			((Form)sender).HandleDestroyed -= OnFormHandleDestroyed;
			handleDestroyed = false;
			if (controlStates != null)
			{
				ResetControlValue(true, true);
				controlStates = null;
			}
			if (fontCache != null)
			{
				foreach (Font font in fontCache.Values)
					font.Dispose();
				fontCache.Clear();
				fontCache = null;
			}
		}

		//METHOD CHANGE CONTROL COMPOSITED STYLE
		/// <summary>
		/// Sets or clears the composited extended window style of a control
		/// </summary>
		/// <param name="control">Control to change</param>
		/// <param name="composited">True to set the composited style, false to clear it</param>
		/// <param name="deferUntilHandleCreated">True to apply the style when the control handle is created</param>
		/// <param name="updateWindow">True to update the window after the change</param>
		/// <returns>True if the style was changed</returns>
		private bool SetCompositedStyle(Control control, bool composited, bool deferUntilHandleCreated, bool updateWindow)
		{
			bool result = false;
			//IF CONTROL HANDLE IS CREATED APPLY THE CHANGE, ELSE SET TO APPLY AFTER HANDLE IS CREATED
			if (control.IsHandleCreated == true)
			{
				IntPtr handle = control.Handle;
				int exStyle = NativeMethods.GetWindowLongPtr(handle, NativeMethods.GWL_EXSTYLE).ToInt32();
				bool isComposited = (exStyle & NativeMethods.WS_EX_COMPOSITED) == NativeMethods.WS_EX_COMPOSITED;
				//IF REQUESTED THEN ENABLE THE WS_EX_COMPOSITED STYLE
				if (composited == true)
				{
					if (isComposited == false)
					{
						exStyle |= NativeMethods.WS_EX_COMPOSITED;
						NativeMethods.SetWindowLong(handle, NativeMethods.GWL_EXSTYLE, exStyle);
						if (updateWindow == true)
							NativeMethods.UpdateWindow(handle);
						result = true;
					}
				}
				//ELSE DISABLE THE WS_EX_COMPOSITED STYLE
				else
				{
					if (isComposited == true)
					{
						exStyle &= ~NativeMethods.WS_EX_COMPOSITED;
						NativeMethods.SetWindowLong(handle, NativeMethods.GWL_EXSTYLE, exStyle);
						if (updateWindow == true)
							NativeMethods.UpdateWindow(handle);
						result = true;
					}
				}
			}
			else
			{
				if (composited == true)
				{
					if (deferUntilHandleCreated == true)
						control.HandleCreated += OnControlHandleCreated;
				}
			}
			return result;
		}

		//METHOD APPLY COMPOSITED STYLE AFTER CONTROL HANDLE CREATION
		/// <summary>
		/// Control handle created event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void OnControlHandleCreated(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			control.HandleCreated -= OnControlHandleCreated;
			SetCompositedStyle(control, true, false, true);
		}

		//METHOD CHECK FOR DATAGRIDVIEW
		/// <summary>
		/// Checks whether any of the resized controls is a DataGridView
		/// </summary>
		internal void CheckDataGridViews()
		{
			hasDataGridView = false;
			foreach (ResizeControlInfo item in controlStates.Values)
				if (item.OriginalControl is DataGridView)
				{
					hasDataGridView = true;
					return;
				}
		}
		#endregion
	}
}
namespace Brarevia.NetResize.Dialogs
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal class AboutBox : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;

		public AboutBox()
		{
			Load += AboutBox_Load;
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		////NOTE: The following procedure is required by the Windows Form Designer
		////It can be modified using the Windows Form Designer.  
		////Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
			PicIco = new global::System.Windows.Forms.PictureBox();
			LabProduct = new global::System.Windows.Forms.Label();
			LabVersion = new global::System.Windows.Forms.Label();
			OkButton = new global::System.Windows.Forms.Button();
			LabMessage = new global::System.Windows.Forms.Label();
			LabMail = new global::System.Windows.Forms.Label();
			LabWeb = new global::System.Windows.Forms.Label();
			((global::System.ComponentModel.ISupportInitialize)PicIco).BeginInit();
			SuspendLayout();
			//
			//PicIco
			//
			PicIco.BackColor = global::System.Drawing.Color.Transparent;
			PicIco.Image = (global::System.Drawing.Image)resources.GetObject("PicIco.Image");
			PicIco.Location = new global::System.Drawing.Point(12, 9);
			PicIco.Name = "PicIco";
			PicIco.Size = new global::System.Drawing.Size(32, 32);
			PicIco.TabIndex = 0;
			PicIco.TabStop = false;
			//
			//LabProduct
			//
			LabProduct.AutoSize = true;
			LabProduct.BackColor = global::System.Drawing.Color.Transparent;
			LabProduct.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			LabProduct.ForeColor = global::System.Drawing.Color.White;
			LabProduct.Location = new global::System.Drawing.Point(53, 9);
			LabProduct.Name = "LabProduct";
			LabProduct.Size = new global::System.Drawing.Size(191, 15);
			LabProduct.TabIndex = 1;
			LabProduct.Text = "SetScroll Web ActiveX Control";
			//
			//LabVersion
			//
			LabVersion.AutoSize = true;
			LabVersion.BackColor = global::System.Drawing.Color.Transparent;
			LabVersion.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			LabVersion.ForeColor = global::System.Drawing.Color.White;
			LabVersion.Location = new global::System.Drawing.Point(53, 88);
			LabVersion.Name = "LabVersion";
			LabVersion.Size = new global::System.Drawing.Size(140, 13);
			LabVersion.TabIndex = 2;
			LabVersion.Text = "Version: 0.0.0.0";
			//
			//OkButton
			//
			OkButton.BackColor = global::System.Drawing.Color.Transparent;
			OkButton.FlatAppearance.BorderColor = global::System.Drawing.Color.White;
			OkButton.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.FromArgb(6, 82, 138);
			OkButton.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.FromArgb(11, 153, 255);
			OkButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			OkButton.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			OkButton.ForeColor = global::System.Drawing.Color.White;
			OkButton.Location = new global::System.Drawing.Point(182, 144);
			OkButton.Name = "ButOK";
			OkButton.Size = new global::System.Drawing.Size(112, 28);
			OkButton.TabIndex = 0;
			OkButton.Text = "OK";
			OkButton.UseVisualStyleBackColor = false;
			//
			//LabMessage
			//
			LabMessage.AutoSize = true;
			LabMessage.BackColor = global::System.Drawing.Color.Transparent;
			LabMessage.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			LabMessage.ForeColor = global::System.Drawing.Color.Yellow;
			LabMessage.Location = new global::System.Drawing.Point(54, 112);
			LabMessage.Name = "LabMessage";
			LabMessage.Size = new global::System.Drawing.Size(206, 13);
			LabMessage.TabIndex = 4;
			LabMessage.Text = "Need a special scroll function? Ask a customization!";
			//
			//LabMail
			//
			LabMail.AutoSize = true;
			LabMail.Cursor = global::System.Windows.Forms.Cursors.Hand;
			LabMail.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Underline);
			LabMail.ForeColor = global::System.Drawing.Color.Cyan;
			LabMail.Location = new global::System.Drawing.Point(54, 64);
			LabMail.Name = "LabMail";
			LabMail.Size = new global::System.Drawing.Size(143, 13);
			LabMail.TabIndex = 9;
			LabMail.Text = "mailto:info@vendor.example";
			//
			//LabWeb
			//
			LabWeb.AutoSize = true;
			LabWeb.BackColor = global::System.Drawing.Color.Transparent;
			LabWeb.Cursor = global::System.Windows.Forms.Cursors.Hand;
			LabWeb.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Underline);
			LabWeb.ForeColor = global::System.Drawing.Color.Cyan;
			LabWeb.Location = new global::System.Drawing.Point(54, 40);
			LabWeb.Name = "LabWeb";
			LabWeb.Size = new global::System.Drawing.Size(164, 13);
			LabWeb.TabIndex = 8;
			LabWeb.Text = "http://www.vendor.example";
			//
			//AboutBox
			//
			AcceptButton = OkButton;
			AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			BackColor = global::System.Drawing.Color.FromArgb(36, 102, 175);
			ClientSize = new global::System.Drawing.Size(308, 183);
			ControlBox = false;
			Controls.Add(LabMail);
			Controls.Add(LabWeb);
			Controls.Add(LabMessage);
			Controls.Add(OkButton);
			Controls.Add(LabVersion);
			Controls.Add(LabProduct);
			Controls.Add(PicIco);
			FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmAbout";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			TopMost = true;
			((global::System.ComponentModel.ISupportInitialize)PicIco).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}

		private global::System.Windows.Forms.PictureBox _PicIco;

		internal virtual global::System.Windows.Forms.PictureBox PicIco
		{
			get
			{
				return _PicIco;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PicIco = value;
			}
		}
		private global::System.Windows.Forms.Label _LabProduct;

		internal virtual global::System.Windows.Forms.Label LabProduct
		{
			get
			{
				return _LabProduct;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_LabProduct = value;
			}
		}
		private global::System.Windows.Forms.Label _LabVersion;

		internal virtual global::System.Windows.Forms.Label LabVersion
		{
			get
			{
				return _LabVersion;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_LabVersion = value;
			}
		}
		private global::System.Windows.Forms.Button _OkButton;

		internal virtual global::System.Windows.Forms.Button OkButton
		{
			get
			{
				return _OkButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = OkButton_Click;
				if (_OkButton != null)
				{
					_OkButton.Click -= eventHandler;
				}

				_OkButton = value;
				if (_OkButton != null)
				{
					_OkButton.Click += eventHandler;
				}
			}
		}
		private global::System.Windows.Forms.Label _LabMessage;

		internal virtual global::System.Windows.Forms.Label LabMessage
		{
			get
			{
				return _LabMessage;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_LabMessage = value;
			}
		}
		private global::System.Windows.Forms.Label _LabMail;

		internal virtual global::System.Windows.Forms.Label LabMail
		{
			get
			{
				return _LabMail;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = LabMail_Click;
				if (_LabMail != null)
				{
					_LabMail.Click -= eventHandler;
				}

				_LabMail = value;
				if (_LabMail != null)
				{
					_LabMail.Click += eventHandler;
				}
			}
		}
		private global::System.Windows.Forms.Label _LabWeb;

		internal virtual global::System.Windows.Forms.Label LabWeb
		{
			get
			{
				return _LabWeb;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = LabWeb_Click;
				if (_LabWeb != null)
				{
					_LabWeb.Click -= eventHandler;
				}

				_LabWeb = value;
				if (_LabWeb != null)
				{
					_LabWeb.Click += eventHandler;
				}
			}
		}

		/// <summary>
		/// OK button click event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void OkButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Form load event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void AboutBox_Load(object sender, EventArgs e)
		{
			LabVersion.Text = "Version: " + GetVersion();
		}

		/// <summary>
		/// Web label click event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void LabWeb_Click(object sender, EventArgs e)
		{
			ShellToSite(@"http://www.vendor.example");
			Close();
		}

		/// <summary>
		/// Mail label click event handler
		/// </summary>
		/// <param name="sender">Object generating the event</param>
		/// <param name="e">Event arguments</param>
		private void LabMail_Click(object sender, EventArgs e)
		{
			ShellToSite(@"mailto:info@vendor.example");
			Close();
		}

		//METHOD SHELL TO SITE
		/// <summary>
		/// Activate the browser and explorse the page
		/// </summary>
		/// <param name="path">Path to explore</param>
		private void ShellToSite(string path)
		{
			Process process = null;
			try
			{
				process = new Process();
				process.StartInfo.FileName = path;
				process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
				process.StartInfo.UseShellExecute = true;
				process.Start();
			}
			catch
			{
			}
			finally
			{
				if (process != null)
				{
					process.Dispose();
					process = null;
				}
			}
		}

		//METHOD GET VERSION
		/// <summary>
		/// Returns the assembly version
		/// </summary>
		/// <returns>The version</returns>
		private string GetVersion()
		{
			string version;
			Assembly assembly = Assembly.GetExecutingAssembly();
			Attribute attribute = null;
			try
			{
				version = "0.0.0.0";
				object[] atts = assembly.GetCustomAttributes(false);
				for (int index = 0; index < atts.Length; index++)
				{
					attribute = (Attribute)atts[index];
					if (attribute is AssemblyFileVersionAttribute)
					{
						version = ((AssemblyFileVersionAttribute)attribute).Version;
						break;
					}
				}
			}
			catch
			{
				version = "0.0.0.0";
			}
			finally
			{
				if (attribute != null)
					attribute = null;
			}
			return version;
		}
	}
}
