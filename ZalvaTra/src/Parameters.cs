/*
 * Reads three settings from the appSettings section of an XML App.config into
 * GlobalInstance.config, and writes them back. Load looks for App.config in the folder of the
 * running assembly and, on first run, creates it by copying BaseApp.config from that folder. Save
 * opens a fixed absolute path instead. It updates each matching add element, appends any key it
 * did not find, and rewrites the file. Only entries whose key equals one of the three Constants
 * names are read or changed, so other settings pass through Save untouched.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZalvaTra
{
    static class Parameters
    {
        /// <summary>
        /// Copies BaseApp.config over only when App.config is absent, so local edits survive later
        /// starts. File.Copy with overwrite false throws when BaseApp.config itself is missing, so
        /// a missing template surfaces as an exception and never as silent defaults.
        /// </summary>
        public static void Load()
        {
            string strExeFileName = Assembly.GetExecutingAssembly().Location;
            string strWorkPath = Path.GetDirectoryName(strExeFileName);
            string strXmlFileName = Path.Combine(strWorkPath, "App.config");
            if (!File.Exists(strXmlFileName))
            {
                string strBaseXmlFileName = Path.Combine(strWorkPath, "BaseApp.config");
                File.Copy(strBaseXmlFileName, strXmlFileName, false);
                if (!File.Exists(strXmlFileName))
                    throw new FileNotFoundException(
                       string.Format("Application configuration file '{0}' not found.", strXmlFileName));
            }

            XmlDocument doc = new XmlDocument();
            // With a null resolver, Load does not fetch external DTDs or entities that the file
            // may reference.
            doc.XmlResolver = null;
            doc.Load(strXmlFileName);

            XmlNodeList appSettings = doc.GetElementsByTagName("appSettings");
            // Every appSettings element and every child is scanned, so a key that occurs more than
            // once ends with its last value. When a key is absent, the matching config field keeps
            // whatever value it held before Load.
            foreach (XmlNode node in appSettings)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (((childNode.Attributes["key"].Value == Constants.WS_PARAMETER_NAME)))
                    {
                        GlobalInstance.config.WSUrl = childNode.Attributes["value"].Value;
                    }
                    if ((childNode.Attributes["key"].Value == Constants.TSA_PARAMETER_NAME))
                    {
                        // Convert.ToBoolean accepts only "True" or "False", in any case and with
                        // surrounding whitespace, and throws FormatException otherwise. Save
                        // writes bool.ToString(), which yields exactly "True" or "False", so a
                        // value written by Save reads back here.
                        GlobalInstance.config.triggerSoftAlways =
                            Convert.ToBoolean(childNode.Attributes["value"].Value);
                    }
                    if ((childNode.Attributes["key"].Value == Constants.LOGIN_PARAMETER_NAME))
                    {
                        GlobalInstance.config.login =
                             childNode.Attributes["value"].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current WSUrl, triggerSoftAlways and login values into the file at the fixed
        /// path below. That file must already exist: unlike Load, Save neither derives the path
        /// from the executable nor seeds the file from BaseApp.config.
        /// </summary>
        public static void Save()
        {
            string strXmlFileName = "/Application/ZalvaTra/App.config";
            if (!File.Exists(strXmlFileName))
            {
                throw new FileNotFoundException(
                    string.Format("Application configuration file '{0}' not found.", strXmlFileName));
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(strXmlFileName);

            XmlNodeList appSettings = doc.GetElementsByTagName("appSettings");
            // These flags record which keys were updated in place. Each key still false after the
            // scan is appended below, so all three keys are present in the saved file.
            bool ws_param_isfound = false;
            bool tsa_param_isfound = false;
            bool login_param_isfound = false;
            foreach (XmlNode node in appSettings)
            {
                foreach (XmlNode chdnode in node.ChildNodes)
                {
                    // A key that appears under several appSettings elements is overwritten in each
                    // of them.
                    if ((chdnode.Attributes["key"].Value == Constants.WS_PARAMETER_NAME))
                    {
                        chdnode.Attributes["value"].Value = GlobalInstance.config.WSUrl;
                        ws_param_isfound = true;
                    }

                    if ((chdnode.Attributes["key"].Value == Constants.TSA_PARAMETER_NAME))
                    {
                        chdnode.Attributes["value"].Value = GlobalInstance.config.triggerSoftAlways.ToString();
                        tsa_param_isfound = true;
                    }
                    if ((chdnode.Attributes["key"].Value == Constants.LOGIN_PARAMETER_NAME))
                    {
                        chdnode.Attributes["value"].Value = GlobalInstance.config.login;
                        login_param_isfound = true;
                    }
                }
            }

            if (!ws_param_isfound)
            {
                XmlNode node = doc.CreateElement("add");
                XmlAttribute att =  doc.CreateAttribute("key");
                XmlAttribute att2 = doc.CreateAttribute("value");
                att.Value = Constants.WS_PARAMETER_NAME;
                att2.Value = GlobalInstance.config.WSUrl;
                node.Attributes.Append(att);
                node.Attributes.Append(att2);
                // Appended entries always go into the first appSettings element, so this step
                // needs at least one such element in the file.
                appSettings[0].AppendChild(node);
            }

            if (!tsa_param_isfound)
            {
                XmlNode node =  doc.CreateElement("add");
                XmlAttribute att =  doc.CreateAttribute("key");
                XmlAttribute att2 =  doc.CreateAttribute("value");
                att.Value = Constants.TSA_PARAMETER_NAME;
                att2.Value = GlobalInstance.config.triggerSoftAlways.ToString();
                node.Attributes.Append(att);
                node.Attributes.Append(att2);
                appSettings[0].AppendChild(node);
            }
            if(!login_param_isfound)
            {
                XmlNode node = doc.CreateElement("add");
                XmlAttribute att =  doc.CreateAttribute("key");
                XmlAttribute att2 =  doc.CreateAttribute("value");
                att.Value = Constants.LOGIN_PARAMETER_NAME;
                att2.Value = GlobalInstance.config.login;
                node.Attributes.Append(att);
                node.Attributes.Append(att2);
                appSettings[0].AppendChild(node);
            }

            // Rewrites the whole document, keeping every entry other than these three as it was
            // loaded.
            doc.Save(strXmlFileName);
        }
    }
}
