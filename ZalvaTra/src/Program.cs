/*
 * Starts the application. It builds the login form and the shared configuration, runs the message
 * loop on the login form, and disposes the configuration however the loop ends. ListItem just
 * pairs an ID string with a value string.
 */
using System;
using System.Windows.Forms;

namespace ZalvaTra
{
    public class ListItem
    {
        public string ID;
        public string Value;

        public ListItem(string ID, string Value)
        {
            this.ID = ID;
            this.Value = Value;
        }
    }


    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            frmLogin main = new frmLogin();
            // The field is cleared so that the finally block disposes a config only if this run
            // created one, even when the Config constructor throws.
            GlobalInstance.config = null;
            try
            {
                GlobalInstance.config = new Config();
                // The login form's Load handler reads GlobalInstance.config, and it runs only
                // after this call starts the loop, so the config already exists by then.
                Application.Run(main);
            }
            finally
            {
                if (GlobalInstance.config != null)
                    GlobalInstance.config.Dispose();
            }
        }
    }
}
