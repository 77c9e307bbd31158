using System;
using System.Windows.Forms;

namespace SmartDeviceProject_PD
{
    static class Program
    {
        /// <summary>
        /// 程序入口: one plain window holding the stock-taking screen.
        /// </summary>
        [STAThread]
        static void Main()
        {
            UserControlPD pd = new UserControlPD();
            Form form = new Form();
            form.ClientSize = pd.Size;
            form.Controls.Add(pd);
            // The screen's own focus on the barcode box comes before it is shown, so the form starts there.
            form.ActiveControl = pd.Controls["tbxSN"];
            Application.Run(form);
        }
    }
}
