// Stand-in for the licence manager's error dialog: it writes the error to standard error
// instead of showing a window, so that nothing blocks a run.
using System;

namespace SLMCommonErrorDialogLib
{
    public class SLMCommonErrorDialogObject
    {
        public void Display(string license, string message)
        {
            Console.Error.WriteLine("Licence " + license + ": " + message);
        }
    }
}
