/*
 * A settings dialog that edits fields on the owning Form1 in place and rewrites options.txt after
 * every change, so nothing waits for OK. The constructor builds the controls, then LoadOptions and
 * LoadGroups copy the parent's values into them. Each control's change or Validated handler writes
 * its value back to the parent and calls SaveOptions, which rewrites the whole file from the
 * parent's fields. The group editor covers every entry of the parent's group list except the last
 * two, and new groups go in just before those two. Alert groups are kept as indices into that
 * list, so adding or removing a group shifts them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace WindowsFormsApplication1
{
    public class Options : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private ComboBox comboBox_alertMode;
        private TextBox textBox_alertTime;
        private Label label2;
        private CheckedListBox checkedListBox_alertGroups;
        private Label label1;
        private CheckBox checkBox_alertActive;
        private Label label3;
        private TextBox textBox_alertPeriod;
        private Label label4;
        private Button button_ok;
        private ColorDialog colorDialog1;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private TextBox textBox1;
        private Button button_groupColor;
        private Label label7;
        private TextBox textBox_groupKeywords;
        private TextBox textBox_groupName;
        private Label label5;
        private Button button_groupsDelete;
        private Button button_groupsAdd;
        private ListBox listBox_groupsList;
        private GroupBox groupBox3;
        private Label label8;
        private CheckBox checkDetect;
        private TextBox textDetect1;
        private TextBox textDetect2;
        private Label label10;
        private Label label9;
        private TextBox textDetect4;
        private TextBox textDetect3;
        private Label label6;
        private Label label11;
        private TextBox textIdleTime;
        private Label label12;
        private Label label16;
        private Label label13;
        private TextBox textDetect8;
        private TextBox textDetect7;
        private Label label14;
        private TextBox textDetect6;
        private TextBox textDetect5;
        private Label label15;
        private Label label17;
        private RichTextBox richTextBox1;

        /// <summary>
        /// The Form1 whose public fields are both the source and the target of every setting; edits
        /// reach it at once, not when the dialog closes.
        /// </summary>
        Form1 m_parent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults set here, such as the A to D alert items, the "3" and "100" texts and the blank
        /// detect boxes, are all replaced by LoadOptions right after this runs in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_alertPeriod = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_alertActive = new System.Windows.Forms.CheckBox();
            this.comboBox_alertMode = new System.Windows.Forms.ComboBox();
            this.textBox_alertTime = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkedListBox_alertGroups = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button_groupsDelete = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button_groupColor = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_groupKeywords = new System.Windows.Forms.TextBox();
            this.textBox_groupName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button_groupsAdd = new System.Windows.Forms.Button();
            this.listBox_groupsList = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textDetect8 = new System.Windows.Forms.TextBox();
            this.textDetect7 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textDetect6 = new System.Windows.Forms.TextBox();
            this.textDetect5 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textIdleTime = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textDetect4 = new System.Windows.Forms.TextBox();
            this.textDetect3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textDetect2 = new System.Windows.Forms.TextBox();
            this.textDetect1 = new System.Windows.Forms.TextBox();
            this.checkDetect = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBox_alertPeriod);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.checkBox_alertActive);
            this.groupBox1.Controls.Add(this.comboBox_alertMode);
            this.groupBox1.Controls.Add(this.textBox_alertTime);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkedListBox_alertGroups);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(496, 117);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alert";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(90, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "min";
            // 
            // textBox_alertPeriod
            // 
            this.textBox_alertPeriod.Location = new System.Drawing.Point(59, 36);
            this.textBox_alertPeriod.Name = "textBox_alertPeriod";
            this.textBox_alertPeriod.Size = new System.Drawing.Size(29, 20);
            this.textBox_alertPeriod.TabIndex = 10;
            this.textBox_alertPeriod.Text = "3";
            this.textBox_alertPeriod.TextChanged += new System.EventHandler(this.textBox_alertPeriod_TextChanged);
            this.textBox_alertPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_alertPeriod_Validating);
            this.textBox_alertPeriod.Validated += new System.EventHandler(this.textBox_alertPeriod_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Alert every";
            // 
            // checkBox_alertActive
            // 
            this.checkBox_alertActive.AutoSize = true;
            this.checkBox_alertActive.Location = new System.Drawing.Point(9, 18);
            this.checkBox_alertActive.Name = "checkBox_alertActive";
            this.checkBox_alertActive.Size = new System.Drawing.Size(79, 17);
            this.checkBox_alertActive.TabIndex = 8;
            this.checkBox_alertActive.Text = "Active alert";
            this.checkBox_alertActive.UseVisualStyleBackColor = true;
            this.checkBox_alertActive.CheckedChanged += new System.EventHandler(this.checkBox_alertActive_CheckedChanged);
            // 
            // comboBox_alertMode
            // 
            this.comboBox_alertMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_alertMode.Items.AddRange(new object[] {
            "hour(s)",
            "% of total utilisation time"});
            this.comboBox_alertMode.Location = new System.Drawing.Point(312, 55);
            this.comboBox_alertMode.Name = "comboBox_alertMode";
            this.comboBox_alertMode.Size = new System.Drawing.Size(171, 21);
            this.comboBox_alertMode.TabIndex = 7;
            this.comboBox_alertMode.SelectedIndexChanged += new System.EventHandler(this.comboBox_alertMode_SelectedIndexChanged);
            // 
            // textBox_alertTime
            // 
            this.textBox_alertTime.Location = new System.Drawing.Point(275, 56);
            this.textBox_alertTime.Name = "textBox_alertTime";
            this.textBox_alertTime.Size = new System.Drawing.Size(29, 20);
            this.textBox_alertTime.TabIndex = 6;
            this.textBox_alertTime.Text = "100";
            this.textBox_alertTime.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_alertTime_Validating);
            this.textBox_alertTime.Validated += new System.EventHandler(this.textBox_alertTime_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(208, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "is more than";
            // 
            // checkedListBox_alertGroups
            // 
            this.checkedListBox_alertGroups.BackColor = System.Drawing.SystemColors.Window;
            this.checkedListBox_alertGroups.CheckOnClick = true;
            this.checkedListBox_alertGroups.FormattingEnabled = true;
            this.checkedListBox_alertGroups.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D"});
            this.checkedListBox_alertGroups.Location = new System.Drawing.Point(119, 59);
            this.checkedListBox_alertGroups.Name = "checkedListBox_alertGroups";
            this.checkedListBox_alertGroups.ScrollAlwaysVisible = true;
            this.checkedListBox_alertGroups.Size = new System.Drawing.Size(83, 49);
            this.checkedListBox_alertGroups.TabIndex = 4;
            this.checkedListBox_alertGroups.SelectedIndexChanged += new System.EventHandler(this.checkedListBox_alertGroups_SelectedIndexChanged);
            // The space bar toggles a check without changing the selection.
            this.checkedListBox_alertGroups.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkedListBox_alertGroups_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Alert if total duration of";
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_ok.Location = new System.Drawing.Point(216, 431);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(107, 30);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_groupsDelete);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.button_groupsAdd);
            this.groupBox2.Controls.Add(this.listBox_groupsList);
            this.groupBox2.Location = new System.Drawing.Point(12, 251);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(496, 167);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Groups";
            // 
            // button_groupsDelete
            // 
            this.button_groupsDelete.Location = new System.Drawing.Point(10, 137);
            this.button_groupsDelete.Name = "button_groupsDelete";
            this.button_groupsDelete.Size = new System.Drawing.Size(120, 21);
            this.button_groupsDelete.TabIndex = 47;
            this.button_groupsDelete.Text = "Remove group";
            this.button_groupsDelete.UseVisualStyleBackColor = true;
            this.button_groupsDelete.Click += new System.EventHandler(this.button_groupsDelete_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBox1);
            this.groupBox4.Controls.Add(this.button_groupColor);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.textBox_groupKeywords);
            this.groupBox4.Controls.Add(this.textBox_groupName);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Location = new System.Drawing.Point(140, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(344, 146);
            this.groupBox4.TabIndex = 33;
            this.groupBox4.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(9, 65);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 49);
            this.textBox1.TabIndex = 38;
            this.textBox1.Text = "Keywords (separated by a space character)";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button_groupColor
            // 
            this.button_groupColor.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.button_groupColor.Location = new System.Drawing.Point(110, 36);
            this.button_groupColor.Name = "button_groupColor";
            this.button_groupColor.Size = new System.Drawing.Size(100, 20);
            this.button_groupColor.TabIndex = 37;
            this.button_groupColor.UseVisualStyleBackColor = false;
            this.button_groupColor.Click += new System.EventHandler(this.button_groupColor_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "Group name :";
            // 
            // textBox_groupKeywords
            // 
            this.textBox_groupKeywords.Location = new System.Drawing.Point(110, 62);
            this.textBox_groupKeywords.Multiline = true;
            this.textBox_groupKeywords.Name = "textBox_groupKeywords";
            this.textBox_groupKeywords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_groupKeywords.Size = new System.Drawing.Size(220, 72);
            this.textBox_groupKeywords.TabIndex = 35;
            this.textBox_groupKeywords.Validated += new System.EventHandler(this.textBox_groupKeywords_Validated);
            // 
            // textBox_groupName
            // 
            this.textBox_groupName.Location = new System.Drawing.Point(110, 12);
            this.textBox_groupName.Name = "textBox_groupName";
            this.textBox_groupName.Size = new System.Drawing.Size(100, 20);
            this.textBox_groupName.TabIndex = 34;
            this.textBox_groupName.Validated += new System.EventHandler(this.textBox_groupName_Validated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Color :";
            // 
            // button_groupsAdd
            // 
            this.button_groupsAdd.Location = new System.Drawing.Point(10, 108);
            this.button_groupsAdd.Name = "button_groupsAdd";
            this.button_groupsAdd.Size = new System.Drawing.Size(121, 22);
            this.button_groupsAdd.TabIndex = 46;
            this.button_groupsAdd.Text = "Add a group";
            this.button_groupsAdd.UseVisualStyleBackColor = true;
            this.button_groupsAdd.Click += new System.EventHandler(this.button_groupsAdd_Click);
            // 
            // listBox_groupsList
            // 
            this.listBox_groupsList.FormattingEnabled = true;
            this.listBox_groupsList.Location = new System.Drawing.Point(11, 19);
            this.listBox_groupsList.Name = "listBox_groupsList";
            this.listBox_groupsList.Size = new System.Drawing.Size(118, 82);
            this.listBox_groupsList.TabIndex = 45;
            this.listBox_groupsList.SelectedIndexChanged += new System.EventHandler(this.listBox_groupsList_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.textDetect8);
            this.groupBox3.Controls.Add(this.textDetect7);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.textDetect6);
            this.groupBox3.Controls.Add(this.textDetect5);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.textIdleTime);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.textDetect4);
            this.groupBox3.Controls.Add(this.textDetect3);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textDetect2);
            this.groupBox3.Controls.Add(this.textDetect1);
            this.groupBox3.Controls.Add(this.checkDetect);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(12, 142);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(496, 98);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Detection";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(291, 44);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(13, 13);
            this.label17.TabIndex = 29;
            this.label17.Text = "h";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(116, 44);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(69, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "and between";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(323, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(23, 13);
            this.label13.TabIndex = 27;
            this.label13.Text = "min";
            // 
            // textDetect8
            // 
            this.textDetect8.Location = new System.Drawing.Point(302, 41);
            this.textDetect8.Name = "textDetect8";
            this.textDetect8.Size = new System.Drawing.Size(23, 20);
            this.textDetect8.TabIndex = 26;
            this.textDetect8.Text = "3";
            this.textDetect8.Validated += new System.EventHandler(this.textDetect8_Validated);
            // 
            // textDetect7
            // 
            this.textDetect7.Location = new System.Drawing.Point(271, 41);
            this.textDetect7.Name = "textDetect7";
            this.textDetect7.Size = new System.Drawing.Size(22, 20);
            this.textDetect7.TabIndex = 25;
            this.textDetect7.Text = "3";
            this.textDetect7.Validated += new System.EventHandler(this.textDetect7_Validated);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(206, 44);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(13, 13);
            this.label14.TabIndex = 24;
            this.label14.Text = "h";
            // 
            // textDetect6
            // 
            this.textDetect6.Location = new System.Drawing.Point(217, 41);
            this.textDetect6.Name = "textDetect6";
            this.textDetect6.Size = new System.Drawing.Size(23, 20);
            this.textDetect6.TabIndex = 23;
            this.textDetect6.Text = "3";
            this.textDetect6.Validated += new System.EventHandler(this.textDetect6_Validated);
            // 
            // textDetect5
            // 
            this.textDetect5.Location = new System.Drawing.Point(186, 41);
            this.textDetect5.Name = "textDetect5";
            this.textDetect5.Size = new System.Drawing.Size(22, 20);
            this.textDetect5.TabIndex = 22;
            this.textDetect5.Text = "3";
            this.textDetect5.Validated += new System.EventHandler(this.textDetect5_Validated);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(238, 44);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(44, 13);
            this.label15.TabIndex = 21;
            this.label15.Text = "min and";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(220, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(12, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "s";
            // 
            // textIdleTime
            // 
            this.textIdleTime.Location = new System.Drawing.Point(188, 71);
            this.textIdleTime.Name = "textIdleTime";
            this.textIdleTime.Size = new System.Drawing.Size(29, 20);
            this.textIdleTime.TabIndex = 19;
            this.textIdleTime.Text = "3";
            this.textIdleTime.Validated += new System.EventHandler(this.textIdleTime_Validated);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(180, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Waiting time before switching to Idle:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(323, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "min";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(291, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "h";
            // 
            // textDetect4
            // 
            this.textDetect4.Location = new System.Drawing.Point(302, 19);
            this.textDetect4.Name = "textDetect4";
            this.textDetect4.Size = new System.Drawing.Size(23, 20);
            this.textDetect4.TabIndex = 15;
            this.textDetect4.Text = "3";
            this.textDetect4.Validated += new System.EventHandler(this.textDetect4_Validated);
            // 
            // textDetect3
            // 
            this.textDetect3.Location = new System.Drawing.Point(271, 19);
            this.textDetect3.Name = "textDetect3";
            this.textDetect3.Size = new System.Drawing.Size(22, 20);
            this.textDetect3.TabIndex = 14;
            this.textDetect3.Text = "3";
            this.textDetect3.Validated += new System.EventHandler(this.textDetect3_Validated);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(206, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "h";
            // 
            // textDetect2
            // 
            this.textDetect2.Location = new System.Drawing.Point(217, 19);
            this.textDetect2.Name = "textDetect2";
            this.textDetect2.Size = new System.Drawing.Size(23, 20);
            this.textDetect2.TabIndex = 12;
            this.textDetect2.Text = "3";
            this.textDetect2.Validated += new System.EventHandler(this.textDetect2_Validated);
            // 
            // textDetect1
            // 
            this.textDetect1.Location = new System.Drawing.Point(186, 19);
            this.textDetect1.Name = "textDetect1";
            this.textDetect1.Size = new System.Drawing.Size(22, 20);
            this.textDetect1.TabIndex = 11;
            this.textDetect1.Text = "3";
            this.textDetect1.Validated += new System.EventHandler(this.textDetect1_Validated);
            // 
            // checkDetect
            // 
            this.checkDetect.AutoSize = true;
            this.checkDetect.Location = new System.Drawing.Point(11, 21);
            this.checkDetect.Name = "checkDetect";
            this.checkDetect.Size = new System.Drawing.Size(178, 17);
            this.checkDetect.TabIndex = 9;
            this.checkDetect.Text = "Activate detection only between";
            this.checkDetect.UseVisualStyleBackColor = true;
            this.checkDetect.CheckedChanged += new System.EventHandler(this.checkDetect_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(238, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 5;
            this.label8.Text = "min and";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(614, 80);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(331, 468);
            this.richTextBox1.TabIndex = 25;
            this.richTextBox1.Text = "";
            // 
            // Options
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 593);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Options";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        public Options(Form1 parent)
        {
            m_parent = parent;
            // Controls must exist before LoadOptions fills them; setting the checkboxes and the
            // combo index there can raise their change handlers, which call SaveOptions, so
            // opening the dialog may rewrite options.txt with unchanged values.
            InitializeComponent();
            LoadOptions();
            LoadGroups();
        }
        void LoadOptions()
        {
            checkBox_alertActive.Checked = m_parent.m_alertOn;
            textBox_alertPeriod.Text = "" + m_parent.m_alertPeriod;
            checkedListBox_alertGroups.Items.Clear();
            // Unlike the group editor list, this list gets every group, so its item positions
            // match indices into m_groups.
            foreach (Form1.Group group in m_parent.m_groups)
                checkedListBox_alertGroups.Items.Add(group.m_name);

            // Indices past the end of the list are skipped instead of throwing.
            for (int i = 0; i < m_parent.m_alertGroups.Count; i++)
                if (m_parent.m_alertGroups[i] < checkedListBox_alertGroups.Items.Count)
                        checkedListBox_alertGroups.SetItemChecked(m_parent.m_alertGroups[i], true);
            textBox_alertTime.Text = "" + m_parent.m_alertTime;
            // The combo holds two items, so m_alertMode must be -1, 0 or 1 or this assignment
            // throws ArgumentOutOfRangeException.
            comboBox_alertMode.SelectedIndex = m_parent.m_alertMode;

            textIdleTime.Text = "" + m_parent.m_idleTime;

            // Boxes are blanked first so that a time stored as -1 shows as empty rather than
            // keeping earlier text.
            TextBox[] boxes = { textDetect1, textDetect2, textDetect3, textDetect4, textDetect5, textDetect6, textDetect7, textDetect8 };
            foreach (TextBox t in boxes)
                t.Text = "";
            checkDetect.Checked = m_parent.m_detect;
                if (m_parent.m_detectStart >= 0)
                {
                    // Times are minutes since midnight split into hours and minutes: 570 shows as
                    // "9" and "30".
                    textDetect1.Text = "" + (m_parent.m_detectStart / 60);
                    textDetect2.Text = "" + (m_parent.m_detectStart % 60);
                }
                if (m_parent.m_detectEnd >= 0)
                {
                    textDetect3.Text = "" + (m_parent.m_detectEnd / 60);
                    textDetect4.Text = "" + (m_parent.m_detectEnd % 60);
                }
                if (m_parent.m_detectStart2 >= 0)
                {
                    textDetect5.Text = "" + (m_parent.m_detectStart2 / 60);
                    textDetect6.Text = "" + (m_parent.m_detectStart2 % 60);
                }
                if (m_parent.m_detectEnd2 >= 0)
                {
                    textDetect7.Text = "" + (m_parent.m_detectEnd2 / 60);
                    textDetect8.Text = "" + (m_parent.m_detectEnd2 % 60);
                }
        }
        /// <summary>
        /// With an out-of-range index, such as the default -1, nothing is selected. Setting
        /// SelectedIndex can also raise SelectedIndexChanged, which loads the same details; the
        /// explicit call below covers the case where the event does not fire.
        /// </summary>
        void LoadGroups(int groupSelectedIndex = -1)
        {
            listBox_groupsList.Items.Clear();
            for (int i = 0; i < m_parent.m_groups.Count - 2; i++)
                listBox_groupsList.Items.Add(m_parent.m_groups[i].m_name);
            if (groupSelectedIndex >= 0 && groupSelectedIndex < m_parent.m_groups.Count - 2)
                listBox_groupsList.SelectedIndex = groupSelectedIndex;
            else
                listBox_groupsList.SelectedIndex = -1;
            LoadGroupDetails(listBox_groupsList.SelectedIndex);
        }
        void LoadGroupDetails(int i)
        {
            // On -1 or out of range the detail fields are left as they were, not cleared.
            if (i < 0 || i >= m_parent.m_groups.Count - 2)
                return;
            Form1.Group group = m_parent.m_groups[i];
            // Colors are stored as 0xRRGGBB in a uint, as packed by button_groupColor_Click.
            colorDialog1.Color = Helper.GetColorFromUInt(group.m_color);
            button_groupColor.BackColor = colorDialog1.Color;
            textBox_groupName.Text = group.m_name;
            textBox_groupKeywords.Text = "";
            // Keywords are joined with a trailing space each: ["foo","bar"] becomes "foo bar ".
            foreach (string s in group.m_filters)
                textBox_groupKeywords.Text += s + " ";
        }

        /// <summary>
        /// Overwrites options.txt in the current working directory with one "alert" line (on flag,
        /// period, time, mode, then each alert index followed by a space), one "detect" line (flag,
        /// four times in minutes or -1, idle seconds), then one "group" line per editable group
        /// (name, color in decimal, keywords). For example, "alert True 3 100 0 0 2 ". The last two
        /// groups are not written.
        /// </summary>
        void SaveOptions()
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter("options.txt");
                sw.Write("alert " + m_parent.m_alertOn + " " + m_parent.m_alertPeriod + " " + m_parent.m_alertTime + " " + m_parent.m_alertMode + " ");
                foreach(int i in m_parent.m_alertGroups)
                    sw.Write(i + " ");
                sw.Write(Environment.NewLine + "detect " + m_parent.m_detect + " " + m_parent.m_detectStart + " " + m_parent.m_detectEnd + " " + m_parent.m_detectStart2 + " " + m_parent.m_detectEnd2 + " " + m_parent.m_idleTime);
                for (int i = 0; i < m_parent.m_groups.Count - 2; i++)
                {
                    Form1.Group group = m_parent.m_groups[i];
                    sw.Write(Environment.NewLine + "group " + group.m_name + " " + group.m_color);
                    foreach (string s in group.m_filters)
                        sw.Write(" " + s);
                }
            }
            finally
            {
                // The writer is closed even when a write throws; the exception still reaches the
                // calling handler.
                if (sw != null)
                    sw.Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // All changes were already applied and saved as they were made, so closing has nothing
            // left to commit.
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// A non-numeric entry is cleared rather than cancelled, so focus can still leave; the
        /// Validated handler then fails to parse the blank, leaving the parent's previous period in
        /// place while the box shows empty.
        /// </summary>
        private void textBox_alertPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float value = 0;
            if (textBox_alertPeriod.Text != "" && !float.TryParse(textBox_alertPeriod.Text, out value))
                textBox_alertPeriod.Text = "";
        }
        private void textBox_alertTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float value = 0;
            if (textBox_alertTime.Text != "" && !float.TryParse(textBox_alertTime.Text, out value))
                textBox_alertTime.Text = "";
        }

        private void listBox_groupsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadGroupDetails(listBox_groupsList.SelectedIndex);
        }

        private void button_groupsAdd_Click(object sender, EventArgs e)
        {
            // The new group gets the name "nouveau", color 0xffff00 and no keywords.
            Form1.Group group = new Form1.Group();
            group.m_name = "nouveau";
            group.m_color = 0xffff00;
            // Inserting at Count - 2 puts the group after the editable ones and before the final
            // two; with 5 groups, index is 3, and alert indices 3 and 4 become 4 and 5.
            int index = m_parent.m_groups.Count - 2;
            m_parent.m_groups.Insert(index, group);
            // Alert indices of the groups that moved move with them.
            for (int i = 0; i < m_parent.m_alertGroups.Count; i++)
                if (m_parent.m_alertGroups[i] >= index)
                    m_parent.m_alertGroups[i]++;
            // LoadOptions rebuilds the alert list so it shows the new group, and LoadGroups(index)
            // selects it for editing.
            LoadOptions();
            LoadGroups(index);
            SaveOptions();
        }

        private void button_groupsDelete_Click(object sender, EventArgs e)
        {
            // With nothing selected, no group is removed but the lists are still reloaded and the
            // file saved.
            int i = listBox_groupsList.SelectedIndex;
            if (i >= 0 && i < m_parent.m_groups.Count - 2)
            {
                m_parent.m_groups.RemoveAt(i);
                // The removed group's alert goes, and the alert indices of the groups after it
                // move down with them.
                m_parent.m_alertGroups.Remove(i);
                for (int j = 0; j < m_parent.m_alertGroups.Count; j++)
                    if (m_parent.m_alertGroups[j] > i)
                        m_parent.m_alertGroups[j]--;
            }
            LoadOptions();
            // Selects the first group afterwards; if no editable group remains, selection falls to
            // -1.
            LoadGroups(0);
            SaveOptions();
        }

        private void button_groupColor_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked; on Cancel the color stays at the one
            // LoadGroupDetails set from the selected group, so the same color is stored again.
            colorDialog1.ShowDialog();
            Color c = colorDialog1.Color;
            button_groupColor.BackColor = c;
            int i = listBox_groupsList.SelectedIndex;
            if (i >= 0 && i < m_parent.m_groups.Count - 2)
                m_parent.m_groups[i].m_color = ((uint)c.R << 16) + ((uint)c.G << 8) + c.B;
            LoadGroups(i);
            SaveOptions();
        }

        private void textBox_groupName_Validated(object sender, EventArgs e)
        {
            int i = listBox_groupsList.SelectedIndex;
            if ( i >= 0 && i < m_parent.m_groups.Count - 2)
                // Fields in options.txt are separated by spaces, so a name keeps none.
                m_parent.m_groups[i].m_name = textBox_groupName.Text.Replace(' ', '_');
            // LoadOptions refreshes the alert list so it shows the new name; "My group" is stored
            // as "My_group".
            LoadOptions();
            LoadGroups(i);
            SaveOptions();
        }

        private void textBox_groupKeywords_Validated(object sender, EventArgs e)
        {
            int i = listBox_groupsList.SelectedIndex;
            if ( i >= 0 && i < m_parent.m_groups.Count - 2)
            {
                // Splitting on single spaces leaves empty entries for runs of spaces: "a  b "
                // gives ["a","","b",""], and the next line trims that to ["a","b"].
                m_parent.m_groups[i].m_filters = new List<string>(textBox_groupKeywords.Text.Split(' '));
                m_parent.m_groups[i].m_filters.RemoveAll(x => x.Trim(' ') == "");
            }
            LoadGroups(i);
            SaveOptions();
        }

        private void checkBox_alertActive_CheckedChanged(object sender, EventArgs e)
        {
            m_parent.m_alertOn = checkBox_alertActive.Checked;
            SaveOptions();
        }

        private void textBox_alertPeriod_Validated(object sender, EventArgs e)
        {
            float val = 0;
            // If parsing fails, the previous period is kept and the file is still rewritten.
            if (float.TryParse(textBox_alertPeriod.Text, out val))
                m_parent.m_alertPeriod = val;
            SaveOptions();
        }

        private void textBox_alertTime_Validated(object sender, EventArgs e)
        {
            float val = 0;
            if (float.TryParse(textBox_alertTime.Text, out val))
                m_parent.m_alertTime = val;
            SaveOptions();
        }

        private void comboBox_alertMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is "hour(s)" and 1 is "% of total utilisation time", matching the combo's
            // item order.
            m_parent.m_alertMode = comboBox_alertMode.SelectedIndex;
            SaveOptions();
        }

        private void checkedListBox_alertGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The whole list is rebuilt from the check states, so each checked position is stored
            // once, in ascending order.
            m_parent.m_alertGroups.Clear();
            for (int i = 0; i < checkedListBox_alertGroups.Items.Count; i++)
                if (checkedListBox_alertGroups.GetItemChecked(i))
                    m_parent.m_alertGroups.Add(i);
            SaveOptions();
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void Options_Load(object sender, EventArgs e)
        {

        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        private void checkDetect_CheckedChanged(object sender, EventArgs e)
        {
            // Only the flag is stored here; the time ranges are stored by SaveDetectTimes when a
            // box is validated.
            m_parent.m_detect = checkDetect.Checked;
            SaveOptions();
        }

        private void textDetect1_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect2_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect3_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect4_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        /// <summary>
        /// Reads all eight boxes as four hour/minute pairs and stores each as minutes since
        /// midnight: "9" and "30" give 570. A negative entry blanks that box and returns before any
        /// range is stored. Hours and minutes have no upper bound, so "25" and "90" give 1590.
        /// </summary>
        private void SaveDetectTimes()
        {
            int[] values = { -1, -1, -1, -1, -1, -1, -1, -1 };
            TextBox[] boxes = { textDetect1, textDetect2, textDetect3, textDetect4, textDetect5, textDetect6, textDetect7, textDetect8 };
            for (int i = 0; i < boxes.Length; i++)
            {
                // A failed parse yields 0, so blank or non-numeric boxes count as zero (a range
                // whose two boxes are blank is stored as -1 below); only a typed negative number
                // reaches the check below.
                int.TryParse(boxes[i].Text, out values[i]);
                if (values[i] < 0)
                {
                    boxes[i].Text = "";
                    return;
                }
            }
            // A range is -1 only when both of its boxes are blank; "9" with blank minutes gives
            // 540.
            m_parent.m_detectStart = boxes[0].Text + boxes[1].Text == "" ? -1 : values[0] * 60 + values[1];
            m_parent.m_detectEnd = boxes[2].Text + boxes[3].Text == "" ? -1 : values[2] * 60 + values[3];
            m_parent.m_detectStart2 = boxes[4].Text + boxes[5].Text == "" ? -1 : values[4] * 60 + values[5];
            m_parent.m_detectEnd2 = boxes[6].Text + boxes[7].Text == "" ? -1 : values[6] * 60 + values[7];
            SaveOptions();
        }
        private void textIdleTime_TextChanged(object sender, EventArgs e)
        {
        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void textDetect5_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect6_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect7_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textDetect8_Validated(object sender, EventArgs e)
        {
            SaveDetectTimes();
        }

        private void textBox_alertPeriod_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Idle time is whole seconds; text that does not parse as an integer, such as "2.5", keeps
        /// the previous value, and the file is still rewritten.
        /// </summary>
        private void textIdleTime_Validated(object sender, EventArgs e)
        {
            int val = 0;
            if (int.TryParse(textIdleTime.Text, out val))
                m_parent.m_idleTime = val;
            SaveOptions();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
