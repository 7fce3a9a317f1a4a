/*
 * Runs the application through the Visual Basic application framework, which keeps a single
 * instance alive; a later launch passes its command line to the running instance, which raises the
 * main form and executes those arguments.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;


public class SingleInstanceController : WindowsFormsApplicationBase
{
    public SingleInstanceController()
    {
        this.IsSingleInstance = true;
        this.StartupNextInstance += new StartupNextInstanceEventHandler(this.this_StartupNextInstance);
    }
    public void this_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
    {
        // The cast relies on OnCreateMainForm having set MainForm to an Emu64Form; any other form
        // type would throw InvalidCastException.
        Emu64_Net.Emu64Form emu64 = (Emu64_Net.Emu64Form)MainForm;
        emu64.BringToFront();
        string[] arguments = new string[e.CommandLine.Count];
        for (int i = 0, loopTo = arguments.Length - 1; i <= loopTo; i++)
            arguments[i] = Conversions.ToString(string.Copy(e.CommandLine[i]));

        emu64.ExcecuteComandline(arguments);
    }
    protected override void OnCreateMainForm()
    {
        // Instantiate your main form here
        MainForm = new Emu64_Net.Emu64Form();
        MainForm.Show();
    }
}
