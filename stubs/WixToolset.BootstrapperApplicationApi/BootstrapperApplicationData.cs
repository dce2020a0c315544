// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi): the bundle's package
// data, read from the BootstrapperApplicationData.xml that Burn writes beside the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace WixToolset.BootstrapperApplicationApi
{
    public class BootstrapperApplicationData
    {
        public const string DefaultFileName = "BootstrapperApplicationData.xml";

        /// <summary>Throws when the file is missing or unreadable.</summary>
        public BootstrapperApplicationData()
        {
            var document = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultFileName));
            Bundle = new BundleInfo();
            foreach (var element in document.Root.Elements())
            {
                if (element.Name.LocalName == "WixPackageProperties")
                {
                    // This stub reads only each package's id, product code and version, while the
                    // WiX class also fills its other attributes, such as display name and type.
                    var package = new PackageInfo
                    {
                        Id = (string)element.Attribute("Package"),
                        ProductCode = (string)element.Attribute("ProductCode"),
                        Version = (string)element.Attribute("Version")
                    };
                    Bundle.Packages[package.Id] = package;
                }
            }
        }

        public BundleInfo Bundle { get; }
    }

    public class BundleInfo
    {
        public IDictionary<string, PackageInfo> Packages { get; } = new Dictionary<string, PackageInfo>();
    }

    public class PackageInfo
    {
        public string Id { get; set; }
        public string ProductCode { get; set; }
        public string Version { get; set; }
    }
}
