/*
 * Shared values for the service: the "|n" line-break marker used in user messages, and numeric
 * order-status and process-type codes.
 */
using System.Web;

namespace VelronixWS.Code
{
    public class Constants
    {
     public static string NEW_LINE = "|n";

    public static class OrderStatus
    {
        public static int ORDER_MANUFACTURED = 2;  //Made
        public static int ORDER_PART_MANUFACTURED = 21; //PartMade
    }

    public class ProcessTypeCode
    {
        //WIP
        public static int WIP = 1;
        //Made
        public static int MADE = 2;
    }
 }

}
