using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // The program's main form: it holds the settings that the Options dialog reads and writes.
    public class Form1 : Form
    {
        public class Group
        {
            public string m_name;
            // 0xRRGGBB
            public uint m_color;
            public List<string> m_filters = new List<string>();
        }

        public bool m_alertOn;
        // minutes
        public float m_alertPeriod = 3;
        public float m_alertTime = 100;
        // 0: hour(s), 1: % of total utilisation time
        public int m_alertMode;
        // indices into m_groups
        public List<int> m_alertGroups = new List<int>();
        // The last two groups, Idle and Other, are listed for alerts but never edited or saved.
        public List<Group> m_groups = new List<Group>();
        // seconds
        public int m_idleTime = 3;
        public bool m_detect;
        // minutes since midnight, -1 when not set
        public int m_detectStart = -1;
        public int m_detectEnd = -1;
        public int m_detectStart2 = -1;
        public int m_detectEnd2 = -1;

        public Form1()
        {
            // Reads back options.txt from the current directory, in the format of Options.SaveOptions.
            if (File.Exists("options.txt"))
            {
                foreach (string line in File.ReadAllLines("options.txt"))
                {
                    string[] s = line.Split(' ');
                    if (s[0] == "alert")
                    {
                        m_alertOn = bool.Parse(s[1]);
                        m_alertPeriod = float.Parse(s[2]);
                        m_alertTime = float.Parse(s[3]);
                        m_alertMode = int.Parse(s[4]);
                        // Each index is followed by a space, so the last field is empty.
                        for (int i = 5; i < s.Length - 1; i++)
                            m_alertGroups.Add(int.Parse(s[i]));
                    }
                    else if (s[0] == "detect")
                    {
                        m_detect = bool.Parse(s[1]);
                        m_detectStart = int.Parse(s[2]);
                        m_detectEnd = int.Parse(s[3]);
                        m_detectStart2 = int.Parse(s[4]);
                        m_detectEnd2 = int.Parse(s[5]);
                        m_idleTime = int.Parse(s[6]);
                    }
                    else if (s[0] == "group")
                    {
                        Group group = new Group();
                        group.m_name = s[1];
                        group.m_color = uint.Parse(s[2]);
                        for (int i = 3; i < s.Length; i++)
                            group.m_filters.Add(s[i]);
                        m_groups.Add(group);
                    }
                }
            }
            // Idle and Other stay last, after the groups read from the file.
            Group idle = new Group();
            idle.m_name = "Idle";
            m_groups.Add(idle);
            Group other = new Group();
            other.m_name = "Other";
            m_groups.Add(other);
        }
    }
}
