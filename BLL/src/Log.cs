/*
 * Writes text files and swallows every exception, so a failed write never reaches the caller.
 * Write replaces a file's content with a string or its util.JSONserialize output, while Append
 * adds one timestamped line per call.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace BLL
{
    public static class Log
    {
        public static void Write(string dir, string file, object obj)
        {
            try
            {
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                string text = obj is string ? obj.ToString() : util.JSONserialize(obj);

                File.WriteAllText(Path.Combine(dir, file), text);
            }
            catch
            { }
        }

        public static void Append(string dir, string file, Exception ex, string msg = null)
        {
            // The optional msg goes on its own line, ahead of the exception's full text.
            Append(dir, file, (msg == null ? "" : msg + "\r\n") + ex.ToString());
        }

        public static void Append(string dir, string file, string msg)
        {
            try
            {
                // Trimming backslashes from both ends means a trailing separator on dir or a
                // leading one on file still gives a single separator in the joined path.
                dir = dir.Trim('\\');
                file = file.Trim('\\');
                // Continuation lines are indented by 20 spaces, the width of the 19-character
                // timestamp plus its space, so they line up under the first line's text.
                msg = msg.Trim().Replace("\r\n", "\r\n                    ");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                File.AppendAllText(string.Format(@"{0}\{1}", dir, file),
                    string.Format("{0} {1}\r\n", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"), msg));
            }
            catch
            { }
        }
    }
}
