using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FenteDor.LorviLin.Interview.UI.Screens
{
    /// <summary>
    /// The wizard's left menu: one link per screen key, in order. Changes show once setupMenu
    /// lays the links out again; a click shows that screen.
    /// </summary>
    public class LeftMenu : Panel
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
        private readonly MainForm mainForm;

        public LeftMenu(MainForm mainForm)
        {
            this.mainForm = mainForm;
            AutoScroll = true;
            BackColor = Color.AliceBlue;
        }

        /// <summary>The screen keys in menu order.</summary>
        public IEnumerable<string> Keys
        {
            get
            {
                foreach (KeyValuePair<string, string> item in items)
                {
                    yield return item.Key;
                }
            }
        }

        public bool containsKey(string key)
        {
            return indexOf(key) >= 0;
        }

        /// <summary>An index past the end adds the link last.</summary>
        public void insertMenuAt(string key, string text, int index)
        {
            removeMenu(key);
            items.Insert(System.Math.Min(index, items.Count), new KeyValuePair<string, string>(key, text));
        }

        /// <summary>Inserts after afterKey, or last when afterKey is not in the menu.</summary>
        public void insertMenuAfter(string key, string text, string afterKey)
        {
            int index = indexOf(afterKey);
            insertMenuAt(key, text, index < 0 ? items.Count : index + 1);
        }

        /// <summary>Inserts before beforeKey, or last when beforeKey is not in the menu.</summary>
        public void insertMenuBefore(string key, string text, string beforeKey)
        {
            removeMenu(key);
            int index = indexOf(beforeKey);
            insertMenuAt(key, text, index < 0 ? items.Count : index);
        }

        public void removeMenu(string key)
        {
            int index = indexOf(key);
            if (index >= 0)
            {
                items.RemoveAt(index);
            }
        }

        /// <summary>Lays out the links and links each screen to the ones before and after it.</summary>
        public void setupMenu()
        {
            Controls.Clear();
            int top = 8;
            foreach (KeyValuePair<string, string> item in items)
            {
                string key = item.Key;
                LinkLabel link = new LinkLabel { Text = item.Value, Name = "menu" + key, Location = new Point(8, top), AutoSize = true };
                link.LinkClicked += (s, e) => mainForm.setActivePanel(key);
                Controls.Add(link);
                top += 22;
            }
            List<string> keys = new List<string>(Keys);
            mainForm.setMenuLinks(keys.ToArray());
        }

        /// <summary>Shows the active screen's link in bold.</summary>
        internal void markActive(string key)
        {
            foreach (Control c in Controls)
            {
                c.Font = new Font(Font, c.Name == "menu" + key ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        private int indexOf(string key)
        {
            return items.FindIndex(item => item.Key == key);
        }
    }
}
