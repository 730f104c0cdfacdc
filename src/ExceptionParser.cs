/*
 * Formats an Exception as its message and type followed by a short stack summary. Each stack line
 * containing " in " is cut there and again at its first "(", leaving just the frame's method name.
 */
using System;
using System.Text;


public class ExceptionParser
{
    private Exception handler;

    public ExceptionParser(Exception ex)
    {
        handler = ex;
    }

    public override string ToString()
    {
        StringBuilder exceptionDetail = new StringBuilder();
        exceptionDetail.Append(string.Format("Exception Message : {0}", handler.Message));
        exceptionDetail.Append(Environment.NewLine);
        exceptionDetail.Append(string.Format("Exception Type : {0}", handler.GetType()));
        // Splitting on each newline character separately can give empty entries for "\r\n". They
        // contain no " in " and add nothing.
        string[] st = handler.StackTrace.Split(Environment.NewLine.ToCharArray());
        if (st.Length > 0)
        {
            for (int i = 0; i < st.Length; i++)
            {
                string stackTraceLine = st[i];
                int pos = stackTraceLine.IndexOf(" in ");
                if (pos > 0)
                {
                    exceptionDetail.Append(Environment.NewLine);
                    string methodLine = stackTraceLine.Substring(0, pos);
                    int pos1 = methodLine.IndexOf("(");
                    if (pos1 > 0)
                    {
                        exceptionDetail.Append(methodLine.Substring(0, pos1));
                    }
                    else
                    {
                        exceptionDetail.Append(methodLine);
                    }
                }
                // Stops after index min(10, lines-1), so at most 11 lines are examined. For
                // example, 4 lines run i = 0 to 3, and 20 lines stop after i = 10.
                if (i >= System.Math.Min(10, st.Length - 1))
                    break;
            }
        }
        return exceptionDetail.ToString();
    }
}
