using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnCancel = new Button();
            Label1 = new Label();
            pbrsyori = new ProgressBar();
            SuspendLayout();
            btnCancel.Location = new Point(150, 80);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(120, 30);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "中　止";
            Label1.Location = new Point(12, 12);
            Label1.Name = "Label1";
            Label1.Size = new Size(396, 20);
            Label1.Text = "データ集計中です。";
            pbrsyori.Location = new Point(12, 40);
            pbrsyori.Name = "pbrsyori";
            pbrsyori.Size = new Size(396, 25);
            ClientSize = new Size(420, 122);
            ControlBox = false;
            Controls.Add(btnCancel);
            Controls.Add(Label1);
            Controls.Add(pbrsyori);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "mFrm集計明細";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "集計明細";
            ResumeLayout(false);
        }

        internal virtual Button btnCancel
        {
            get => _btnCancel;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= btnCancel_Click;
                }
                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += btnCancel_Click;
                }
            }
        }

        internal virtual Label Label1
        {
            get => _Label1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label1 = value;
        }

        internal virtual ProgressBar pbrsyori
        {
            get => _pbrsyori;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _pbrsyori = value;
        }
    }
}
