/*
 * Appends each message as one line to Data\log.txt under the startup folder, opening and closing
 * the file per call and discarding any error.
 */
using System.Windows;
using System.IO;
using System.Windows.Forms;

namespace Folder_Sync_Lord.Classes
{
    class Logger
    {
       string logfile = System.Windows.Forms.Application.StartupPath + "\\Data\\log.txt";

       public void AppendLog(string outtext)
       {
           try
           {
               StreamWriter sw = File.AppendText(logfile);
               sw.WriteLine(outtext);
               sw.Close();
           }
           catch
           {
           }
       }

    }
}
