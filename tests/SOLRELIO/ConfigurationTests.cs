// Tests of 002's configuration loading and device catalogue, over the XML files in Data/SOLRELIO.
using System;
using System.IO;
using System.Linq;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Localization;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class ConfigurationTests
    {
        /// <summary>The test data folder, used as the package folder.</summary>
        internal static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SOLRELIO");

        /// <summary>A package over the test data folder; it has no package assembly, which is only logged.</summary>
        internal static DPIPackage NewPackage()
        {
            // The package's folder is DataDir, so its configuration and language files are read
            // from Data/SOLRELIO under the test output.
            return new DPIPackage(new AssemblyPackageInformation("NoPackage", "1.0", "", DataDir));
        }

        [Fact]
        public void LoadBuildsSectionsFromDeclarationsTemplatesAndIncludes()
        {
            Configuration configuration = new Configuration();
            // Load returns true when Config.xml and everything it pulls in could be read.
            Assert.True(configuration.Load(Path.Combine(DataDir, "Config.xml")));

            Section items = configuration.GetSection("itemSection");
            // The section is built as a SmartParserSection.
            Assert.IsType<SmartParserSection>(items);
            // Include.xml refined a, removed c and put d before b; the template was inserted last.
            Assert.Equal(new[] { "a", "d", "b", "tmpl" }, items.Children.Select(e => e.Name));
            ElementDefinition a = (ElementDefinition)items.GetElement("a");
            // Value "10" and Height 3 come from a's refined form.
            Assert.Equal("10", a.Value);
            Assert.Equal(3, a.Height);
            Assert.True(items.GetElement("b").ContainsElement("b1"));
            IConfigurationElement inner = items.GetElement("tmpl").GetElement("inner");
            // The element nested in the inserted template points back to the template element as
            // its parent.
            Assert.Same(items.GetElement("tmpl"), inner.Parent);
        }

        [Fact]
        public void SecondSectionOfAKnownNameParsesIntoTheRegisteredOne()
        {
            Configuration configuration = new Configuration();
            Assert.True(configuration.Load(Path.Combine(DataDir, "Config.xml")));
            // A second section object under a name the loaded configuration already has.
            SmartParserSection second = new SmartParserSection("itemSection", configuration);

            second.Process(new ConfigXmlReader("<itemSection><add typeof=\"Item\" name=\"e\"/></itemSection>", "Extra.xml", 0));

            // The element parsed by the second section must end up in the section registered under
            // itemSection, not only in the extra object.
            Assert.True(configuration.GetSection("itemSection").ContainsElement("e"));
        }

        [Fact]
        public void RegistryFindsTheDeviceDefinitionForAVersion()
        {
            DeviceRegistry registry = new DeviceRegistry(NewPackage());

            // Looks the definition up by the four keys in the test data. The match must be V2,
            // whose client definition points at V2.xml.
            DeviceDefinition definition = registry.Configuration.GetDeviceDefinition("26", "4", "7", "Positioner");

            Assert.Equal("V2", definition.Name);
            Assert.Equal("V2.xml", definition.ClientDeviceDefinition.ConfigurationPath);
        }

        /// <summary>A device over the test package, reading through the given data source.</summary>
        internal static ClientFDADevice NewDevice(global::SOLRELIO.Network.IDataSource source = null)
        {
            // The resource provider and the package must be registered before the device is built
            // from the container.
            SOLRELIOContainer container = new SOLRELIOContainer();
            container.RegisterInstance<IResourceProvider>(new ResourceProvider());
            container.RegisterInstance<IDPIPackage>(NewPackage());
            return new ClientFDADevice(container, source);
        }

        [Fact]
        public void EnumItemsKeepUInt32ValuesAboveTheIntRange()
        {
            ClientFDADevice device = NewDevice();
            EnumerationDefinition enumeration = new EnumerationDefinition();
            // 4294967295 is UInt32.MaxValue, above int.MaxValue (2147483647), so it cannot pass
            // through an int.
            enumeration.AddElement(new EnumItemDefinition { Name = "Max", Value = "4294967295", Label = "res_Max" });
            EnumDataItem item = new EnumDataItem(new VariableDefinition { Name = "Mode", DataType = "UInt32" }, device, device.ResourceProvider);

            item.AttachEnumeration(enumeration);

            // The enumeration keeps the value text exactly as 4294967295.
            Assert.Equal("4294967295", item.Enumeration.Single().Value);
        }

        [Fact]
        public void UnknownConditionIsFalse()
        {
            ClientFDADevice device = NewDevice();
            device.FDADeviceConfiguration = new FDADeviceConfiguration();
            // An empty conditionSection, so "Missing" has no definition.
            device.FDADeviceConfiguration.AddSection(new SmartParserSection("conditionSection", device.FDADeviceConfiguration));

            // A condition with no definition evaluates to false instead of throwing.
            Assert.False(new ConditionManager(device).IsConditionValid("Missing"));
        }

        [Fact]
        public void ReadIsBadWhenTheDataSourceThrows()
        {
            // A data source with no device behind it. The test expects a read through it to throw,
            // and the device must turn that into a status that is not good.
            global::SOLRELIO.FDI.FDIDataSource source = new global::SOLRELIO.FDI.FDIDataSource("test");
            try
            {
                ClientFDADevice device = NewDevice(source);
                ItemCollection items = new ItemCollection();
                items.Add(new Item("PV"));
                ItemValueResultCollection values;
                DiagnosticInfoCollection diagnostics;

                Assert.False(StatusCode.IsGood(device.Read(new OperationContext(), items, out values, out diagnostics)));
            }
            finally
            {
                // Stopped in finally so its worker ends even when the assert fails.
                source.Stop();
            }
        }
    }
}
