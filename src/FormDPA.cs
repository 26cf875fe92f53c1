/*
 * Shows agreement text in a read-only box and lets the user assign that agreement to a label
 * through the server. The caller fills the text, agreement id and label id through the three
 * setters before the user clicks the button. A click asks for Yes/No confirmation, then AssignDpa
 * posts through RestPost and shows a success, server-failure or fallback message. The form closes
 * after any answered post.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Outlook;
using System.Web.Script.Serialization;

namespace OutlookAddIn2
{
	 public class FormDpa : System.Windows.Forms.Form
	{

		#region RestPost FormDpa

		/// <summary>
		/// Static, so it takes the ids as arguments and gets the outcome only through the ref
		/// parameters that RestPost.AssignDpa fills.
		/// </summary>
		private static void AssignDpa(int idLabel, int idDpa)
		{


			string postErrorText = string.Empty;
			RestPost restPost = new RestPost();

			PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
			PostFAILURERoot failureResponse = new PostFAILURERoot();
			// Both response objects exist before the call, so the null-conditional checks below
			// only catch ones the call set to null.
			restPost.AssignDpa(idLabel, idDpa, ref successResponse, ref failureResponse, ref postErrorText);

			// Success is a non-null RESULT_SUCCESS; RestPost.AssignDpa sets it only on success.
			if (successResponse?.RESULT_SUCCESS != null)
			{
				MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_DPA_SIGNED_SUCCESSFULLY, LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
			}
			else
			{
				// When neither response carries a result, a generic error is shown with code 0 and
				// no detail text.
				if (failureResponse?.RESULT_FAILURE != null)
					DetailedMessageBox.ShowMessage(failureResponse.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.FORM_DPA_ASSIGN_DPA, failureResponse.ERROR_CODE, postErrorText);
				else
					DetailedMessageBox.ShowMessage(LocalizationTools.MESSAGE_BOX_BODY_TEXT_ERROR_RESPONSE_SUCCESS_AND_FAIL_IS_NULL, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.FORM_DPA_ASSIGN_DPA, 0, "");
			}

		}

		#endregion
		/// <summary>
		/// Both ids stay 0 until SetDpaId and SetLabelId are called.
		/// </summary>
		int _dpaId;
		int _labelId;

		public void SetDpaText(string text)
		{
			this.richTextBoxDPA.Text = text;
		}

		public void SetDpaId(int id)
		{
			this._dpaId = id;
		}

		public void SetLabelId(int id)
		{
			this._labelId = id;
		}

		private void ButtonDPAAssign_Click(object sender, EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_ASSIGN_DPA,
				LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			if (dialogResult == DialogResult.No)
				 return;
			 // Runs only on Yes; Close follows whatever the outcome, so a failed assignment also
			 // closes the form.
			 AssignDpa(_labelId, _dpaId);
			Close();
		}

		private void FormDPA_Load(object sender, EventArgs e)
		{
			this.buttonDPAAssign.Text = LocalizationTools.BUTTON_DPAASSIGN_CAPTION;
			// Replaces the caption hard-coded in InitializeComponent with the localized one.
			this.Text = LocalizationTools.FORM_DPA_CAPTION; 
		}

		public FormDpa()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates panelDebug and hides it by default.
			this.panelDebug.Visible = LogIn.Debug;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.panelM = new System.Windows.Forms.Panel();
			this.richTextBoxDPA = new System.Windows.Forms.RichTextBox();
			this.panelB = new System.Windows.Forms.Panel();
			this.buttonDPAAssign = new System.Windows.Forms.Button();
			this.panelDebug = new System.Windows.Forms.Panel();
			this.richTextBoxDebug = new System.Windows.Forms.RichTextBox();
			this.flowLayoutPanel.SuspendLayout();
			this.panelM.SuspendLayout();
			this.panelB.SuspendLayout();
			this.panelDebug.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.AutoSize = true;
			this.flowLayoutPanel.Controls.Add(this.panelM);
			this.flowLayoutPanel.Controls.Add(this.panelB);
			this.flowLayoutPanel.Controls.Add(this.panelDebug);
			this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel.MaximumSize = new System.Drawing.Size(850, 746);
			this.flowLayoutPanel.MinimumSize = new System.Drawing.Size(850, 456);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(850, 734);
			this.flowLayoutPanel.TabIndex = 4;
			// 
			// panelM
			// 
			this.panelM.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelM.BackColor = System.Drawing.SystemColors.Control;
			this.panelM.Controls.Add(this.richTextBoxDPA);
			this.panelM.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelM.Location = new System.Drawing.Point(0, 0);
			this.panelM.Margin = new System.Windows.Forms.Padding(0);
			this.panelM.MaximumSize = new System.Drawing.Size(850, 400);
			this.panelM.MinimumSize = new System.Drawing.Size(850, 400);
			this.panelM.Name = "panelM";
			this.panelM.Padding = new System.Windows.Forms.Padding(7);
			this.panelM.Size = new System.Drawing.Size(850, 400);
			this.panelM.TabIndex = 3;
			// 
			// richTextBoxDPA
			// 
			this.richTextBoxDPA.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxDPA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxDPA.Location = new System.Drawing.Point(7, 7);
			this.richTextBoxDPA.Margin = new System.Windows.Forms.Padding(15);
			this.richTextBoxDPA.Name = "richTextBoxDPA";
			this.richTextBoxDPA.ReadOnly = true;
			this.richTextBoxDPA.Size = new System.Drawing.Size(836, 386);
			this.richTextBoxDPA.TabIndex = 2;
			this.richTextBoxDPA.Text = "";
			// 
			// panelB
			// 
			this.panelB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelB.BackColor = System.Drawing.SystemColors.Control;
			this.panelB.Controls.Add(this.buttonDPAAssign);
			this.panelB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelB.Location = new System.Drawing.Point(0, 400);
			this.panelB.Margin = new System.Windows.Forms.Padding(0);
			this.panelB.MaximumSize = new System.Drawing.Size(850, 56);
			this.panelB.MinimumSize = new System.Drawing.Size(850, 56);
			this.panelB.Name = "panelB";
			this.panelB.Padding = new System.Windows.Forms.Padding(7);
			this.panelB.Size = new System.Drawing.Size(850, 56);
			this.panelB.TabIndex = 7;
			// 
			// buttonDPAAssign
			// 
			this.buttonDPAAssign.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.buttonDPAAssign.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonDPAAssign.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonDPAAssign.ForeColor = System.Drawing.Color.Black;
			this.buttonDPAAssign.Location = new System.Drawing.Point(7, 7);
			this.buttonDPAAssign.Margin = new System.Windows.Forms.Padding(0);
			this.buttonDPAAssign.Name = "buttonDPAAssign";
			this.buttonDPAAssign.Size = new System.Drawing.Size(836, 42);
			this.buttonDPAAssign.TabIndex = 23;
			this.buttonDPAAssign.Text = "Подписать соглашение на обработку персональных данных";
			this.buttonDPAAssign.UseVisualStyleBackColor = true;
			this.buttonDPAAssign.Click += new System.EventHandler(this.ButtonDPAAssign_Click);
			// 
			// panelDebug
			// 
			this.panelDebug.BackColor = System.Drawing.SystemColors.Control;
			this.panelDebug.Controls.Add(this.richTextBoxDebug);
			this.panelDebug.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDebug.Location = new System.Drawing.Point(0, 456);
			this.panelDebug.Margin = new System.Windows.Forms.Padding(0);
			this.panelDebug.MaximumSize = new System.Drawing.Size(850, 234);
			this.panelDebug.MinimumSize = new System.Drawing.Size(850, 234);
			this.panelDebug.Name = "panelDebug";
			this.panelDebug.Size = new System.Drawing.Size(850, 234);
			this.panelDebug.TabIndex = 8;
			this.panelDebug.Visible = false;
			// 
			// richTextBoxDebug
			// 
			this.richTextBoxDebug.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.richTextBoxDebug.Location = new System.Drawing.Point(144, 20);
			this.richTextBoxDebug.Margin = new System.Windows.Forms.Padding(0);
			this.richTextBoxDebug.Name = "richTextBoxDebug";
			this.richTextBoxDebug.ReadOnly = true;
			this.richTextBoxDebug.Size = new System.Drawing.Size(556, 95);
			this.richTextBoxDebug.TabIndex = 1;
			this.richTextBoxDebug.Text = "";
			// 
			// FormDpa
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(850, 734);
			this.Controls.Add(this.flowLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(850, 47);
			this.Name = "FormDpa";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.FormDPA_Load);
			this.flowLayoutPanel.ResumeLayout(false);
			this.panelM.ResumeLayout(false);
			this.panelB.ResumeLayout(false);
			this.panelDebug.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.Panel panelM;
		private System.Windows.Forms.Panel panelB;
		private System.Windows.Forms.Panel panelDebug;
		private System.Windows.Forms.RichTextBox richTextBoxDebug;
		private System.Windows.Forms.RichTextBox richTextBoxDPA;
		private System.Windows.Forms.Button buttonDPAAssign;
	}
}
