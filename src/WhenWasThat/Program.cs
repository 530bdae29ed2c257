/*
 * Starts the application with Mainlist as its main form on an STA thread.
 */
using System;
using System.Windows.Forms;
namespace WhenWasThat
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Mainlist());
        }
    }
}
