using System;
using System.Collections.Generic;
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
            Group idle = new Group();
            idle.m_name = "Idle";
            m_groups.Add(idle);
            Group other = new Group();
            other.m_name = "Other";
            m_groups.Add(other);
        }
    }
}
