/*
 * Shared settings: minimum server version numbers, the service file name, parameter names, user
 * messages, and the marker and separator that Common.GetTextBoxValue uses. These are plain static
 * fields rather than const, so any code can reassign them.
 */
namespace ZalvaTra {

    public static class Constants {
        public static int MIN_DB_VER = 10040;
        public static int MIN_WS_VER = 1001;
        public static string WS_NAME = "main.asmx";
        public static string WS_NOT_AVAILABLE = "Couldn't connect to WEB Service. Please check WEB Service URL in parameters and restart the application";

        public static string LOGIN_PARAMETER_NAME = "Login";
        public static string WS_PARAMETER_NAME = "WebServiceURL";
        public static string TSA_PARAMETER_NAME = "TriggerSoftAlways";

        public static string WS_UNDECLARED_CODE = "Web service code is undeclared. Please contact support";

        public static string OPERATOR_AUTHORIZED = "You have authorized in Velronix. Plese log out.";

        public static string LOGIN_CAPTION = "Please scan the barcode on your lanyard or select yourself from the list";

        public static string TEXT_SEPARATOR = "-------------------------------------";

        /// <summary>
        /// This is the literal two-character text "|n", not an escape sequence, so only that exact
        /// pair in a stored value gets replaced.
        /// </summary>
        public static string NEW_LINE = "|n";
    }

}
