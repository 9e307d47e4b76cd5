// Stand-in for the phone's System.Windows.MessageBox: where the phone showed a dialog,
// the text goes to standard error.
using System;

namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
        }
    }
}
