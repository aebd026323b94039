// Stand-in for the about box component, which can't be had here: a plain WinForms form that
// shows the name, versions and copyright years it is given, with an OK button that closes it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.AboutBox
{
    public class AspenAboutBox : Form
    {
        readonly Label text = new Label();

        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public string ExternalVersion { get; set; }
        public string BeginCopyDate { get; set; }
        public string EndCopyDate { get; set; }

        public AspenAboutBox()
        {
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (sender, e) => Close();
            text.Dock = DockStyle.Fill;
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new Size(360, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "About " + AppName;
            text.Text = AppName + " " + ExternalVersion + "\nVersion " + AppVersion
                + "\nCopyright " + BeginCopyDate + "-" + EndCopyDate;
            base.OnLoad(e);
        }
    }
}
