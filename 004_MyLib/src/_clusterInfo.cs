/*
 * Holds the settings for one cluster: its name, register code and register file data, and lists of
 * config and provider names, with flags saying whether config and code exist.
 */
using System;
using System.Collections.Generic;

namespace MyLib
{
    public class _clusterInfo
    {
        public String clusterName { get; set; }
        public Boolean hasClusterConfig { get; set; }
        public String registerCode { get; set; }
        public Boolean hasRegisterCode { get; set; }
        public List<String> configList { get; set; }
        public List<String> providerList { get; set; }
        public String registerFileData { get; set; }
    }
}
