using System;

namespace LansaZa.Text
{
    /** <summary>class of the Template.
    </summary>  */

    public class Template
    {
        //-------------------
        //declaration of utility property.
        //------------------

        public string   open_tag    = "{{";
        public string   close_tag   = "}}";

        public string[] open_block  = new string[] {"<!-- BEGIN ", " -->"};
        public string[] close_block = new string[] {"<!-- END ", " -->"};

        /// <summary>
        /// KEYS maps a variable name to its placeholder text; VALS maps the same name to its value.
        /// Assign keeps the two in step.
        /// </summary>
        private System.Collections.Hashtable KEYS = new System.Collections.Hashtable();
        private System.Collections.Hashtable VALS = new System.Collections.Hashtable();
        
        /** <summary>class of the Template. <para>
        This is a constructor
        template source text is root block.
        </para> </summary>
        <param name="templateSourceText"> the template-text.
        </param>
        <param name="rootBlockName"> the root name of templeta.
<para> root block name.
</para> </param>
        */
        public Template(string rootBlockName, string templateSourceText)
        {
            Assign(rootBlockName, templateSourceText);
        }

        /** <summary>class of the Template. <para>
        This is a method.
        set the inner block with the specified parent block txt.<br>
        The block text manger by rootblockname.<br>
        </para> </summary>
        <returns> return true if extract block is ok.
        </returns>
        <param name="blockName"> the block name to extract.
        <para> the name of sub block.
        </para> </param>
        <param name="parentBlockName"> the name of parent.
<para> parent block name.
</para> </param>
        */
        public bool Block(string parentBlockName, string blockName)
        {
            // The filled text of a block lives in a variable named block name plus "set".
            return Block(parentBlockName, blockName, blockName + "set");
        }

        /** <summary>class of the Template. <para>
        This is a method.
        the variableName is the name to insert parent block. so the name of variable is the name of parsed text.
        </para> </summary>
        <param name="variableName"> variable name to assigned.
        </param>
        <param name="blockName"> block name.
</param>
        <param name="parentBlockName"> variable name.
</param>
        */
        private bool Block(string parentBlockName, string blockName, string variableName)
        {           
            // Throws NullReferenceException if the parent name was never assigned; the root name
            // from the constructor is always assigned.
            string strTopBlock = VALS[parentBlockName].ToString();

            string strBeginBlock = open_block[0] + blockName + open_block[1];
            string strEndBlock = close_block[0] + blockName + close_block[1];

            int beginBlockIndex = strTopBlock.IndexOf(strBeginBlock);                       //{{strBeginBlock}}
            // The end marker is searched only after the begin marker, so an earlier END for the
            // same name is ignored; a missing END leaves the parent untouched and returns false.
            int endTagIndex = beginBlockIndex < 0 ? -1 : strTopBlock.IndexOf(strEndBlock, beginBlockIndex + strBeginBlock.Length);
            int endBlockIndex = endTagIndex < 0 ? -1 : endTagIndex + strEndBlock.Length;   //{{strEndBlock}}

            if( beginBlockIndex >= 0 && endBlockIndex > beginBlockIndex )
            {
                string strBlock = strTopBlock.Substring( beginBlockIndex, endBlockIndex - beginBlockIndex );                      //サブブロックのテキストを取り出す

                // Replace swaps every copy of the exact block text, not only the one found, so two
                // identical blocks in the parent both become the placeholder. For block "row" the
                // placeholder is "{{rowset}}".
                strTopBlock = strTopBlock.Replace(strBlock, open_tag + variableName + close_tag);      //変数を挿入

                // Markers are dropped and surrounding whitespace trimmed, so the stored block is
                // only its inner text.
                strBlock = strBlock.Replace(strBeginBlock, "");
                strBlock = strBlock.Replace(strEndBlock, "");
                strBlock = strBlock.Trim();
                
                // The block is stored under its own name and the parent is stored again with the
                // placeholder in place of the block.
                Assign(blockName, strBlock);
                Assign(parentBlockName, strTopBlock);               
                return true;                
            }
            return false;
        }

        //----------
        // Assign
        //----------
        /** <summary>class of the Template. <para>
        This is a method.
        assign the value to variable property.<br>
        </para> </summary>
        <param name="varName"> 変数名.
        <para> variable name.
        </para> </param>
        <param name="varValue"> 値.
<para> variable value.
</para> </param>
        */
        public void Assign(string varName, object varValue)
        {
            // The placeholder is built from the tags at assignment time, so changing open_tag or
            // close_tag later leaves earlier variables on the old tags.
            KEYS[varName] = open_tag + varName + close_tag;
            // A null value becomes an empty string, so VALS never holds null for an assigned name
            // and later ToString calls on it do not fail.
            VALS[varName] = Convert.ToString(varValue);
        }

        /** <summary>class of the Template. <para>
        This is a method.
        assigned the value to after.<br>
        </para> </summary>
        <returns> return value that was assigned to property.<br>
        </returns>
        <param name="varName"> variable name that is the specified.<br>
        <para> variable name.
        </para> </param>
        */
        public string Assigned(string varName)
        {
            // Unassigned names give an empty string rather than null.
            if (VALS[varName] != null)
            {
                return VALS[varName].ToString();
            }
            else
            {
                return "";
            }
        }

        //--------------
        // ClearBlock
        //--------------
        /** <summary>class of the Template. <para>
        This is a method that block is cleared.
        </para> </summary>
        <param name="blockName"> block name.
        <para> Cleared block name.
        </para> </param>
        */
        public void ClearBlock(string blockName)
        {
            // Empties the accumulated output of the block, so the next Parse with append starts
            // again from nothing.
            Assign(blockName + "set", "");
        }

        //---------
        // Parse
        //---------
        /** <summary>class of the Template. <para>
        This is a method to parse text of specifed block, and it appends to the previous text.
        </para> </summary>
        <returns> return text in inner of block analysed.
        </returns>
        <param name="blockName"> Block with which the analysis is done.
        <para> analysed block name.
        </para> </param>
        */
        public string Parse(string blockName)
        {
            return Parse(blockName + "set", blockName,  true);
        }

        //---------
        // Parse
        //---------
        /** <summary>class of the Template. <para>
        This is a method to parse text of specifed block, and choose either to inherit.
        </para> </summary>
        <returns> return text in inner of block analysed.
        </returns>
        <param name="append"> true : previous text is used. / false : previous text is not used.
        <para> true : previous text is used. / false : previous text is not used.
        </para> </param>
        <param name="blockName"> Block with which the analysis is done.
<para> analysed block name.
</para> </param>
        */
        public string Parse(string blockName, bool append)
        {
            return Parse(blockName + "set", blockName, append);
        }

        //---------
        // Parse
        //---------
        /** <summary>class of the Template. <para>
        This is a method.
        This mehtod create the parsed text and accumulate, and return this. first, parse the envirment variable text of text, then variable.
        </para> </summary>
        <returns> return the text inserted the variable text.
        </returns>
        <param name="append"> true : accumelate of prevous text and parsed text. / false : do no accumelate.
        <para> true : accumelate of prevous text and parsed text. / false : do no accumelate.
        </para> </param>
        <param name="blockName"> parsed block name.
        <para> parsed block name.
        </para> </param>
        <param name="variableName"> variable name to save the parsd text.
<para> variable name to save the parsd text.
</para> </param>
        */
        private string Parse(string variableName, string blockName, bool append)
        {
            string strResult = "";

            // A block name never assigned yields an empty result rather than an exception.
            if (VALS[blockName] != null)
            {
                strResult = VALS[blockName].ToString();
            }

            System.Collections.IDictionaryEnumerator enumret = KEYS.GetEnumerator();
            while (enumret.MoveNext())
            {            
                // Every assigned variable is tried against the text, so a value holding another
                // variable's placeholder may or may not be filled depending on Hashtable order.
                // Each variable's own filled text (its "set" name) is also substituted here, which
                // is how nested blocks get their accumulated output.
                strResult = strResult.Replace(enumret.Value.ToString(), VALS[enumret.Key].ToString());
            }

            if(append)
            {
                // A variable never assigned concatenates as empty, so the first append starts from
                // the filled text alone.
                Assign(variableName, VALS[variableName] + strResult);
            }
            else
            {
                Assign(variableName, strResult);
            }
            return strResult;
        }

        /** <summary>class of the Template. <para>
        This is a method to make text parsed.
        use the TML_OUT variable internally.<br>
        <strong>TML_OUT: Variable to store the maximum analysis result in this method. Do not use as an external user- defined variable.</strong>
        </para> </summary>
        <param name="blockName"> block name.
        <para> parsed block name.
        </para> </param>
        */
        public string ParseToString(string blockName)
        {
            Assign("TML_OUT","");
            // Appending into the just-cleared TML_OUT gives the filled text of this one pass,
            // without touching the block's own "set" variable.
            Parse("TML_OUT", blockName, true);
            return VALS["TML_OUT"].ToString();
        }

        /** <summary>class of the Template. <para>
        This is a method that read text from file, and return this text.
        </para> </summary>
        <returns> return text readed from file.
        </returns>
        <param name="pFileName"> The file name.
        <para> file name to read.
        </para> </param>
        */
        public static string ReadFromFile(string pFileName)
        {
            CheckFileName(pFileName);
            return GetFile(pFileName);
        }

        //--------------
        // CheckFileName
        //--------------
        private static void CheckFileName(string pFileName)
        {
            if (!System.IO.File.Exists(pFileName))
            {
                // Checked before opening so a missing file gives this message; the file can still
                // vanish before the read.
                throw new System.Exception("Not find the file \"" + pFileName + "\"" );
            }
        }

        //---------
        // GetFile
        //---------
        private static string GetFile(string pFileName)
        {
            string strResult = "";
            try 
            {
                System.IO.FileStream cFile = new System.IO.FileStream(pFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read,System.IO.FileShare.Read);
                System.IO.StreamReader cReader = new System.IO.StreamReader(cFile);
                strResult = cReader.ReadToEnd();
                // Closing the reader also closes the underlying FileStream; it is skipped if
                // ReadToEnd throws.
                cReader.Close();
            }
            catch (System.Exception cErr)
            {
                // Any read failure is rewrapped, so callers see System.Exception with the original
                // text in the message.
                throw new System.Exception("Read Template File Read Exception: " + cErr.ToString());
            }
            return strResult;
        }
    }
}
