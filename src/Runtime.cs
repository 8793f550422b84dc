/*
 * Loads a binary-serialized Exeutable package from disk and shows its main form as a Windows Forms
 * window. Start parses the main form's XML source and takes the window title from head metadata.
 * It runs the head script in a Jint engine, then turns each body element into a control whose
 * event attributes run as script in that same engine. Text resolves "@string/" references against
 * the main language's string table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Jint;

namespace EFML_Runtime
{
    /// <summary>
    /// Holds XML sources, per-language string tables and raw resources, each keyed by name;
    /// MainForm selects an entry in Sources and MainLanguage an entry in Strings.
    /// </summary>
    [Serializable]
    public class Exeutable
    {
        public Info Info = new Info();
        public string MainForm, MainLanguage;
        public Dictionary<string, string> Sources = new Dictionary<string, string>(), Strings = new Dictionary<string, string>();
        public Dictionary<string, byte[]> Resources = new Dictionary<string, byte[]>();

        /// <summary>
        /// Serializes the whole package, then disposes the given stream, so callers cannot reuse
        /// it.
        /// </summary>
        public void Save(Stream stream)
        {
            using (stream)
                new BinaryFormatter().Serialize(stream, this);
        }
    }

    [Serializable]
    public class Info
    {
        public string ApplicationName, Author, Copyright, Description, Version, Website;
        public byte[] Icon;
    }

    public class App
    {
        private readonly Exeutable exe;

        public App(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                exe = (Exeutable)new BinaryFormatter().Deserialize(stream);
        }

        private string Text(XElement element)
        {
            string value = (string)element.Attribute("value");
            return value.StartsWith("@string/") ? (string)XElement.Parse(exe.Strings[exe.MainLanguage]).XPathSelectElement("string[@name='" + value.Substring(8) + "']").Attribute("value") : value;
        }

        public void Start()
        {
            XElement window = XElement.Parse(exe.Sources[exe.MainForm]);
            Form form = new Form { Text = Text(window.XPathSelectElement("head/meta[@name='Title']")) };
            FlowLayoutPanel body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Parent = form };
            // No COM here: ActiveXObject is a stand-in.
            Engine script = new Engine().SetValue("form", form).SetValue("color", new Func<string, Color>(Color.FromName))
                .SetValue("alert", new Func<string, DialogResult>(MessageBox.Show))
                .Execute("function ActiveXObject(progId) { } var window = { style: { set backgroundcolor(c) { form.BackColor = c; } } };")
                .Execute(window.XPathSelectElement("head/script").Value);
            foreach (XElement element in window.Element("body").Elements())
            {
                // Elements other than link and dropdown become a Label with no text.
                Control control = new Label();
                if (element.Name == "link")
                {
                    control = new LinkLabel { Text = Text(element) };
                    // Every handler shares one engine, so globals defined by the head script
                    // remain visible when events fire.
                    control.Click += (s, e) => script.Execute((string)element.Attribute("onclick"));
                }
                if (element.Name == "dropdown")
                {
                    ComboBox dropdown = new ComboBox();
                    foreach (XElement item in element.Elements("item"))
                        dropdown.Items.Add(Text(item));
                    dropdown.SelectedIndexChanged += (s, e) => script.Execute((string)element.Attribute("onselectionchange"));
                    control = dropdown;
                }
                body.Controls.Add(control);
            }
            // Runs the message loop, blocking until the form closes.
            Application.Run(form);
        }
    }
}
