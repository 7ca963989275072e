/*
 * Supplies the error log the form writes to, and three empty classes the form only instantiates.
 * Each call to psbログ出力ERR appends one line: a timestamp run straight into the program name, then
 * the SQL after a comma, then, only when an exception is given, its message after another comma.
 */
using System;
using System.IO;

namespace clsCommDB
{
    /// <summary>The company's common database class: the form uses its error log.</summary>
    public class mclsCommDB
    {
        /// <summary>Log file the error lines are appended to.</summary>
        public static string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ERR.log");

        /// <summary>Writes a dated line with the program and the failing SQL to the log file.</summary>
        public void psbログ出力ERR(string strProgram, string strSQL, Exception ex)
        {
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + strProgram + "," + strSQL;
            if (ex != null)
            {
                line += "," + ex.Message;
            }
            // AppendAllText creates the file when it is missing and opens and closes it on every
            // call, so lines from successive errors pile up in the file.
            File.AppendAllText(LogFile, line + Environment.NewLine);
        }
    }
}

namespace clsZAIDY
{
    /// <summary>The company's stock-date class; the form only creates it.</summary>
    public class mclsZAIDY
    {
    }
}

namespace clsKMF
{
    /// <summary>The company's customer-master class; the form only creates it.</summary>
    public class mclsKMF
    {
    }
}

namespace clsSNAME
{
    /// <summary>The company's name-master class; the form only creates it.</summary>
    public class mclsSNAME
    {
    }
}
