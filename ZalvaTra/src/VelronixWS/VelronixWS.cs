/*
 * Declares the enumerations exchanged with the web service. Each carries an XML type namespace, so
 * XmlSerializer reads and writes them by member name under that namespace. They cover login
 * results, barcode, employee and detail kinds, and employee authorisation outcomes.
 */
using System.Xml.Serialization;

namespace ZalvaTra.VelronixWS
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public enum LoginResultCode
    {
        /// <remarks/>
        UnknownError,

        /// <remarks/>
        OK,

        /// <remarks/>
        AlreadyInSystem,

        /// <remarks/>
        AlreadyInSystemRelogin,

        /// <remarks/>
        PassExpired,

        /// <remarks/>
        AccDisabled,

        /// <remarks/>
        IncorrectData,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public enum BarcodeType
    {
        /// <remarks/>
        Incorrect,

        /// <remarks/>
        Detail,

        /// <remarks/>
        Process,

        /// <remarks/>
        Employee,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public enum EmployeeType
    {
        /// <summary>
        /// Declaration order fixes the numeric values, from etProduction = 0 to etEmployee = 5. XML
        /// serialization writes member names, so renaming a member changes what is exchanged, while
        /// reordering changes only the numbers.
        /// </summary>
        etProduction,
        etDelivery,
        etProcessBlind,
        etProcessOrder,
        etQuality,
        etEmployee,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public enum AuthorisationEmployee
    {
        /// <remarks/>
        NotFound,

        /// <remarks/>
        NotAuthorised,

        /// <remarks/>
        OK,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/")]
    public enum DetailType
    {
        /// <remarks/>
        dtDetail,

        /// <remarks/>
        dtSerialDetail,

        /// <summary>
        /// dtMixed has the value 2.
        /// </summary>
        dtMixed,
    }
}
