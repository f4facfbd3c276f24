/*
 * Edits a .NET configuration file's runtime section in two ways: it strips dependentAssembly
 * entries carrying one fixed public key token, and it appends fresh assemblyBinding blocks.
 * RemoveExistingEntries loads the target file into the shared machineConfig document and saves it
 * at once only when asked. UpdateConfigFile reuses that same document if it is already loaded, so
 * a removal done without saving is written out together with the additions in a single save. The
 * bindings to add come from a caller-supplied XML file or, without one, from one of two embedded
 * resources picked by the WebConfig flag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace MachineConfigUpdater
{
    /// <summary>
    /// Adds or removes assemblyBinding entries
    /// into / from the machine.config (or web.config) file.
    /// </summary>
    internal class ConfigFileUpdater
    {
        /// <summary>
        /// Path of the configuration file that is read and overwritten; the constructor rejects
        /// null.
        /// </summary>
        private string configFileName;
        /// <summary>
        /// Optional XML file holding the assemblyBinding elements to add; null makes
        /// UpdateConfigFile use an embedded resource instead.
        /// </summary>
        private string sourceXmlFileName;

        private const string CONFIGURATION_ELEMENT_NAME = "configuration";
        private const string ASSEMBLYBINDING_ELEMENT_NAME = "assemblyBinding";
        private const string RUNTIME_ELEMENT_NAME = "runtime";
        private const string ASSEMBLYIDENTITY_ELEMENT_NAME = "assemblyIdentity";
        private const string PUBLIC_KEY_TOKEN_ELEMENT_NAME = "publicKeyToken";
        /// <summary>
        /// Compared exactly, case included, against each assemblyIdentity publicKeyToken attribute
        /// to decide which entries RemoveExistingEntries deletes.
        /// </summary>
        private const string PUBLIC_KEY_TOKEN = "ebf6b2ff4d0a08aa";

        /// <summary>
        /// Document shared by both operations. RemoveExistingEntries sets it and UpdateConfigFile
        /// reuses it, so calling them in that order on one instance applies both changes to the
        /// same in-memory copy.
        /// </summary>
        private XmlDocument machineConfig;
        /// <summary>
        /// Selects which embedded resource UpdateConfigFile loads; it is only consulted when no
        /// source file was given.
        /// </summary>
        private bool WebConfig;

        /// <summary>
        /// Chains with a null source, so UpdateConfigFile falls back to the embedded resource
        /// chosen by webConfig.
        /// </summary>
        internal ConfigFileUpdater(string configFileName, bool webConfig)
            : this(configFileName, (string)null)
        {
            this.WebConfig = webConfig;
        }

        /// <summary>
        /// Throws for a null config path. A null source path is allowed and leaves WebConfig false,
        /// which selects the non-web embedded resource.
        /// </summary>
        internal ConfigFileUpdater(string configFileName, string sourceXmlFileName)
        {
            if (configFileName == null)
            {
                throw new ArgumentNullException("configFileName");
            }

            this.configFileName = configFileName;
            this.sourceXmlFileName = sourceXmlFileName;
        }

        /// <summary>
        /// Removes any assemblyBinding entries in the config file that match
        /// the public key token, and saves the result.
        /// </summary>
        internal void RemoveExistingEntries()
        {
            this.RemoveExistingEntries(true);
        }

        /// <summary>
        /// Loads the config file afresh on each call, replacing any earlier document, then deletes
        /// every dependentAssembly whose assemblyIdentity has the matching token. With save false
        /// the edits stay in memory for UpdateConfigFile to save. Nothing is saved when no match is
        /// found or the file has no runtime element.
        /// </summary>
        internal void RemoveExistingEntries(bool save)
        {
            this.machineConfig = new XmlDocument();
            this.machineConfig.Load(this.configFileName);

            XmlNodeList runtimeNodeList = this.machineConfig.GetElementsByTagName(RUNTIME_ELEMENT_NAME);

            if (runtimeNodeList.Count > 0)
            {
                XmlNode runtimeNode = runtimeNodeList[0];

                List<XmlNode> entriesToRemove = new List<XmlNode>();

                XmlNodeList identityNodeList =
                    this.machineConfig.GetElementsByTagName(ASSEMBLYIDENTITY_ELEMENT_NAME);

                // Matches are only collected here and removed after the scan, so the node list
                // being walked is not changed mid-loop.
                for (int i = 0; i < identityNodeList.Count; i++)
                {
                    XmlNode identityNode = identityNodeList[i];
                    XmlAttribute tokenAttrib = identityNode.Attributes[PUBLIC_KEY_TOKEN_ELEMENT_NAME];

                    if (tokenAttrib != null && tokenAttrib.Value == PUBLIC_KEY_TOKEN)
                    {
                        // The identity element lives inside a dependentAssembly inside
                        // an assemblyBinding element inside runtime.
                        // Only that dependentAssembly is removed, so other entries sharing the
                        // assemblyBinding parent are kept.
                        XmlNode dependentAssemblyNode = identityNode.ParentNode;

                        // Without this check, two matching identity elements under one parent
                        // would queue it twice, and the second RemoveChild would fail because the
                        // node is already detached.
                        if (!entriesToRemove.Contains(dependentAssemblyNode))
                        {
                            entriesToRemove.Add(dependentAssemblyNode);
                        }
                    }
                }

                if (entriesToRemove.Count > 0)
                {
                    for (int i = 0; i < entriesToRemove.Count; i++)
                    {
                        // An assemblyBinding left with no child elements is removed as well.
                        XmlNode bindingNode = entriesToRemove[i].ParentNode;
                        bindingNode.RemoveChild(entriesToRemove[i]);
                        // SelectSingleNode("*") finds any child element, so whitespace or comments
                        // alone do not keep the block; the null check skips a block that is
                        // already detached.
                        if (bindingNode.SelectSingleNode("*") == null && bindingNode.ParentNode != null)
                        {
                            bindingNode.ParentNode.RemoveChild(bindingNode);
                        }
                    }

                    entriesToRemove.Clear();

                    if (save)
                    {
                        this.machineConfig.Save(this.configFileName);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the machine/web config file with the entries from the
        /// appropriate source XML file (the one compiled in, or the one
        /// specified by the caller).
        /// </summary>
        internal void UpdateConfigFile()
        {
            XmlDocument srcConfigDoc = new XmlDocument();

            if (this.sourceXmlFileName == null)
            {
                // No source specified, use our embedded resource.
                if (WebConfig)
                {
                    srcConfigDoc.Load(typeof(ConfigFileUpdater).Module.Assembly.GetManifestResourceStream(
                        "MachineConfigUpdater.ACTWeb_MachineConfig_Data.xml"));
                }
                else
                {
                    srcConfigDoc.Load(typeof(ConfigFileUpdater).Module.Assembly.GetManifestResourceStream(
                        "MachineConfigUpdater.ACT_MachineConfig_Data.xml"));
                }
            }
            else
            {
                srcConfigDoc.Load(this.sourceXmlFileName);
            }

            // Every assemblyBinding element anywhere in the source is copied. When there are none,
            // the target is neither loaded nor saved, so an unsaved removal from
            // RemoveExistingEntries is not written out.
            XmlNodeList assemblyBindingNodeList = srcConfigDoc.GetElementsByTagName(ASSEMBLYBINDING_ELEMENT_NAME);

            if (assemblyBindingNodeList.Count > 0)
            {
                // Reuses the document left by RemoveExistingEntries so its in-memory removals end
                // up in the saved output.
                if (this.machineConfig == null)
                {
                    this.machineConfig = new XmlDocument();
                    this.machineConfig.Load(this.configFileName);
                }

                XmlNodeList runtimeNodeList = this.machineConfig.GetElementsByTagName(RUNTIME_ELEMENT_NAME);

                XmlNode runtimeNode = null;

                if (runtimeNodeList.Count > 0)
                {
                    // Only the first runtime element receives the new blocks.
                    runtimeNode = runtimeNodeList[0];
                }
                else
                {
                    // Add a runtime element to the configuration element
                    XmlElement newRuntimeElement =
                        this.machineConfig.CreateElement(RUNTIME_ELEMENT_NAME);

                    XmlNodeList configurationNodeList =
                        this.machineConfig.GetElementsByTagName(CONFIGURATION_ELEMENT_NAME);

                    // Requires a configuration element in the target; the new runtime element goes
                    // last inside the first one.
                    runtimeNode = configurationNodeList[0].AppendChild(newRuntimeElement);
                }

                for (int i = 0; i < assemblyBindingNodeList.Count; i++)
                {
                    // Deep ImportNode copies the whole subtree into the target document, because a
                    // node owned by another XmlDocument cannot be appended directly.
                    XmlNode newAssemblyBindingNode = this.machineConfig.ImportNode(assemblyBindingNodeList[i], true);
                    runtimeNode.AppendChild(newAssemblyBindingNode);
                }

                // Overwrites the target file with the merged document.
                this.machineConfig.Save(this.configFileName);
            }
        }
    }
}
