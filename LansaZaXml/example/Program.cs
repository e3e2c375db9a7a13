/*
 * Exercises the static Operations of LansaZa.Xml in one pass. A Blind object and a two-row
 * DataTable become XML nodes. The table node's OuterXml text is then read back as a DataTable, a
 * Hashtable, an XPath value and a block. Finally the table node is joined into the object's node,
 * and an error block is built from an ErrorCode.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using LansaZa.Xml;

// Turns an object, a table and a string into XML, reads them back, and adds error blocks.
class Program
{
    public class Blind
    {
        public int id = 5;
        public string name = "Roller";
    }

    static void Main()
    {
        XmlNode response = Operations.ObjectToXML(new Blind(), "Blind", true);
        Console.WriteLine("object: " + response.OuterXml);

        DataTable table = new DataTable("Fitter");
        table.Columns.Add("id", typeof(int));
        table.Columns.Add("name", typeof(string));
        table.Rows.Add(1, "Ann");
        table.Rows.Add(2, "Bob");
        // The root and row names "List" and "Row" given here are the ones the XPath queries below
        // depend on.
        XmlNode list = Operations.DataTableToXML(table, "List", false, "Row");
        Console.WriteLine("table: " + list.OuterXml);
        Console.WriteLine("string: " + Operations.StringToXML("note", "Comment").OuterXml);

        DataTable back = Operations.XmlToDataTable(list.OuterXml);
        Console.WriteLine("rows read back: " + back.Rows.Count + ", second name " + back.Rows[1]["name"]);
        Hashtable names = Operations.GetHashtableFromXml(list.OuterXml);
        Console.WriteLine("hashtable: 1=" + names["1"] + " 2=" + names["2"]);
        // Standard XPath: this picks the name child of the Row whose id child is 2, which is Bob
        // in this table.
        Console.WriteLine("xpath: " + Operations.ReadValueFromXML("/List/Row[id='2']/name", list.OuterXml));
        Console.WriteLine("block: " + Operations.ReadXmlBlock("/List/Row[1]", list.OuterXml));

        // response is passed by ref, so the call can replace the caller's node.
        Operations.AddNodeToOtherDocument(ref response, list);
        Console.WriteLine("joined: " + response.OuterXml);
        Console.WriteLine("error: " + Operations.ReturnErrorBlock(Operations.ErrorCode.DataIsNotFound, "no blind").OuterXml);
    }
}
