/*
 * Checks whether a scanned employee barcode belongs to a fitter of the configured company, and
 * whether that fitter is authorised, giving a three-way answer.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using LansaZa.DB;
using System.Data;

namespace VelronixWS.Code
{
    public class Fitter
    {
        public enum AuthorisationEmployee
        {
            NotFound,
            NotAuthorised,
            OK
        }

        /// <summary>
        /// Looks up the Fitter row matching both barcode and company_id. With no row the starting
        /// value NotFound is returned; otherwise the IsAuthorise column picks OK or NotAuthorised.
        /// </summary>
        public static AuthorisationEmployee CheckAuthorisationEmployee(int barcode)
        {
            AuthorisationEmployee result = AuthorisationEmployee.NotFound;

            DataRow row = Execute.ExecuteProcedureDataRow("GetRecordsByTwoField", Resources.ServiceConfig.DBConnectionString,
                                                                                                     new SqlParameter("@TableName", "Fitter"),
                                                                                                     new SqlParameter("@FieldName1", "barcode"),
                                                                                                     new SqlParameter("@FieldValue1", barcode),
                                                                                                      new SqlParameter("@FieldName2", "company_id"),
                                                                                                     new SqlParameter("@FieldValue2", Resources.ServiceConfig.CompanyID));
            if (row != null)
            {
                if (Convert.ToBoolean(row["IsAuthorise"]))
                    result = AuthorisationEmployee.OK;
                else
                    result = AuthorisationEmployee.NotAuthorised;
            }
            return result;
        }
    }
}
