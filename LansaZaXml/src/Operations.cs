using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Reflection;

namespace LansaZa.Xml
{
	/// <summary>
	/// This Class works with Xml, Object(s) and DataTable(s)
	/// </summary>
	public class Operations
	{
		#region public Methods
		/// <summary>
		/// Parse a String into XmlDocument and Returns the xmlDocument
		/// </summary>
		/// <param name="text">String to be Converted</param>
		/// <param name="TagName">String to be added as XmlRootNode - XmlTag</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode StringToXML(string text, string TagName)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// The tag name is concatenated into markup, so it must be a valid XML name or LoadXml
			// throws XmlException.
			xmlDoc.LoadXml("<" + TagName + "/>");
			XmlElement strElement = xmlDoc.DocumentElement;
			// An empty string is marked with an IsNull attribute, so callers can tell it apart
			// from text that happens to be blank.
			if(text != "")
				strElement.InnerText = text ;
			else
				strElement.SetAttribute("IsNull",  true.ToString());

			return xmlDoc.DocumentElement;
		}

		/// <summary>
		/// Parse an Object (any type) into Xml and returns the xmldocument
		/// Only gets the Public Fields.
		/// </summary>
		/// <param name="Obj">Object to be converted</param>
		/// <param name="AddErrorNode">Determines if an Errorblock will be added to the xml</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode ObjectToXML(object Obj, bool AddErrorNode)
		{
			// Uses "Response" as the root tag, the same default as the other reply builders.
			return ObjectToXML(Obj, "Response", AddErrorNode);
		}
		/// <summary>
		/// Parse an Object (any type) into Xml and returns the xmldocument
		/// Only gets the Public Fields.
		/// </summary>
		/// <param name="Obj">Object to be converted</param>
		/// <param name="XmlRootTagName">Xml Root Tag Name</param>
		/// <param name="AddErrorNode">Determines if an Errorblock will be added to the xml</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode ObjectToXML(object Obj, string XmlRootTagName, bool AddErrorNode)
		{
			ErrorCode errorCode = ErrorCode.Success;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<"+XmlRootTagName+"/>");

			XmlElement docElement = xmlDoc.DocumentElement;
			XmlElement dataRow = xmlDoc.CreateElement("DataRow");
		
			// A null object still yields an empty DataRow element, with IsNull set on the root
			// rather than on the row.
			if(Obj == null)
			{
				errorCode = ErrorCode.ObjectIsNull;
				docElement.SetAttribute("IsNull", true.ToString());
			}
			else
			{
				try
				{
					FieldInfo[] arrayFields = Obj.GetType().GetFields();
					for(int i=0;i < arrayFields.Length; i++)
					{
						if(arrayFields[i].IsPublic && (arrayFields[i].MemberType == MemberTypes.Field ||  arrayFields[i].MemberType == MemberTypes.Property))
						{
							string fieldName = arrayFields[i].Name;
							object fieldValue = "";

							if(arrayFields[i].MemberType == MemberTypes.Field)
							{
								// The lookup includes base classes, as GetFields does, so an
								// inherited public field is read too.
								fieldValue = Obj.GetType().InvokeMember(fieldName,
									BindingFlags.Instance | BindingFlags.Public| BindingFlags.NonPublic | BindingFlags.GetField,null,Obj,null);
							}
							else if(arrayFields[i].MemberType == MemberTypes.Property)
							{
								fieldValue = Obj.GetType().InvokeMember(fieldName, BindingFlags.DeclaredOnly |	BindingFlags.Instance | 
									BindingFlags.Public| BindingFlags.NonPublic | BindingFlags.GetProperty,null,Obj,null);
							}

							XmlElement xmlelement = xmlDoc.CreateElement(fieldName);
							try
							{
								// A null field value throws on ToString. The element is then
								// emitted empty and marked IsNull instead of being dropped.
								xmlelement.InnerText = fieldValue.ToString();
							}catch{xmlelement.InnerText = ""; xmlelement.SetAttribute("IsNull",  true.ToString());}
							dataRow.AppendChild(xmlelement);
						}
					}
				}catch{errorCode = ErrorCode.ErrorParsingObject;}
			}
			// The row is appended even after a parsing failure, so partial output and an error
			// code can appear together.
			docElement.AppendChild(dataRow);
			if(AddErrorNode)
				AddErrorCodeBlock(ref xmlDoc,errorCode);

			// The root element is returned. Its document stays reachable through OwnerDocument for
			// callers adding more nodes.
			return xmlDoc.DocumentElement;
		}


		/// <summary>
		/// Parse a DataTable and Returns an XmlDocument
		/// </summary>
		/// <param name="DT">A Datable to be parsed to Xml</param>
		/// <param name="AddErrorNode">Determines if an Errorblock will be added to the Xml</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode DataTableToXML(DataTable DT, bool AddErrorNode)
		{
			// Defaults are a "Response" root and "DataRow" row elements.
			return DataTableToXML(DT, "Response" , AddErrorNode,"DataRow");
		}
		/// <summary>
		/// Parse a DataTable and Returns an XmlDocument
		/// </summary>
		/// <param name="DT">A Datable to be parsed to Xml</param>
		/// <param name="XmlRootTagName">Xml Root Tag Name</param>
		/// <param name="AddErrorNode">Determines if an Errorblock will be added to the Xml</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode DataTableToXML(DataTable DT, string XmlRootTagName, bool AddErrorNode  )
		{
			return DataTableToXML(DT,XmlRootTagName,AddErrorNode,"DataRow");
		}
		/// <summary>
		/// Parse a DataTable and Returns an XmlDocument
		/// </summary>
		/// <param name="DT">A Datable to be parsed to Xml</param>
		/// <param name="XmlRootTagName">Xml Root Tag Name</param>
		/// <param name="AddErrorNode">Determines if an Errorblock will be added to the Xml</param>
		/// <param name="XmlDataRowTagName">Xml DataRow Tag Name</param>
		/// <returns>XmlDocument</returns>
		public static XmlNode DataTableToXML(DataTable DT,string XmlRootTagName, bool AddErrorNode, string XmlDataRowTagName)
		{
			ErrorCode errorCode = ErrorCode.Success;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<"+XmlRootTagName+"/>");

			XmlElement docElement = xmlDoc.DocumentElement;
			
			ArrayList columns = GetTableSructure(DT);
			// An empty table gives a root with no rows. The NoRecords code is visible to callers
			// only when AddErrorNode is true.
			if(DT.Rows.Count == 0)
			{
				errorCode = ErrorCode.NoRecords;
			}
			else	
			{
				for(int i=0;i<DT.Rows.Count;i++)
				{
					XmlElement dataRow = xmlDoc.CreateElement(XmlDataRowTagName);
					for(int x = 0; x < columns.Count; x++)
					{
						XmlElement xmlelement = xmlDoc.CreateElement(XmlConvert.EncodeLocalName(columns[x].ToString()));
						// Column index x lines up with columns[x] because both follow the
						// DT.Columns order.
						if(DT.Rows[i][x] != System.DBNull.Value )
						{
							object columnValue = DT.Rows[i][x];
							// These settings live in one static instance, so a change made by any
							// caller affects every later conversion.
							if(DataTableToXMLFormats.FormatValues)
							{
								if(columnValue.GetType().FullName=="System.DateTime")
									xmlelement.InnerText = Convert.ToDateTime(columnValue).ToString(DataTableToXMLFormats.FormatDateTime);
								else if(columnValue.GetType().FullName=="System.Data.DbType.Currency")
									xmlelement.InnerText = Convert.ToDouble(columnValue).ToString(DataTableToXMLFormats.FormatCurrency);
								else if(columnValue.GetType().FullName=="System.Double" || columnValue.GetType().FullName=="System.Decimal")
									xmlelement.InnerText = Convert.ToDouble(columnValue).ToString(DataTableToXMLFormats.FormatFloat);
								else
									xmlelement.InnerText = columnValue.ToString();
							}
							else
								xmlelement.InnerText = columnValue.ToString();
						}
						else
						{
							// With ReplaceNulls off, a DBNull cell becomes an empty element rather
							// than being omitted.
							if(DataTableToXMLFormats.ReplaceNulls)
							{
								xmlelement.InnerText = DataTableToXMLFormats.ReplaceNullString;
							}
						}
						dataRow.AppendChild(xmlelement);
					}
					docElement.AppendChild(dataRow);
				}
			}
			if(AddErrorNode)
				AddErrorCodeBlock(ref xmlDoc,errorCode);

			return xmlDoc.DocumentElement;
		}
		
		/// <summary>
		/// This Method upon the Returning Value of any dataaccess component Appends and changes the xmlRootNode with the 
		/// provided Xml Node
		/// </summary>
		/// <param name="_DocumentElement">Generator's xml xmlRootnode.</param>
		/// <param name="NodeToAdd">A Node to be added to the _DocumentElement</param>
		public static void AddNodeToOtherDocument(ref XmlNode _DocumentElement, XmlNode NodeToAdd)
		{
			// A fresh element is created in the target's document because a node from another
			// document cannot be appended directly. Only the inner markup is copied, so attributes
			// on NodeToAdd itself are lost.
			XmlNode strResult = _DocumentElement.OwnerDocument.CreateElement(NodeToAdd.Name) ;
			strResult.InnerXml = NodeToAdd.InnerXml;
			_DocumentElement.AppendChild((XmlNode) strResult);
		}

		/// <summary>
		/// Returns a datatable from an XML string
		/// </summary>
		/// <param name="XmlText"></param>
		/// <returns></returns>
		public static DataTable XmlToDataTable(string XmlText)
		{
			XmlDocument xmlContent = new XmlDocument();
			// With the resolver set to null, external resources referenced by the text are not
			// fetched while loading.
			xmlContent.XmlResolver = null;
			xmlContent.LoadXml(XmlText);
			return XmlToDataTable(xmlContent);
		}
		/// <summary>
		/// Returns a datatable from an XML Document
		/// </summary>
		/// <param name="TableObject">XmlDocument</param>
		/// <returns></returns>
		public static DataTable XmlToDataTable(XmlDocument TableObject)
		{
			ErrorCode errorCode = ErrorCode.Success;

			// A document with no nodes returns null instead of throwing.
			if(!TableObject.HasChildNodes)
				return null;

			// Columns come from the first row under the root only. A later row with an element
			// name not in that row makes the assignment throw, which ends in an "Error parsing
			// object" exception. Columns a row leaves out stay DBNull.
			DataTable itemObject = CreateTableStructureFromXml(TableObject.DocumentElement); 
			if(itemObject == null)
			{
				errorCode = ErrorCode.ObjectIsNull;
			}
			else			
			{
				try
				{
					// Selecting the root's name from the document returns the root element itself,
					// whose children are the rows.
					XmlNode itemNode = TableObject.SelectSingleNode(TableObject.DocumentElement.Name);
					foreach(XmlNode i in itemNode.ChildNodes)
					{            
						DataRow newItem = itemObject.NewRow() ;
						foreach(XmlNode i2    in    i.ChildNodes)
						{
							// Values are stored as raw inner text. Columns are created without a
							// type, so every column holds strings.
							newItem[i2.Name] = i2.InnerText ;
						}
						itemObject.Rows.Add(newItem);
					}	
				}catch{errorCode = ErrorCode.ErrorParsingObject;}
			}
			if(errorCode!= ErrorCode.Success)
			{
				// Any failure is turned into a plain Exception carrying the listed message, and no
				// partial table is returned.
				throw new Exception(ErrorMessage[(int)errorCode].ToString());
			}
			return itemObject;
		}

		/// <summary>
		/// This method converts an outgoing XmlDocument(Provides ability to return error blocks on StoreProcedures)
		/// </summary>
		/// <param name="Doc">XmlDocument to add Error into</param>
		/// <param name="code">Error Code</param>
		public static void AddErrorCodeBlock (ref XmlDocument Doc , ErrorCode code)
		{
			AddErrorCodeBlock(ref Doc, code, "");
		}
		/// <summary>
		/// This method converts an outgoing XmlDocument(Provides ability to return error blocks on StoreProcedures)
		/// </summary>
		/// <param name="Doc">XmlDocument to add Error into</param>
		/// <param name="code">Error Code (int)</param>
		public static void AddErrorCodeBlock (ref XmlDocument Doc , int code)
		{
			AddErrorCodeBlock(ref Doc, code, "");
		}
		/// <summary>
		/// This method converts an outgoing XmlDocument(Provides ability to return error blocks on StoreProcedures)
		/// </summary>
		/// <param name="Doc">XmlDocument to add Error into</param>
		/// <param name="code">Error Code</param>
		/// <param name="ProblemDescription">Error Description. If this parameter is omitted errors in the errorlist will be used</param>
		public static void AddErrorCodeBlock (ref XmlDocument Doc , ErrorCode code, string ProblemDescription)
		{
			string description = "";
			// Only an exactly empty string falls back to the message list. Any other value is used
			// as given.
			if(ProblemDescription == "")
				description = ErrorMessage[(int)code];
			else
                description = ProblemDescription;
            AddErrorCodeBlock(ref Doc, (int)code, description);
		}
        /// <summary>
        /// This method converts an outgoing XmlDocument(Provides ability to return error blocks on StoreProcedures)
        /// </summary>
        /// <param name="Doc">XmlDocument to add Error into.</param>
        /// <param name="code">Error Code</param>
        /// <param name="ProblemDescription">Error Description. If this parameter is omitted errors in the errorlist will be used</param>
        public static void AddErrorCodeBlock (ref XmlDocument Doc ,int code, string ProblemDescription)
		{
			XmlElement docElement = Doc.DocumentElement;

			XmlElement errorNode = Doc.CreateElement("Error");

			XmlElement code_Node = Doc.CreateElement("Code");
			code_Node.InnerText = code.ToString() ;
			errorNode.AppendChild((XmlNode) code_Node);
			
			XmlElement Description_Node = Doc.CreateElement("Description");
			Description_Node.InnerText = ProblemDescription;
			errorNode.AppendChild((XmlNode) Description_Node);

			// The error block is inserted as the root's first child, so it comes before any data
			// rows. Inside it, Code always precedes Description.
			docElement.InsertBefore((XmlNode) errorNode,docElement.FirstChild);			
		}

        /// <summary>
        /// This method Returns an XmlNode 
        /// </summary>
        /// <param name="code">Error Code (Default errors in the error list)</param>
        /// <returns></returns>
        public static XmlNode ReturnErrorBlock(ErrorCode code)
        {
            return ReturnErrorBlock(code, "");
        }
        /// <summary>
        /// This method Returns an XmlNode 
        /// </summary>
        /// <param name="code">Delegated Error Code</param>
        /// <returns></returns>
        public static XmlNode ReturnErrorBlock(int code)
        {
            return ReturnErrorBlock(code, "");
        }

        
        /// <summary>
        /// This method Returns an XmlNode 
        /// </summary>
        /// <param name="code">Error Code (Default errors in the error list)</param>
        /// <param name="ProblemDescription">Returns an error block</param>
        /// <returns></returns>
        public static XmlNode ReturnErrorBlock(ErrorCode code, string ProblemDescription)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<Response/>");

            AddErrorCodeBlock(ref xmlDoc, code, ProblemDescription);

			return xmlDoc.DocumentElement;
		}

        /// <summary>
        /// This method Returns an XmlNode 
        /// </summary>
        /// <param name="code">Delegated Error Code</param>
        /// <param name="ProblemDescription">Delegated Error Description</param>
        /// <returns></returns>
        public static XmlNode ReturnErrorBlock(int code, string ProblemDescription)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<Response/>");

            AddErrorCodeBlock(ref xmlDoc, code, ProblemDescription);

            return xmlDoc.DocumentElement;
        }
		/// <summary>
		/// This method Returns an XmlNode 
		/// </summary>
		/// <param name="ErrorDescription">Custom Error Description</param>
		/// <returns></returns>
		public static XmlNode ReturnCustomErrorBlock(string ErrorDescription)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<Response/>");
			
			// Custom errors always use code 6, with the caller's text as the description.
			AddErrorCodeBlock(ref xmlDoc, (int)ErrorCode.CustomError, ErrorDescription);
							
            return xmlDoc.DocumentElement;
        }


		/// <summary>
		/// Reads a value from an xml string using the xpath parameter. 
		/// The selected node should direct to an Inner text node (not a xml node)
		/// TargetNode/InnerText ie &lt; ValuePath/&gt;
		/// </summary>
		/// <param name="ValueXmlPath">xpath to the xml node</param>
		/// <param name="XmlContent">Xml text String</param>
		/// <returns></returns>
		public static object ReadValueFromXML (string ValueXmlPath, string XmlContent)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(XmlContent);
			XmlNodeList nodes = xmldoc.SelectNodes(ValueXmlPath);
			object returnValue = null;
			// No match returns null, one match returns a string, and several return an object[] of
			// strings, so callers must check the type.
			if(nodes.Count == 1)
			{
				returnValue =  nodes.Item(0).InnerText;
			}
			else if(nodes.Count > 1)
			{
				object[] mult = new object[nodes.Count];
				for(int i = 0;i < nodes.Count ; i++)
				{
					mult[i] = nodes.Item(i).InnerText;
				}
				returnValue = mult;
			}
			return returnValue;
		}

        /// <summary>
        /// Reads a value from an xml string using the xpath parameter. 
        /// The selected node should direct to an Inner text node (not a xml node)
        /// TargetNode/InnerXml ie &lt; ValuePath/&gt;
        /// </summary>
        /// <param name="ValueXmlPath">xpath to the xml node</param>
        /// <param name="XmlContent">Xml text String</param>
        /// <returns></returns>
        public static object ReadXmlBlock(string ValueXmlPath, string XmlContent)
        {
            XmlDocument xmldoc = new XmlDocument();
            // External resources are not resolved while loading, as with the other string loaders.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(XmlContent);
            XmlNodeList nodes = xmldoc.SelectNodes(ValueXmlPath);
            object returnValue = null;
            if (nodes.Count == 1)
            {
                // OuterXml includes the matched element's own tag and attributes, not just its
                // content.
                returnValue = nodes.Item(0).OuterXml;
            }
            else if (nodes.Count > 1)
            {
                object[] mult = new object[nodes.Count];
                for (int i = 0; i < nodes.Count; i++)
                {
                    mult[i] = nodes.Item(i).OuterXml;
                }
                returnValue = mult;
            }
            return returnValue;
        }

		#endregion

		#region Private Methods
        // Dataset & DataTable Related ===================================================================
        /// <summary>
        /// Returns the column names of a DataTable
        /// </summary>
        /// <param name="DT">DataTable object to be converted</param>
        /// <returns>ArrayList</returns>
        private static ArrayList GetTableSructure(DataTable DT)
		{
			ArrayList columns = new ArrayList();
			for(int x = 0 ; x < DT.Columns.Count; x++)
			{
				columns.Add(DT.Columns[x].ColumnName.ToString());
			}
			return columns;
		}
		
		/// <summary>
		/// Creates a Table Structure from an Xml
		/// </summary>
		/// <param name="TableDescriptor">XmlNode</param>
		/// <returns>DataTable</returns>
		private static DataTable CreateTableStructureFromXml(XmlNode TableDescriptor)
		{
			DataTable retTable = new DataTable(TableDescriptor.Name);
			try
			{
				// If the root has no child, FirstChild is null and the exception is caught. The
				// caller then receives null and reports "Object is null".
				XmlNodeList itemNode = TableDescriptor.SelectNodes(TableDescriptor.FirstChild.Name);
				XmlNode TemplateNode = itemNode[0];

				foreach(XmlNode i    in    TemplateNode.ChildNodes)
				{
					// A DataColumn built from a name alone defaults to the string type.
					retTable.Columns.Add(new DataColumn(i.Name)) ;
				}	
				return retTable;
			}catch{return null;}
		}
		#endregion

		#region Hashtale Utilities
		
		/// <summary>
		/// Returns a Hashtable Reverting the Converted HashtableToXml
		/// </summary>
		/// <param name="XmlText">String</param>
		/// <returns>Hashtable</returns>
		public static Hashtable GetHashtableFromXml(string XmlText)
		{
			XmlDocument itemObject = new XmlDocument();
			// External resources are not resolved while loading, as with the other string loaders.
			itemObject.XmlResolver = null;
			itemObject.LoadXml(XmlText);
			return GetHashtableFromXml(itemObject.DocumentElement);
		}
		/// <summary>
		/// Returns a Hashtable Reverting the Converted HashtableToXml
		/// </summary>
		/// <param name="XmlHashtable">XmlNode/XmlDocument - Xml as Hashtable</param>
		/// <returns>Hashtable</returns>
		public static Hashtable GetHashtableFromXml(XmlNode XmlHashtable)
		{
			Hashtable retTable = new Hashtable();
			XmlNode itemNode = XmlHashtable.SelectSingleNode(XmlHashtable.Name);
		
			foreach(XmlNode i    in    XmlHashtable.ChildNodes)
			{
				// Each child must contain "id" and "name" elements. A missing one throws
				// NullReferenceException, and a repeated id makes Hashtable.Add throw
				// ArgumentException.
				retTable.Add(i["id"].InnerText, i["name"].InnerText);
			}	
			return retTable;
		}

		#endregion


		#region Internal Error Handling
		/// <summary>
		/// Error Codes
		/// </summary>
		public enum ErrorCode
		{
            /// <summary>
            /// Sucess Codse (Custom use)
            /// </summary>
            Success = 0,
            /// <summary>
            /// No Records (Custom use)
            /// </summary>
            NoRecords = 1,
            /// <summary>
            /// Object Is Null (Custom use)
            /// </summary>
            ObjectIsNull = 2,
            /// <summary>
            /// Data Is Not Found (Custom use)
            /// </summary>
            DataIsNotFound = 3,
            /// <summary>
            /// Parameter Required (Custom use)
            /// </summary>
            ParameterRequired = 4,
            /// <summary>
            /// Error Parsing Object (Custom use)
            /// </summary>
            ErrorParsingObject = 5,
            /// <summary>
            /// Setting Custom Error (Custom use)
            /// </summary>
            CustomError = 6,
            /// <summary>
            /// No Permission (Custom use)
            /// </summary>
            PermissionError = 7,
            /// <summary>
            /// User Is Not Logged (Custom use)
            /// </summary>
            UserIsNotLogged = 8,

		}
		/// <summary>
		/// Messages are looked up by the numeric ErrorCode value, so position must match enum
		/// numbering. For example, ErrorParsingObject = 5 reads index 5, "Error parsing object". A
		/// new enum member needs a message at the same index, or the lookup throws
		/// IndexOutOfRangeException.
		/// </summary>
		protected static string[] ErrorMessage = new string[]{"Success", "Records is not found", "Object is null","Data is not found","Parameter required","Error parsing object","Custom Error","Permission Error","User Is Not Logged"};
		#endregion

        #region DataTable Conversion Format
        /// <summary>
        /// This is used as configurable variable to be sent as a <b>global</b> variable to all <b>String.Format()</b> on the parsing of xml from the database to <b>Xml</b>.
        /// You can provide your own indicators of what will be used in the String.format()
        /// </summary>
        public static DataTableToXMLFormatsVariables DataTableToXMLFormats = new DataTableToXMLFormatsVariables();

        /// <summary>
        /// This is a Class that is modifable for the variables that will be used when converting values to xml
        /// </summary>
        public sealed class DataTableToXMLFormatsVariables
        {
            /// <summary>
            /// Determines if the Database value should be replaced by the ReplaceNullString when the value is null
            /// default: false
            /// </summary>
            public bool ReplaceNulls = false;
            /// <summary>
            /// Determines if the values sent to Xml should be converted as what they are Supposed to be
            /// default:false
            /// </summary>
            public bool FormatValues = false;
            /// <summary>
            /// What would replace the value if the value is Null and replaceNulls is enabled
            /// default: null
            /// </summary>
            public string ReplaceNullString = "null";
            /// <summary>
            /// The String format to be applied to the value when the c# type is double/decimal
            /// default: .##
            /// </summary>
            public string FormatFloat = ".##";
            /// <summary>
            /// The String format to be applied to the value when the c# type is Currency
            /// default: {0:N2}
            /// </summary>
            public string FormatCurrency = "{0:N2}";
            /// <summary>
            /// The String format to be applied to the value when the c# type is DateTime
            /// default: yyyy-MM-dd, HH:mm
            /// </summary>
            public string FormatDateTime = "yyyy-MM-dd, HH:mm";
        }
        #endregion
    }
}
