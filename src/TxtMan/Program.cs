/*
 * Defines thread folder names and starts the application by running MainForm on an MTA thread.
 */
using System;
using System.Windows.Forms;

namespace TxtMan
{
    public enum FolderName
    {
        Inbox,
        Saved,
        Trash
    }

    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
