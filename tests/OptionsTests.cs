/*
 * Drives the Options dialog through reflection, setting its private controls and calling its
 * private handlers, then checks the Form1 fields it edits and the options.txt it writes. Focus
 * never moves, so Validated handlers are called by hand. The file is expected to hold the alert
 * line, then the detect line, then one line per editable group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    // Each test runs in a fresh temporary current directory, where Options writes options.txt.
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Initialised before the constructor body runs, so it keeps the directory from before the
        /// switch for Dispose to restore.
        /// </summary>
        string m_oldDirectory = Environment.CurrentDirectory;

        public OptionsTests()
        {
            // A random temp folder for each test means Form1 finds no options.txt unless the test
            // writes one.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_oldDirectory;
        }

        static T Get<T>(Options options, string field)
        {
            // Reads a private Options field by control name; a misspelled name makes GetField
            // return null and the test throw.
            return (T)typeof(Options).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
        }

        static void Call(Options options, string handler, EventArgs e = null)
        {
            // Passes a null sender, so only handlers that ignore it can be driven this way; e
            // defaults to EventArgs.Empty.
            typeof(Options).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { null, e ?? EventArgs.Empty });
        }

        static string[] Lines()
        {
            return File.ReadAllLines("options.txt");
        }

        static Form1.Group NewGroup(string name)
        {
            Form1.Group group = new Form1.Group();
            group.m_name = name;
            return group;
        }

        [Fact]
        public void OpeningShowsTheSettingsOfForm1()
        {
            Form1 form = new Form1();
            form.m_alertPeriod = 5;
            form.m_alertTime = 50;
            // Index 0 keeps work before the Idle and Other groups the constructor appended, so
            // alert indices 0 and 2 mean work and Other.
            form.m_groups.Insert(0, NewGroup("work"));
            form.m_alertGroups.Add(0);
            form.m_alertGroups.Add(2);
            form.m_detectStart = 570;
            Options options = new Options(form);

            Assert.Equal("5", Get<TextBox>(options, "textBox_alertPeriod").Text);
            Assert.Equal("50", Get<TextBox>(options, "textBox_alertTime").Text);
            Assert.Equal(new object[] { "work" }, Get<ListBox>(options, "listBox_groupsList").Items.Cast<object>());
            CheckedListBox alertGroups = Get<CheckedListBox>(options, "checkedListBox_alertGroups");
            Assert.Equal(new object[] { "work", "Idle", "Other" }, alertGroups.Items.Cast<object>());
            Assert.Equal(new[] { 0, 2 }, alertGroups.CheckedIndices.Cast<int>());
            // 570 minutes shows as 9 hours and 30 minutes; the unset end, -1, leaves both boxes
            // empty.
            Assert.Equal("9", Get<TextBox>(options, "textDetect1").Text);
            Assert.Equal("30", Get<TextBox>(options, "textDetect2").Text);
            Assert.Equal("", Get<TextBox>(options, "textDetect3").Text);
            Assert.Equal("", Get<TextBox>(options, "textDetect4").Text);
        }

        [Fact]
        public void SettingsAreReadBackFromTheFile()
        {
            // The trailing space after the indices matches Form1's loop, which skips the empty
            // last field, so indices 0 and 2 (work, Idle) load.
            string text = "alert True 5 20 1 0 2 " + Environment.NewLine
                + "detect True 570 1020 -1 -1 60" + Environment.NewLine
                + "group work 255 mail chat" + Environment.NewLine
                + "group games 65280 steam";
            File.WriteAllText("options.txt", text);
            Options options = new Options(new Form1());

            Assert.True(Get<CheckBox>(options, "checkBox_alertActive").Checked);
            Assert.Equal("5", Get<TextBox>(options, "textBox_alertPeriod").Text);
            Assert.Equal("20", Get<TextBox>(options, "textBox_alertTime").Text);
            Assert.Equal(1, Get<ComboBox>(options, "comboBox_alertMode").SelectedIndex);
            CheckedListBox alertGroups = Get<CheckedListBox>(options, "checkedListBox_alertGroups");
            Assert.Equal(new object[] { "work", "games", "Idle", "Other" }, alertGroups.Items.Cast<object>());
            Assert.Equal(new[] { 0, 2 }, alertGroups.CheckedIndices.Cast<int>());
            Assert.True(Get<CheckBox>(options, "checkDetect").Checked);
            // 1020 minutes is 17 hours; the unset second start stays empty.
            Assert.Equal("17", Get<TextBox>(options, "textDetect3").Text);
            Assert.Equal("", Get<TextBox>(options, "textDetect5").Text);
            Assert.Equal("60", Get<TextBox>(options, "textIdleTime").Text);
            Get<ListBox>(options, "listBox_groupsList").SelectedIndex = 0;
            // Keywords show each followed by a space; 255 as 0xRRGGBB is pure blue.
            Assert.Equal("mail chat ", Get<TextBox>(options, "textBox_groupKeywords").Text);
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), Get<Button>(options, "button_groupColor").BackColor.ToArgb());
            Assert.Equal(text, File.ReadAllText("options.txt"));
        }

        [Fact]
        public void AlertSettingsReachForm1AndTheFile()
        {
            Form1 form = new Form1();
            Options options = new Options(form);

            Get<CheckBox>(options, "checkBox_alertActive").Checked = true;
            Get<TextBox>(options, "textBox_alertPeriod").Text = "5";
            // The check box and combo box save on their own, with no handler call.
            Call(options, "textBox_alertPeriod_Validated");
            Get<TextBox>(options, "textBox_alertTime").Text = "20";
            Call(options, "textBox_alertTime_Validated");
            Get<ComboBox>(options, "comboBox_alertMode").SelectedIndex = 1;
            Get<CheckedListBox>(options, "checkedListBox_alertGroups").SetItemChecked(1, true);
            Call(options, "checkedListBox_alertGroups_SelectedIndexChanged");

            Assert.True(form.m_alertOn);
            Assert.Equal(5, form.m_alertPeriod);
            Assert.Equal(20, form.m_alertTime);
            Assert.Equal(1, form.m_alertMode);
            Assert.Equal(new List<int> { 1 }, form.m_alertGroups);
            // On, period, time, mode, then each alert index with a space after it, hence the
            // trailing space.
            Assert.Equal("alert True 5 20 1 1 ", Lines()[0]);

            // A check toggled with the space bar is saved when the key is released.
            CheckedListBox alertGroups = Get<CheckedListBox>(options, "checkedListBox_alertGroups");
            alertGroups.SetItemChecked(0, true);
            // OnKeyUp is protected on Control, so reflection raises the key-up event here.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(alertGroups, new object[] { new KeyEventArgs(Keys.Space) });
            Assert.Equal(new List<int> { 0, 1 }, form.m_alertGroups);

            TextBox period = Get<TextBox>(options, "textBox_alertPeriod");
            period.Text = "abc";
            // Unparsable text is expected to be cleared in Validating, leaving the earlier 5 in
            // place after Validated.
            Call(options, "textBox_alertPeriod_Validating", new System.ComponentModel.CancelEventArgs());
            Call(options, "textBox_alertPeriod_Validated");
            Assert.Equal("", period.Text);
            Assert.Equal(5, form.m_alertPeriod);
        }

        [Fact]
        public void DetectionTimesBecomeMinutesSinceMidnight()
        {
            Form1 form = new Form1();
            Options options = new Options(form);

            Get<CheckBox>(options, "checkDetect").Checked = true;
            Get<TextBox>(options, "textDetect1").Text = "9";
            Get<TextBox>(options, "textDetect2").Text = "30";
            Get<TextBox>(options, "textDetect3").Text = "17";
            // One handler saves both times: 9:30 gives 9 * 60 + 30 = 570, and 17 with empty
            // minutes gives 1020.
            Call(options, "textDetect3_Validated");
            Get<TextBox>(options, "textIdleTime").Text = "60";
            Call(options, "textIdleTime_Validated");

            Assert.True(form.m_detect);
            Assert.Equal(570, form.m_detectStart);
            Assert.Equal(1020, form.m_detectEnd);
            Assert.Equal(60, form.m_idleTime);
            Assert.Equal("detect True 570 1020 -1 -1 60", Lines()[1]);

            Get<TextBox>(options, "textDetect1").Text = "10";
            TextBox start2 = Get<TextBox>(options, "textDetect5");
            start2.Text = "-1";
            // The -1 is rejected and nothing is saved, so the unvalidated 10 in textDetect1 leaves
            // m_detectStart at 570.
            Call(options, "textDetect5_Validated");
            Assert.Equal("", start2.Text);
            Assert.Equal(570, form.m_detectStart);
        }

        [Fact]
        public void GroupsAreAddedRenamedGivenKeywordsAndRemoved()
        {
            Form1 form = new Form1();
            Options options = new Options(form);
            ListBox list = Get<ListBox>(options, "listBox_groupsList");

            // A new group is named nouveau with color 0xffff00, yellow, written as 16776960, and
            // sits before Idle and Other.
            Call(options, "button_groupsAdd_Click");
            Assert.Equal("nouveau", form.m_groups[0].m_name);
            Assert.Equal(0xffff00u, form.m_groups[0].m_color);
            Assert.Equal("Idle", form.m_groups[1].m_name);
            Assert.Equal("Other", form.m_groups[2].m_name);
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), Get<Button>(options, "button_groupColor").BackColor.ToArgb());
            Assert.Equal("group nouveau 16776960", Lines()[2]);

            // Alerts follow their groups when a group is added before them.
            CheckedListBox alertGroups = Get<CheckedListBox>(options, "checkedListBox_alertGroups");
            // Index 2 is Other here; the next add pushes it to 3, and the stored index and the
            // check must follow.
            alertGroups.SetItemChecked(2, true);
            Call(options, "checkedListBox_alertGroups_SelectedIndexChanged");
            Call(options, "button_groupsAdd_Click");
            Assert.Equal(new List<int> { 3 }, form.m_alertGroups);
            Assert.Equal(new object[] { "nouveau", "nouveau", "Idle", "Other" }, alertGroups.Items.Cast<object>());
            Assert.Equal(new[] { 3 }, alertGroups.CheckedIndices.Cast<int>());
            // The new group goes after the existing ones and becomes the one being edited.
            Assert.Equal(1, list.SelectedIndex);
            // A space would split the name in the file.
            Get<TextBox>(options, "textBox_groupName").Text = "my work";
            Call(options, "textBox_groupName_Validated");
            Get<TextBox>(options, "textBox_groupKeywords").Text = "a  b ";
            // Splitting drops the empty pieces left by the double and trailing spaces.
            Call(options, "textBox_groupKeywords_Validated");
            Assert.Equal("my_work", form.m_groups[1].m_name);
            Assert.Equal(new List<string> { "a", "b" }, form.m_groups[1].m_filters);
            // The edited group stays selected.
            Assert.Equal(1, list.SelectedIndex);
            // Index 3 is the second group line, after alert, detect and the first group.
            Assert.Equal("group my_work 16776960 a b", Lines()[3]);

            // Removing a group drops its alert and moves the later ones down.
            alertGroups.SetItemChecked(0, true);
            // Alerts now cover 0, 1 and 3; deleting group 0 drops 0 and shifts 1 to 0 and 3 to 2.
            alertGroups.SetItemChecked(1, true);
            Call(options, "checkedListBox_alertGroups_SelectedIndexChanged");
            list.SelectedIndex = 0;
            Call(options, "button_groupsDelete_Click");
            Assert.Equal(new object[] { "my_work" }, list.Items.Cast<object>());
            Assert.Equal(3, form.m_groups.Count);
            Assert.Equal(new List<int> { 0, 2 }, form.m_alertGroups);
            Assert.Equal(new[] { 0, 2 }, alertGroups.CheckedIndices.Cast<int>());
            // The untouched alert fields keep their defaults: off, 3, 100, mode 0.
            Assert.Equal("alert False 3 100 0 0 2 ", Lines()[0]);
            // Only the remaining editable group is written; Idle and Other never are.
            Assert.Equal(new[] { "group my_work 16776960 a b" }, Lines().Skip(2));
        }
    }
}
