/*
 * Tests the XML helpers in LansaZa.Xml.Operations by comparing exact OuterXml strings. They cover
 * turning objects, strings and DataTables into response documents, with an optional Error block
 * (Code, Description) placed before the data. They also cover reading XML back into a DataTable or
 * Hashtable, XPath reads, and copying nodes between documents. DataTableToXMLFormats holds static
 * flags shared by every caller. The test that turns them on resets them in finally, so the other
 * tests see the default output.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using LansaZa.Xml;
using Xunit;

namespace Back.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// id defaults to 7 and name to null, so the output shows both a plain value and a null
        /// field.
        /// </summary>
        public class Item
        {
            public int id = 7;
            public string name = null;
        }

        /// <summary>
        /// Part derives from Item, so its output shows the derived field written before the
        /// inherited ones.
        /// </summary>
        public class Part : Item
        {
            public int part = 2;
        }

        /// <summary>
        /// Builds table "t" with an int id numbered from 1 and a string name from each argument.
        /// For example, Table("a", DBNull.Value) gives rows (1, "a") and (2, null), and no
        /// arguments gives an empty table.
        /// </summary>
        static DataTable Table(params object[] names)
        {
            DataTable dt = new DataTable("t");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("name", typeof(string));
            for (int i = 0; i < names.Length; i++)
                dt.Rows.Add(i + 1, names[i]);
            return dt;
        }

        [Fact]
        public void ObjectToXmlWritesPublicFields()
        {
            XmlNode node = Operations.ObjectToXML(new Item(), "Item", true);
            // Passing true puts an Error block with code 0 and "Success" ahead of DataRow. A null
            // field becomes an element with IsNull="True".
            Assert.Equal("<Item><Error><Code>0</Code><Description>Success</Description></Error><DataRow><id>7</id><name IsNull=\"True\"></name></DataRow></Item>", node.OuterXml);
            // A null object gives a Response root marked IsNull, code 2 and an empty DataRow.
            Assert.Equal("<Response IsNull=\"True\"><Error><Code>2</Code><Description>Object is null</Description></Error><DataRow /></Response>", Operations.ObjectToXML(null, true).OuterXml);
            Assert.Equal("<Part><Error><Code>0</Code><Description>Success</Description></Error><DataRow><part>2</part><id>7</id><name IsNull=\"True\"></name></DataRow></Part>", Operations.ObjectToXML(new Part(), "Part", true).OuterXml);
        }

        [Fact]
        public void StringToXmlMarksEmptyText()
        {
            Assert.Equal("<s>a&amp;b</s>", Operations.StringToXML("a&b", "s").OuterXml);
            // An empty string gives a self-closing element with IsNull, while "&" in text is
            // escaped.
            Assert.Equal("<s IsNull=\"True\" />", Operations.StringToXML("", "s").OuterXml);
        }

        [Fact]
        public void DataTableToXmlWritesRowsAndNoRecordsCode()
        {
            // A DBNull cell becomes an empty element with no IsNull attribute, unlike a null
            // object field.
            Assert.Equal("<Response><DataRow><id>1</id><name>a</name></DataRow><DataRow><id>2</id><name /></DataRow></Response>",
                Operations.DataTableToXML(Table("a", DBNull.Value), false).OuterXml);
            // An empty table with the error block gives code 1 and no DataRow at all.
            Assert.Equal("<R><Error><Code>1</Code><Description>Records is not found</Description></Error></R>", Operations.DataTableToXML(Table(), "R", true).OuterXml);
            DataTable spaced = Table("a");
            spaced.Columns["name"].ColumnName = "first name";
            // A space in a column name is written as _x0020_, the XML name escape for a space.
            Assert.Equal("<Response><DataRow><id>1</id><first_x0020_name>a</first_x0020_name></DataRow></Response>", Operations.DataTableToXML(spaced, false).OuterXml);
        }

        [Fact]
        public void DataTableToXmlFormatsValuesAndReplacesNulls()
        {
            DataTable dt = new DataTable("t");
            dt.Columns.Add("d", typeof(DateTime));
            dt.Columns.Add("f", typeof(double));
            dt.Columns.Add("n", typeof(string));
            dt.Rows.Add(new DateTime(2024, 3, 5, 14, 7, 0), 2.5, DBNull.Value);
            Operations.DataTableToXMLFormats.FormatValues = true;
            Operations.DataTableToXMLFormats.ReplaceNulls = true;
            try
            {
                // FormatValues writes the DateTime as year-month-day, comma, hours:minutes.
                // ReplaceNulls writes the literal text null, and the last argument names each row
                // element.
                Assert.Equal("<Response><Row><d>2024-03-05, 14:07</d><f>2.5</f><n>null</n></Row></Response>",
                    Operations.DataTableToXML(dt, "Response", false, "Row").OuterXml);
            }
            finally
            {
                Operations.DataTableToXMLFormats.FormatValues = false;
                Operations.DataTableToXMLFormats.ReplaceNulls = false;
            }
        }

        [Fact]
        public void XmlToDataTableReadsRows()
        {
            string xml = Operations.DataTableToXML(Table("a", "b"), false).OuterXml;
            // After the round trip the values come back as strings, so id is compared with "2",
            // not 2.
            DataTable dt = Operations.XmlToDataTable("<?xml version=\"1.0\"?>" + xml);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("b", dt.Rows[1]["name"]);
            Assert.Equal("2", dt.Rows[1]["id"]);
        }

        [Fact]
        public void XmlToDataTableThrowsTheErrorMessage()
        {
            // A document with no rows throws "Object is null", and rows with different child
            // elements throw "Error parsing object".
            Assert.Equal("Object is null", Assert.Throws<Exception>(() => Operations.XmlToDataTable("<Response/>")).Message);
            Assert.Equal("Error parsing object", Assert.Throws<Exception>(() =>
                Operations.XmlToDataTable("<R><Row><a>1</a></Row><Row><b>2</b></Row></R>")).Message);
        }

        [Fact]
        public void HashtableFromXmlMapsIdToName()
        {
            // Each child's id text becomes a key and its name text the value, so keys are strings.
            Hashtable h = Operations.GetHashtableFromXml("<L><i><id>1</id><name>one</name></i><i><id>2</id><name>two</name></i></L>");
            Assert.Equal(2, h.Count);
            Assert.Equal("two", h["2"]);
        }

        [Fact]
        public void ErrorBlocksComeFirst()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Response><DataRow/></Response>");
            // The Error block is inserted as the first child, ahead of the existing DataRow, and
            // DataIsNotFound writes code 3.
            Operations.AddErrorCodeBlock(ref doc, Operations.ErrorCode.DataIsNotFound, "none");
            Assert.Equal("<Response><Error><Code>3</Code><Description>none</Description></Error><DataRow /></Response>", doc.OuterXml);
            doc.LoadXml("<R/>");
            // A bare int code with no description leaves Description empty.
            Operations.AddErrorCodeBlock(ref doc, 9);
            Assert.Equal("<R><Error><Code>9</Code><Description></Description></Error></R>", doc.OuterXml);
            // The custom block uses code 6. ReturnErrorBlock spells out the enum name as words, so
            // UserIsNotLogged, code 8, reads "User Is Not Logged".
            Assert.Equal("<Response><Error><Code>6</Code><Description>bad</Description></Error></Response>", Operations.ReturnCustomErrorBlock("bad").OuterXml);
            Assert.Equal("<Response><Error><Code>8</Code><Description>User Is Not Logged</Description></Error></Response>", Operations.ReturnErrorBlock(Operations.ErrorCode.UserIsNotLogged).OuterXml);
        }

        [Fact]
        public void XPathReadsGiveNullTextOrArray()
        {
            string xml = "<R><v>1</v><v>2</v><w a=\"x\">3</w></R>";
            // A path with no match gives null, one match gives its text, and several matches give
            // an object array of texts.
            Assert.Null(Operations.ReadValueFromXML("/R/none", xml));
            Assert.Equal("3", Operations.ReadValueFromXML("/R/w", xml));
            Assert.Equal(new object[] { "1", "2" }, (object[])Operations.ReadValueFromXML("/R/v", xml));
            // ReadXmlBlock returns the matched node's outer markup, attributes included.
            Assert.Equal("<w a=\"x\">3</w>", Operations.ReadXmlBlock("/R/w", xml));
        }

        [Fact]
        public void AddNodeToOtherDocumentCopiesInnerMarkup()
        {
            XmlNode target = Operations.ReturnErrorBlock(0);
            // With false the copied Item has no Error block, and it is appended as the target's
            // last child.
            Operations.AddNodeToOtherDocument(ref target, Operations.ObjectToXML(new Item(), "Item", false));
            Assert.Equal("<Item><DataRow><id>7</id><name IsNull=\"True\"></name></DataRow></Item>", target.LastChild.OuterXml);
        }
    }
}
