/*
 * Writes a page template with one marked block to a temporary file. It declares that block inside
 * the page, fills and parses the block once per item, then fills the page's own placeholders and
 * prints the result before deleting the file.
 */
using System;
using System.IO;
using LansaZa.Text;

// Fills a template read from a file: one list block repeated per item, then the whole page.
class Program
{
    static void Main()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "Order {{order}}\n<!-- BEGIN line -->{{item}} x{{qty}};<!-- END line -->\nTotal: {{total}}");
        Template page = new Template("page", Template.ReadFromFile(file));
        page.Block("page", "line");
        string[] items = { "Roller blind", "Vertical blind" };
        int[] qty = { 2, 1 };
        for (int i = 0; i < items.Length; i++)
        {
            // Both placeholders are assigned again on every pass, so the block is parsed with the
            // current item's values.
            page.Assign("item", items[i]);
            page.Assign("qty", qty[i]);
            Console.WriteLine("line: " + page.ParseToString("line"));
            page.Parse("line");
        }
        page.Assign("order", 1001);
        page.Assign("total", 3);
        Console.WriteLine(page.Parse("page"));
        File.Delete(file);
    }
}
