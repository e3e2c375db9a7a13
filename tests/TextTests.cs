/*
 * Tests the Template class from LansaZa.Text: cutting a named BEGIN/END block out of its parent,
 * filling {{name}} variables, and reading template text from a file. Block must run first. It
 * leaves a {{rowset}} placeholder in the parent. Each Parse of the block adds to the rowset
 * variable, and parsing the parent fills that placeholder.
 */
using System;
using System.IO;
using LansaZa.Text;
using Xunit;

namespace Back.Tests
{
    public class TextTests
    {
        /// <summary>
        /// The row block is marked by HTML comments naming the block, so Block can find its start
        /// and end.
        /// </summary>
        const string Page = "<ul><!-- BEGIN row --><li>{{name}}</li><!-- END row --></ul>";

        [Fact]
        public void BlockRepeatsOnceForEachParse()
        {
            Template t = new Template("page", Page);
            Assert.True(t.Block("page", "row"));
            // The whole BEGIN..END span becomes one placeholder named after the block plus "set".
            Assert.Equal("<ul>{{rowset}}</ul>", t.Assigned("page"));
            foreach (string name in new[] { "a", "b" })
            {
                t.Assign("name", name);
                // Each Parse of row appends its filled text to rowset, so two passes give two li
                // items in order.
                t.Parse("row");
            }
            Assert.Equal("<ul><li>a</li><li>b</li></ul>", t.Parse("page"));
            // ClearBlock empties rowset so a later loop starts from nothing.
            t.ClearBlock("row");
            Assert.Equal("", t.Assigned("rowset"));
        }

        [Fact]
        public void BlockWithoutEndLeavesParentAlone()
        {
            Template t = new Template("page", "<!-- BEGIN row -->x<!-- END other -->");
            // When the END name does not match, or BEGIN is absent, Block returns false and leaves
            // the parent text unchanged.
            Assert.False(t.Block("page", "row"));
            Assert.False(t.Block("page", "missing"));
            Assert.Equal("<!-- BEGIN row -->x<!-- END other -->", t.Assigned("page"));
        }

        [Fact]
        public void AssignAndParseFillVariables()
        {
            Template t = new Template("mail", "Dear {{who}}, total {{sum}}");
            t.Assign("who", "Ann");
            t.Assign("sum", 12.5m);
            // Parse also stores its result in the "mailset" variable, as the next assertion shows.
            Assert.Equal("Dear Ann, total 12.5", t.Parse("mail", false));
            Assert.Equal("Dear Ann, total 12.5", t.Assigned("mailset"));
            // Parsing a name that was never defined yields an empty string rather than throwing.
            Assert.Equal("", t.Parse("never"));
        }

        [Fact]
        public void ParseToStringLeavesBlockOutputAlone()
        {
            Template t = new Template("page", Page);
            t.Block("page", "row");
            t.Assign("name", "x");
            // ParseToString returns the filled block without adding to rowset, so a repeat gives
            // the same single item and rowset stays empty.
            Assert.Equal("<li>x</li>", t.ParseToString("row"));
            Assert.Equal("<li>x</li>", t.ParseToString("row"));
            Assert.Equal("", t.Assigned("rowset"));
        }

        [Fact]
        public void ReadFromFileReadsTextAndRefusesMissingFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Page);
            Assert.Equal(Page, Template.ReadFromFile(path));
            File.Delete(path);
            // A missing file raises a plain Exception whose message quotes the path.
            Exception e = Assert.Throws<Exception>(() => Template.ReadFromFile(path));
            Assert.Equal("Not find the file \"" + path + "\"", e.Message);
        }
    }
}
