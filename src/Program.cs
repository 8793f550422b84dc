/*
 * Builds an application package in memory (metadata, an icon, one markup source, a binary resource
 * and two culture-keyed string tables), writes it to test.era, then starts an App from a path. The
 * package is saved before the App is constructed, so the default path already exists when it is
 * opened.
 */
using System;
using System.Linq;
using System.IO;

namespace EFML_Runtime
{
    public class Program
    {
        static void Main(string[] args)
        {
            // Info is filled through a nested initializer, which sets properties on the Info
            // object the constructor already created; MainForm names the Sources key added below.
            Exeutable exe = new Exeutable()
            {
                Info =
                {
                    ApplicationName = "Test",
                    Author = "Jane Sample",
                    Copyright = "2014 Sample Vendor",
                    Description = "A simle test application",
                    Version = "0.0.0.1",
                    Website = "http://www.sample-vendor.example/"
                },
                MainForm = "main.window",
                MainLanguage = "de-DE"
            };

            MemoryStream ms = new MemoryStream();
            // The icon is saved into a memory stream so it can be stored as raw bytes.
            Properties.Resources.Franksouza183_Fs_Apps_firefox.Save(ms);
            exe.Info.Icon = ms.ToArray();

            // The markup refers to @string/changecolor, which both string tables below define.
            exe.Sources.Add("main.window", "<window><head><meta name='ControlProvider' value='metro.cp' /><meta name='Title' value='Hello World' /><script>var x = new ActiveXObject('Excel.Application'); x.Visible=true; function colorChange() {alert('hallo welt');window.style.backgroundcolor = color('blue');}</script></head><body><br id='break' /><link id='dd' value='@string/changecolor' onclick='colorChange();' /><br id='break2' /><dropdown id='drop' onselectionchange='colorChange()'><item value='@string/changecolor' /></dropdown></body></window>");
            exe.Resources.Add("good.audio", new byte[] { 0xFF, 0x01, 0x02, 0x37, 0x02 });
            exe.Strings.Add("de-DE", "<strings><string name='changecolor' value='Auf Blau ändern' /></strings>");
            exe.Strings.Add("en-ZA", "<strings><string name='changecolor' value='Change to blue' /></strings>");

            exe.Save(new FileStream("test.era", FileMode.Create));

            // A first command-line argument overrides the path; with none, the file just written
            // is opened.
            App app = new App(args.Length > 0 ? args[0] : "test.era");
            app.Start();
        }
    }
}
