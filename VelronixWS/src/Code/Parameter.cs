/*
 * Reads one named setting column for the configured company from a parameter table chosen by a
 * suffix, through the generic GetColumnByField procedure.
 */
using System.Data;
using System.Data.SqlClient;

namespace VelronixWS.Code
{
    public class Parameter
    {
        public static object GetParameter(string parName, string tableIndex)
        {
            string sCompanyField;
            // The suffix chooses both the table and the company column: an empty suffix reads
            // Parameter by company_id, while 5 reads Parameter5 by CompanyID, as does any other
            // non-empty suffix.
            if (tableIndex == string.Empty)
                sCompanyField = "company_id";
            else sCompanyField = "CompanyID";

            System.Data.DataRow oItem = LansaZa.DB.Execute.ExecuteProcedureDataRow("[GetColumnByField]", Resources.ServiceConfig.DBConnectionString, new System.Data.SqlClient.SqlParameter[]
            {
                 new System.Data.SqlClient.SqlParameter("@TableName", "Parameter" + tableIndex),
                 new System.Data.SqlClient.SqlParameter("@ColumnName", parName),
                 new System.Data.SqlClient.SqlParameter("@FieldName", sCompanyField),
		          new System.Data.SqlClient.SqlParameter("@FieldValue", Resources.ServiceConfig.CompanyID)
            });

            // A NULL column comes back as null, which Convert.ToBoolean reads as false and the
            // web method can send.
            return oItem.IsNull(parName) ? null : oItem[parName];
        }

    }
}
