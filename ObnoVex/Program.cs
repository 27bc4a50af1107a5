/*
 * Runs FormMain's message loop on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace ObnoVex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
