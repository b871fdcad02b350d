/*
 * Ends every running process named explorer so the program's own desktop can take the screen; a
 * process that can't be ended is skipped and the loop goes on to the next.
 */
using System;

using System.Windows.Forms;
using System.Diagnostics;

namespace LinearDesktop.Controller.DesktopBuilding
{
    class ClearExistingDesktop
    {
        Process[] proc;
        
        public ClearExistingDesktop()
        {
        }

        public void clearScreen()
        {
            // An empty result skips the loop, and the array stays in the field after the call.
            proc= Process.GetProcessesByName("explorer");
            if (proc.Length > 0)
            {
                for (int i = 0; i < proc.Length; i++)
                { 
                    try
                    {
                        proc[i].Kill();
                    }
                    catch (NotSupportedException)
                    {
                    }
                    catch (InvalidOperationException)
                    { 
                    }
                    //  another user's process, that this one has no right to end
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                 }

            }
        }
    }
}
